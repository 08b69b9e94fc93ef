/*
 * Wraps a System.Drawing.Rectangle with an owner object, a corner radius and a corner bitmask, and
 * derives edges, corner points, center, diagonal and rotated corners from it. Writes through the
 * X, Y, Width and Height properties may print an owner-tagged debug trace. The init helpers and
 * the loc setter write the struct directly, so those writes print no trace. Every constructor
 * funnels into InitMyRect or InitMyRect_noDebug, whose default is a 1x1 rectangle at the origin
 * that isDefault and isDefaultSize recognise. GetPath turns the rectangle into a GraphicsPath: a
 * plain rectangle when Radius is zero, otherwise an outline whose selected corners are cut
 * diagonally by Radius.
 */
using DebugStuff;
using static FenvaTra.MyForms;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FenvaTra {
	public class MyRectangle {
		/// <summary>
		/// Bitmask of eWhichCorners values; 0 (All) selects every corner, as isCorner shows.
		/// </summary>
		public int      WhichCorners;
		private my_r	____r = new my_r();		// must be after inits
		/// <summary>
		/// Backing store for every property; writing its fields directly skips the debug trace the
		/// property setters can print.
		/// </summary>
		public Rectangle	_r;		//use to be rectStruct
		public object		owner;
		/// <summary>
		/// Zero makes GetPath emit a plain rectangle; otherwise it is the length cut off each
		/// selected corner along both of that corner's edges.
		/// </summary>
		public int			Radius;	// for ctlButtons rounded corners

		/// <summary>
		/// All is 0 and so cannot be found by masking, which is why it is tested first. Example:
		/// WhichCorners 5 (TopLeft|BottomLeft) gives 5&amp;4=4 for BottomLeft, so true, and
		/// 5&amp;2=0 for TopRight, so false. Passing All itself always returns true.
		/// </summary>
		public bool	isCorner(eWhichCorners which) {		// bitwise
			if (WhichCorners == (int)eWhichCorners.All)
				return true;
			if ((WhichCorners & (int)which) == (int)which)
				return true;
			return false;
		}

		public void get(out int _X, out int _Y, out int _W, out int _H) {
			_X = _r.X;
			_Y = _r.Y;
			_W = _r.Width;
			_H = _r.Height;
		}
		/// <summary>
		/// The reference vector runs from TopLeft straight down to LeftCenter. Atan2 is called with
		/// x before y, so both angles are measured from the downward vertical. The result is 0 for
		/// a point straight above LeftCenter, 90 to its right, 180 below and 270 to its left.
		/// </summary>
		public int getRotationFromVertical(MyPoint pt) {
			MyPoint	LT = TopLeft;
			MyPoint	LC = LeftCenter;
	
			double x1 = LC.X - LT.X;
			double y1 = LC.Y - LT.Y;
			double x2 = pt.X - LC.X;
			double y2 = pt.Y - LC.Y;

			double angle_CT = Math.Atan2(x1, y1);
			double angle_CP = Math.Atan2(x2, y2);
			// Multiplying by -180/pi turns the radian difference into degrees of angle_CP minus
			// angle_CT; the int cast later truncates toward zero.
			double deg_diff = (angle_CT - angle_CP) * -57.2957795131;	//-180/pi
			return 180 - ((int)deg_diff);
		}
		/// <summary>
		/// Returns the four corners of this rectangle rotated by angle degrees about its center.
		/// Example: X=0, Y=0, W=100, H=40 at angle 0 gives center (50,20), topLeft (0,0), topRight
		/// (100,0), botRight (100,40) and botLeft (0,40).
		/// </summary>
		public void rotatedRect(out MyPoint topLeft, out MyPoint topRight, out MyPoint botRight,
								out MyPoint botLeft, float angle) {
			double degrees = Math.PI * angle / 180.0;
			
			double xB = X;
			double yB = Y;
			
			// W and H are ints, so these halves are integer divisions before any trigonometry; an
			// odd width loses half a pixel.
			double width  = W / 2;
			double height = H / 2;

			double cos = Math.Cos(degrees);
			double sin = Math.Sin(degrees);

			// Each rotated half-extent is truncated to a whole number separately, so corner
			// offsets can be off by a pixel from the exact rotation.
			double w0c = (int)(width  * cos);
			double w0s = (int)(width  * sin);
			double h0c = (int)(height * cos);
			double h0s = (int)(height * sin);

			int	W_dx = (int)(-w0c - h0s);
			int	W_dy = (int)(-w0s + h0c);
			int	w_dx = (int)(w0c - h0s);
			int	w_dy = (int)(w0s + h0c);
			
			// translate center point to origin
			xB = Center.X;
			yB = Center.Y;

			botLeft  = new MyPoint(xB + W_dx, yB + W_dy);
			botRight = new MyPoint(xB + w_dx, yB + w_dy);
			topRight = new MyPoint(xB - W_dx, yB - W_dy);
			topLeft  = new MyPoint(xB - w_dx, yB - w_dy);
		}
		public int X {
			get { return _r.X; }
			set {
				// && binds tighter than ||, so a trace prints when the owner is set and
				// Debug_ShowLoc allows it, or when Debug_ShowLoc_x allows it even with no owner.
				// Values 0 and 1 never trace. The value is stored either way.
				if ((owner != null && APP.Debug_ShowLoc(owner) || APP.Debug_ShowLoc_x(owner)) &&
					 value !=0 && value!=1)
					MyDebug.DPrint_whereFrom($"setting too: {value}         for  {Dynamics.NamedPtr(owner)}    ", MyDebug.kDeepStack);
					_r.X = value;
				}
		}
		public int Y {
			get { return _r.Y; }
			set {
				// Same rule as X, except that only the value 1 is exempt from tracing.
				if ((owner != null && APP.Debug_ShowLoc(owner) || APP.Debug_ShowLoc_y(owner)) && (value!=1))
					MyDebug.DPrint_whereFrom($"setting too: {value}         for  {Dynamics.NamedPtr(owner)}    ", MyDebug.kDeepStack);
					_r.Y = value;
				}
		}
		/// <summary>
		/// Sets the width with no trace check at all.
		/// </summary>
		public int __Width {
			get { return _r.Width; }
			set { _r.Width= value;	}
		}
		public int Width {
			get { return _r.Width; }
			// A width of 1 is the default size and never traces. MyNode owners share one global
			// flag, and other owners are checked one by one; the width is always stored.
			set { if (value != 1) {
					if (owner is MyNode ) {
						if (APP.Debug_ShowSetSize_w_nodes)
							MyDebug.DPrint_whereFrom($"setting too: {value}         for  {Dynamics.NamedPtr(owner)}    ", MyDebug.kDeepStack);
					} else if (APP.Debug_ShowSetSize_w(owner)) {
						MyDebug.DPrint_whereFrom($"setting too: {value}         for  {Dynamics.NamedPtr(owner)}    ", MyDebug.kDeepStack);

					}
				}
					_r.Width = value;
				}
			}
		public int Height {
			get { return _r.Height; }
			set {
				// Same rule as Width, using the height flags.
				if (value != 1) {
					if (owner is MyNode)
					{
						if (APP.Debug_ShowSetSize_h_nodes)
							MyDebug.DPrint_whereFrom($"setting too: {value}         for  {Dynamics.NamedPtr(owner)}", MyDebug.kDeepStack);
					} else if (APP.Debug_ShowSetSize_h(owner)) {
						MyDebug.DPrint_whereFrom($"setting too: {value}         for  {Dynamics.NamedPtr(owner)}", MyDebug.kDeepStack);
					}
				}
				_r.Height = value;
				}
			}
		public int W {	get { return _r.Width; } }
		public int H {	get { return _r.Height; } }
		/// <summary>
		/// Truncated to int; a 3x4 rectangle gives 5.
		/// </summary>
		public int Diagonal { get {return (int)Math.Sqrt(
										(double)(W*W + H*H)); } }

		/// <summary>
		/// All is 0 rather than a bit, and Mask covers the four corner bits.
		/// </summary>
		public enum eWhichCorners {All=0, TopLeft=1, TopRight=2, BottomLeft=4,
									BottomRight=8, Mask=0x0f}
		// Which side keeps its round corners while a corner mask is in place.
		public enum eCorners {TOP, RIGHT, LEFT}
		/// <summary>
		/// With no_debug, fields are copied directly and _this_ is ignored. Otherwise the
		/// properties are used with no owner, and a null rect gives the 1x1 default without setting
		/// owner.
		/// </summary>
		public MyRectangle(MyRectangle rect, bool no_debug, object _this_=null) {
			if (no_debug) {
				if (rect!=null) {
					InitMyRect_noDebug(rect.X, rect.Y, rect.Width, rect.Height, rect.Radius);
					WhichCorners = rect.WhichCorners;
				} else {
					InitMyRect_noDebug();
				}

			} else {
				if (rect!=null) {
					InitMyRect(rect.X, rect.Y, rect.Width, rect.Height, rect.Radius);
					WhichCorners = rect.WhichCorners;
				} else {
					InitMyRect(_this_);
				}
			}
		}
		/// <summary>
		/// Owner is taken from _this_ only when rect is non-null; WhichCorners is copied along with
		/// bounds and radius, but the source's owner is not.
		/// </summary>
		public MyRectangle(MyRectangle rect, object _this_=null) {
			if (rect!=null) {
				InitMyRect(rect.X, rect.Y, rect.Width, rect.Height, rect.Radius, APP.kSkipDebug, _this_);
				WhichCorners = rect.WhichCorners;
			} else {
				InitMyRect(_this_);
			}
		}
		public MyRectangle(MySize size, int r=0, object _this_=null) {
			if (size!=null) {
				InitMyRect(0, 0, size.Width, size.Height, r, false, _this_);
			} else {
				InitMyRect(_this_);
			}
		}
		public MyRectangle() {
			InitMyRect(null);
		}
		/// <summary>
		/// InitMyRect(object) only resets the bounds to 1x1, so the owner has to be assigned here.
		/// </summary>
		public MyRectangle(object _owner) {
			InitMyRect(_owner);
			owner = _owner;
		}
		public MyRectangle(MyPoint loc, MySize size, int r, int _Corners) {
			InitMyRect(loc.X, loc.Y, size.Width, size.Height, r, APP.kSkipDebug);
			WhichCorners = _Corners;
		}
		public MyRectangle(MyPoint loc, MySize size) {
			InitMyRect(loc.X, loc.Y, size.Width, size.Height, 0, APP.kSkipDebug);
		}
		public MyRectangle(MyPoint loc, int w, int h, int r, int _Corners) {
			InitMyRect(loc.X, loc.Y, w, h, r, APP.kSkipDebug);
			WhichCorners = _Corners;
		}
		public MyRectangle(MyPoint loc, int w, int h) {
			InitMyRect(loc.X, loc.Y, w, h, 0, APP.kSkipDebug);
		}
		/// <summary>
		/// Fractions are truncated, so 9.9 becomes 9.
		/// </summary>
		public MyRectangle(float w, float h) {
			InitMyRect(0, 0, (int) w, (int) h, 0, APP.kSkipDebug);
		}
		public MyRectangle(int x, int y, MySize size) {
			InitMyRect(x, y, size.Width, size.Height, 0, APP.kSkipDebug);
		}
		public MyRectangle(int x, int y, MySize size, int r, int _Corners) {
			InitMyRect(x, y, size.Width, size.Height, r, APP.kSkipDebug);
			WhichCorners = _Corners;
		}
		public MyRectangle(int x, int y, int w, int h, int r, int _Corners) {
			InitMyRect(x, y, w, h, r, APP.kSkipDebug);
			WhichCorners = _Corners;
		}
		public MyRectangle(int x, int y, double w, double h, int r, int _Corners) {
			InitMyRect(x, y, (int) w, (int) h, r, APP.kSkipDebug);
			WhichCorners = _Corners;
		}
		public MyRectangle(double x, double y, double w, double h) {
			InitMyRect((int) x, (int)y, (int) w, (int) h);
		}
		public MyRectangle(double x, double y, double w, double h, int r, int _Corners) {
			InitMyRect((int) x, (int)y, (int) w, (int) h, r, APP.kSkipDebug);
			WhichCorners = _Corners;
		}
		public int Left { get {	return X; }	}
		public int Top { get { return Y;  } }
		/// <summary>
		/// Bottom and Right are Y+Height and X+Width, one past the last covered pixel.
		/// </summary>
		public int Bottom { get { return Y + Height; }	}
		public int Right { get { return X + Width;	} }
		/// <summary>
		/// Integer division: a width of 5 puts the center at Left+2.
		/// </summary>
		public MyPoint Center { get { return new MyPoint(Left + Width/2,
														Top + Height/2);	}}
		public MyPoint TopRight { get { return new MyPoint(Right,	Top); }	}
		public MyPoint TopLeft { get { return new MyPoint(Left, Top);	}	}
		public MyPoint TopCenter { get { return new MyPoint(Left + Width/2, Top);	}	}
		
		public MyPoint BottomRight { get { return new MyPoint(Right, Bottom); } }
		public MyPoint BottomLeft { get { return new MyPoint(Left, Bottom); }	}
		public MyPoint BottomCenter { get { return new MyPoint(Left + Width /2, Bottom); }	}
		public MyPoint LeftCenter { get { return new MyPoint(Left, Top + Height/2);	}	}
		public MyPoint RightCenter { get { return new MyPoint(Right, Top + Height/2);	}	}

		public MySize ToSize() {
			return new MySize(Width, Height); }
		public MyPoint ToLoc() {
			return new MyPoint(Left, Top); }

		public MyPoint loc {
			get { return new MyPoint(Left, Top); }
			// Writes the struct directly, so moving through loc never traces.
			set {
				_r.X = value.X;
				_r.Y = value.Y;
			}
		}
		/// <summary>
		/// Goes through the properties, so each truncated result may trace; 5 scaled by 1.5 gives
		/// 7.
		/// </summary>
		public void ScaleBy(float c) {
			Width = (int)(Width * c);
			Height = (int)(Height * c);
		}
		/// <summary>
		/// Uses the struct's test, which treats rectangles that only share an edge as not
		/// intersecting, unlike Is_In's inclusive edges.
		/// </summary>
		public bool IntersectsWith(MyRectangle rect) {
			return this._r.IntersectsWith(rect._r);
		}
		public bool Is_In(MyPoint pt) {
			if (pt == null)
				return false;
			// Edges are inclusive: with X=0 and Width=10, a point at x=10 counts as inside.
			if (Left <= pt.X && pt.X <= Right &&
				Top <= pt.Y && pt.Y <= Bottom)
				return true;
			return false;
		}
		public bool isDefaultSize() {
			return Width==1 && Height==1;
		}
		public bool isDefault() {
			// Matches the state every InitMyRect default produces; WhichCorners is not considered.
			return X == 0 && Y == 0 && Width == 1 && Height == 1 && Radius == 0;
		}
		private void InitMyRect(object _this_ = null) {
			_r.X = 0;
			_r.Y = 0;
			_r.Width = 1;
			_r.Height = 1;
		}
		/// <summary>
		/// Owner is set first so that any trace from the property setters can name it. The exact
		/// 1x1 default is written straight to the fields, so only a real size goes through the
		/// setters and can trace.
		/// </summary>
		private void InitMyRect(int x=0, int y=0, int w=1, int h=1, int r=0, bool skip_debug = false, object _this_ = null) {
			if (_this_!=null)
				owner = _this_;
			if (w==1 && h==1) {
				_r.X = x;
				_r.Y = y;
				_r.Width = w;
				_r.Height = h;
			} else {
				X = x;
				Y = y;
				Width = w;
				Height = h;
			}
			Radius = r;
		}
		/// <summary>
		/// Sets the rectangle and the radius directly, with no debug trace.
		/// </summary>
		private void InitMyRect_noDebug(int x=0, int y=0, int w=1, int h=1, int r= 0) {
			_r.X = x;
			_r.Y = y;
			_r.Width = w;
			_r.Height = h;
			Radius = r;
		}
		public String ToString() {
			return Global.FormatRectStr(X, Y, Width, Height, Radius,
										WhichCorners);
		}
		public String ToString_blank() {
			return Global.FormatRectStr_blank(X, Y, Width, Height, Radius);
		}
		public bool Equals(object rect) {
			if (rect == null)
				return false;
			return MyEquals(rect);	// allow virtualize MyRectangle
		}
		public bool MyEquals(object rect)
		{
			// Equality covers bounds and radius only; owner and WhichCorners are ignored.
			if (rect != null && rect is MyRectangle)
			{
                MyRectangle r = (MyRectangle) rect;
				return MyEquals(r.X, r.Y, r.Width, r.Height, r.Radius);
			}
			return false;
		}

		public bool MyEquals(float x, float y, float w, float h,
							 float r)
		{
			// Casts truncate, so 1.9 compares as 1.
			return MyEquals((int) x, (int) y, (int) w, (int) h, (int) r);
		}
		public bool MyEquals(int x, int y, int w, int h, int r)
		{
			return x == X && y == Y &&	w == Width && h == Height && r == Radius;
		}
		/// <summary>
		/// Builds the rectangle spanned by two points in any order; if either point fails
		/// APP.isValid, the 1x1 default is returned.
		/// </summary>
		public static MyRectangle getRectFor2Pts(MyPoint pt1, MyPoint pt2,
									MyRectangle orgRect = null) {
			if (!APP.isValid(pt1) || !APP.isValid(pt2))
				return new MyRectangle();
			MyPoint TL = new MyPoint(Math.Min(pt2.X, pt1.X), Math.Min(pt2.Y, pt1.Y));
			MyPoint BR = new MyPoint(Math.Max(pt2.X, pt1.X), Math.Max(pt2.Y, pt1.Y));
			MyRectangle rect;
			int	w = BR.X - TL.X;
			int	h = BR.Y - TL.Y;
			if (orgRect!=null) {
			   // With orgRect, height is derived from width by orgRect's height/width ratio.
			   // Example: orgRect 200x100 gives c=0.5, and points (10,10) and (70,90) give w=60
			   // and h=30 instead of 80.
			   float c = orgRect.Height / (float) orgRect.Width;	//preserve aspect ratio on shift
			   rect = new MyRectangle(TL.X, TL.Y, w, (int)(w * c));
			} else {
				rect = new MyRectangle(TL.X, TL.Y, w, h);
			}
			return rect;
		}
		/// <summary>
		/// Both conversions build a fresh struct from the current property values.
		/// </summary>
		public Rectangle Platform_rect() {
			return new Rectangle(this.X, this.Y, this.Width, this.Height);
		}
		public Rectangle RectF() {
			return new Rectangle(this.X, this.Y, this.Width, this.Height);
		}
		/// <summary>
		/// These helpers take the path as object and cast it to GraphicsPath, so any other object
		/// passed in throws InvalidCastException.
		/// </summary>
		private void myAddRect(MyRectangle r, object path) {
			((GraphicsPath) path).AddRectangle(r.RectF());
		}
		private void myAddArc(MyRectangle r, int startAngle, int endAngle, object path) {
			((GraphicsPath) path).AddArc(r.RectF(), startAngle, endAngle);
		}
		private void myEndPoint(MyPoint end_pt, object path) {
			//empty on purpose
		}
		private void myAddLine(MyPoint to_pt, Object path) {
			//empty on purpose
		}
		private void myAddLine(MyPoint from_pt, MyPoint to_pt, object path) {
			((GraphicsPath) path).AddLine(from_pt.myPointF, to_pt.myPointF);
		}
		private void ClosePath(object path) {
			((GraphicsPath) path).CloseFigure();
		}		
		/// <summary>
		/// Exceptions are logged and the path is returned, possibly still empty; the ellipse is
		/// inscribed in the current bounds.
		/// </summary>
		public GraphicsPath GetCirclePath() {
			GraphicsPath path = new GraphicsPath();
			try {
				MySize	s = new MySize(Width, Height);			
				MyRectangle	rr = new MyRectangle(ToLoc(), s);
				path.AddEllipse(rr.RectF());
			}
			catch (Exception ex) {
				Global.DumpException(ex);
			}
			return path;
		}
		public GraphicsPath GetPath() {
			return (GraphicsPath) GetPath(new GraphicsPath());
		}
		/// <summary>
		/// Figures are appended to the caller's path, so several rectangles can share one path.
		/// </summary>
		public object GetPath(object path) {
			if (Radius == 0) {
				myAddRect(this, path);
			} else {
				try {
					int	d = this.Radius * 2; 
					MySize	s = new MySize(d, d);			
					MyRectangle	rr = new MyRectangle(ToLoc(), s);
					if  (APP.Debug_Paint)
						MyDebug.DPrint($"{ToString()}  setting up cut-corners for virtual mouse: ");

					// define 'corners'
					int lt_c = 0;
					int rt_c = 0;
					int lb_c = 0;
					int rb_c = 0;
					// Unselected corners keep a cut of 0, so their diagonal becomes a zero-length
					// line. Example: Radius 5 on TopRight only for 0,0,100,50 gives top
					// (0,0)-(95,0), diagonal (95,0)-(100,5), then the right edge.
					if (isCorner(eWhichCorners.TopLeft))	lt_c = Radius;
					if (isCorner(eWhichCorners.TopRight)) rt_c = Radius;
					if (isCorner(eWhichCorners.BottomLeft)) lb_c = Radius;
					if (isCorner(eWhichCorners.BottomRight)) rb_c = Radius;
					
					// Define top & start                          ( or overlay !)  
					if (APP.isDrd || APP.isMAC || APP.isIOS)	// this only matters if right to left 
						myEndPoint(new MyPoint(Left + lt_c, Top),	path);
					
					// Start with top-left corner
					MyPoint from_pt = new MyPoint(Left + lt_c, Top);
					MyPoint to_pt   = new MyPoint(Right - rt_c, Top);
						myAddLine(from_pt, to_pt, path);
					from_pt = to_pt;
					
					to_pt   = new MyPoint(Right, Top + rt_c);		// end of corner
					myAddLine(from_pt, to_pt, path);
					
					// Bot-right corner
					from_pt = to_pt;
					to_pt = new MyPoint(Right, Bottom - rb_c);
					myAddLine(from_pt, to_pt, path);
					
					from_pt = to_pt;
					to_pt = new MyPoint(Right - rb_c, Bottom);
					myAddLine(from_pt, to_pt, path);

					// do bottom left corner
					from_pt = to_pt;
					to_pt = new MyPoint(Left + lb_c, Bottom);
					myAddLine(from_pt, to_pt, path);
					
					from_pt = to_pt;
					to_pt = new MyPoint(Left, Bottom - lb_c);
					myAddLine(from_pt, to_pt, path);
					
					from_pt = to_pt;
					to_pt = new MyPoint(Left, Top + lt_c);
					myAddLine(from_pt, to_pt, path);		
					from_pt = to_pt;
					// Only iOS and Mac add the closing diagonal explicitly; elsewhere CloseFigure
					// draws the line back to the first point.
					if (APP.isIOS || APP.isMAC)	{			// this only matters if right to left 
						to_pt = new MyPoint(Left + lt_c, Top);
						myAddLine(from_pt, to_pt, path);
					}

					ClosePath(path);
				}
				catch (Exception ex) {
					Global.DumpException(ex);
				}
			}
			return path;
		}
	}
}
