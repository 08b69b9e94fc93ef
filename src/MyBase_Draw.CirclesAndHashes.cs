/*
 * Computes screen geometry for drawn shapes. calcShapeLocs lays out a shape's formatting buttons
 * and, for grids, its settings buttons and equation boxes. getGraphPoints samples each equation
 * across the visible grid range and passes each sample to ProcessResult, which turns it into
 * connected PointPair segments or a single point. getShapeLineIndicies builds outline segments for
 * lines, grids, arcs, triangles, rectangles, polygons and unit circles, with Get_Pt_OnEllipse and
 * pt_onCircle supplying points on curves. MyEquation's variables are cleared once per
 * getGraphPoints call, and then one equation at a time is parsed and evaluated.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics;
using MathNet.Numerics.Interpolation;
namespace FenvaTra {
	using DebugStuff;
	public abstract partial class MyBase:MyUniveralBase {
		/// <summary>
		/// Places the shape's buttons in rows below its rectangle, starting at the grid start X
		/// plus half the cursor size. x moves right one button height per button, and y0 moves down
		/// one row at a time. The later rows read the positions of the format buttons, so those
		/// buttons must be placed earlier in the same call.
		/// </summary>
		public
		static
		void
    calcShapeLocs(
    string	indent,			    
    MyDrawnShape shape
    ){
      bool  hasDashButtons = shape.Line_DashList.Count>0;
      bool  hafFD 		= shape.myBut_FD_Format!=null;
      bool  hasLineButs 	= shape.myBut_Line_Format!=null;
      int   x0_step		= SysConst.kDef_Grid_Start_X+SysConst.kDef_DrawingCursorSize/2;
      int   wh_step		= SysConst.kDef_Graph_EqBox_Size_H;
      int   scroller_width	= wh_step;
      int   x = x0_step;
      // The first row sits one pixel plus half a cursor below the shape's height; for example, H
      // 200 and a cursor of 20 give y0 211.
      int   y0		    = shape.myRect.H+1;
      y0 +=SysConst.kDef_DrawingCursorSize/2;
   
      bool isTextBox = (shape.myShape == eDrawMode_Shape.eTextBox);
      
      if (shape.myShape != eDrawMode_Shape.none) {
			#region .
			// The FD format button takes the first slot, and the line format button follows it
			// except for text boxes.
			if (hafFD) {
				shape.myBut_FD_Format?.setMyLoc(indent, new MyPoint(x, y0));
				x += wh_step;
			}
			if (!isTextBox && hasLineButs) {
				shape.myBut_Line_Format?.setMyLoc(indent, new MyPoint(x, y0));
				x += wh_step;
			}
			// After a gap of half a scroller width, the FD, eraser and clear buttons continue the
			// same row.
			if (hafFD) {
				x += scroller_width/2;
				shape.myBut_FD?.setMyLoc(indent, new MyPoint(x, y0));
				x += wh_step;
				shape.myBut_FD_Eraser?.setMyLoc(indent, new MyPoint(x, y0));
				x += wh_step;
				shape.myBut_FD_Clr?.setMyLoc(indent, new MyPoint(x, y0));
				x += wh_step;
				// The thickness, dash and colour rows hang below the FD format button, and each
				// row restarts at its x. myX and myBottom read the location set just above, and
				// hafFD guarantees the button is not null.
				int x_off = shape.myBut_FD_Format.myX;
				x = x_off;
				y0 = shape.myBut_FD_Format.myBottom;
				foreach(var b in shape.FD_ThickList) {
					b.setMyLoc(indent, new MyPoint(x, y0));
					x += wh_step;
				}
				x = x_off;
				y0 += wh_step;
				foreach(var b in shape.FD_DashList) {
					b.setMyLoc(indent, new MyPoint(x, y0));
					x += wh_step;
				}
				x = x_off;
				y0 += wh_step;
				foreach (var b in shape.FD_ColorList) {
					b.setMyLoc(indent, new MyPoint(x, y0));
					x += wh_step;
				}
			}
			// For text boxes, the line rows start three button widths right of the line format
			// button, which was left unplaced above, and at y 0. Otherwise they hang below that
			// button.
			if (hasLineButs) {
				int x_off;
				if (isTextBox) {
					x_off = shape.myBut_Line_Format.myX + (shape.myBut_Line_Format.myW * 3);
					y0 = 0;
				}
				else {
					x_off = shape.myBut_Line_Format.myX;
					y0 = shape.myBut_Line_Format.myBottom;
				}
				x = x_off;
				foreach(var b in shape.Line_ThickList) {
					b.setMyLoc(indent, new MyPoint(x, y0));
					x += wh_step;
				}
				x = x_off;
				y0 += wh_step;
				// The dash row is included only when Line_DashList has entries; otherwise the
				// colour row moves up into its place.
				if (hasDashButtons) {
					foreach (var b in shape.Line_DashList) {
						b.setMyLoc(indent, new MyPoint(x, y0));
						x += wh_step;
					}
					x = x_off;
					y0 += wh_step;
				}
				foreach (var b in shape.Line_ColorList) {
					b.setMyLoc(indent, new MyPoint(x, y0));
					x += wh_step;
				}
			}
			#endregion .
      }
      // Grids also lay out settings buttons. They start five button heights right of the grid
      // start, on a row one pixel lower than the format row.
      if (shape.myShape == eDrawMode_Shape.eGrid) {
			wh_step		= SysConst.kDef_Graph_EqBox_Size_H;
			scroller_width		= wh_step;
			x0_step		= SysConst.kDef_Grid_Start_X+SysConst.kDef_DrawingCursorSize/2;
			x = x0_step;
			y0		    = shape.myRect.H+2;
		        y0 +=SysConst.kDef_DrawingCursorSize/2;

			x+= (wh_step*5);
				#region .
			// Every settings button is first given a fixed size and a rectangle at x 0 on this
			// row.
			foreach (var b in shape.GridSettingsButtonList) {
				b.myRect = new MyRectangle( 0, y0, scroller_width, wh_step);
				b.Set_fixed_Size(indent, scroller_width, wh_step);
				b.SetChildSingleNodeSize(indent);
			}
			// Buttons are handed over in pairs (0,1), (2,3) and so on; with an odd count the last
			// button is sized but not passed on. x goes by ref, so each call can move it for the
			// next pair.
			for (int i = 0; i < shape.GridSettingsButtonList.Count - 1; i += 2 ) {

				setupGridButton(indent,
			    shape.GridSettingsButtonList.AtIndex(i),
			    shape.GridSettingsButtonList.AtIndex(i+1), ref x, y0);

			}

				#endregion
				// Equation boxes stack downward from the grid's start Y, one button height apart.
				// Each box sits one box width left of 0, and its three buttons sit at y 0, the
				// first one box width right of 0 and the rest one button apart. For example, box
				// width 100 and button 30 put the box at -100, line format at 100, delete at 130
				// and add at 160.
				y0					= SysConst.kDef_Grid_Start_Y+SysConst.kDef_DrawingCursorSize/2;
				if (APP.isValid(shape.graphEq_List)) {
					foreach (var gEq in shape.graphEq_List) {
						scroller_width = SysConst.kDef_ShapeButton_WH;
						wh_step				= SysConst.kDef_ShapeButton_WH;
						x = -SysConst.kDef_Graph_EqBox_Size_W;
						gEq.eq_box.myLoc_X = x;
						gEq.eq_box.myLoc_Y = y0;
						gEq.eq_box.Set_fixed_Size(indent,
						 SysConst.kDef_Graph_EqBox_Size_W,
						SysConst.kDef_Graph_EqBox_Size_H);
						x		+= (SysConst.kDef_Graph_EqBox_Size_W*2);

						gEq.eq_box.myBut_Line_Format.myLoc_X =	x;
						gEq.eq_box.myBut_Line_Format.myLoc_Y = 0;
						gEq.eq_box.myBut_Line_Format.Set_fixed_Size(indent,
						scroller_width, wh_step);
						x		+= (scroller_width);

						gEq.eq_box.myBut_DeleteEq.myLoc_X =	x;
						gEq.eq_box.myBut_DeleteEq.myLoc_Y = 0;
						gEq.eq_box.myBut_DeleteEq.Set_fixed_Size(indent,
						scroller_width, wh_step);
						x		+= (scroller_width);

						gEq.eq_box.myBut_AddEq.myLoc_X =	x;
						gEq.eq_box.myBut_AddEq.myLoc_Y = 0;
						gEq.eq_box.myBut_AddEq.Set_fixed_Size(indent,
						scroller_width, wh_step);
						y0		+=	(wh_step);


   					}
   				}
      }
		}
		/// <summary>
		/// Returns curve segments sampled from the equations, and returns a comma pair's single
		/// point through _points. An empty list comes back when there is no drawing, when
		/// Grid_Spacing is 0 or 2, or when APP.isValid rejects the equations.
		/// </summary>
		public static
		MyArrayList<PointPair>
		getGraphPoints(
		string			indent,
		MyDrawnShape     shape,
		MyLinkedList<string>
		equations,
		MyPoint			center_pt,
		MyPoint offset_pt,
		out MyArrayList<PointPair>	_points) {
			_points = null;
			bool		debug			= false;
			MyArrayList<PointPair>
				ptArray				= new MyArrayList<PointPair>();
			try {
				MyDrawing			drawing =
				shape.Get_myDrawing(false);
				if (drawing == null ||
				shape.Grid_Spacing == 0 ||
				shape.Grid_Spacing == 2 ||
				!APP.isValid(equations))
				return ptArray;
				// rect is the grid's extent in pixels: the width spans grid start to end X, and
				// the height spans the vertical axis, each multiplied by spacing and density.
				// ProcessResult keeps only samples that land inside it.
				MyRectangle			rect
				= new MyRectangle(0,0,
				(shape.getGrid_end_X-shape.getGrid_X)*
				shape.Grid_Spacing*DebugStuff.Global.DensityFactor,
				(shape.getGrid_vertLineBot_Y-
				shape.getGrid_vertLineTop_Y)*
				shape.Grid_Spacing*DebugStuff.Global.DensityFactor);
				MyPoint				grid_center_xy =
				new MyPoint();
				// grid_offset_pt holds the vertical axis X and the grid Y in grid units, and it is
				// what ProcessResult receives as grid_center_xy.
				MyPoint				grid_offset_pt	= new MyPoint();
				grid_offset_pt.Y	= shape.getGrid_Y;
				int					origin_y		=
				shape.getGrid_vertLineTop_X;
				grid_offset_pt.Y	= shape.getGrid_Y;
				int					center_y		=
				(int)(shape.getGrid_Y*drawing.grid_Spacing*DebugStuff.Global.DensityFactor);
				grid_offset_pt.X	= shape.getGrid_vertLineTop_X;
				int					center_x		=
				(int)(shape.getGrid_vertLineTop_X*drawing.grid_Spacing*DebugStuff.Global.DensityFactor);
				grid_center_xy		=
				new MyPoint(center_x, center_y);
				double				x_from			= 0;
				double				x_too			=
				rect.W;
				double				y_from			= 0;
				MyPoint				prevPt			= null;
				int					w				= rect.W;
				// These values are hash-mark counts: z is the total width of the visible range and
				// h its total height.
				int					x				= shape.getGrid_hashes_left;
				int					y				= shape.getGrid_hashes_up;
				int					h				= shape.getGrid_hashes_up+
				shape.getGrid_hashes_down;
				int					z				= shape.getGrid_hashes_left+
				shape.getGrid_hashes_right;
				bool		multi_equation	= equations.Count>1;
				// Variables are cleared once before the loop, not once per equation.
				MyEquation.clearVariables();
				foreach (string eq_text in equations) {
					if (debug)
						MyDebug.DPrint(Global.sprintf("{0} {1}", indent, eq_text));
					string			use_equation	= eq_text;
					// x runs from minus the left hash count to the right hash count, scaled by the
					// zoom, while y runs from minus the down count to the up count with no zoom.
					// For example, 5 left, 7 right and zoom 2 give x from -10 to 14.
					x_from			= -x;
					x_too			= x_from+z;
					y_from			= -shape.getGrid_hashes_down;
					double				y_too			= y_from+h;
					x_from			=	x_from*shape.gridZoomScaler;
					x_too			=	x_too*shape.gridZoomScaler;
					if (debug)
						MyDebug.DPrint(Global.sprintf("{0} y_from: {1}  y_too: {2}    this.gridZoomScaler: {3}",
						indent, y_from, y_too, shape.gridZoomScaler));
					if (debug)
						MyDebug.DPrint(Global.sprintf("{0} getGrid_hashes_up: {1}  getGrid_hashes_down: {2}    "
						, indent, shape.getGrid_hashes_up, shape.getGrid_hashes_down));

				#region find x or y hashes
				bool		find_x					= false;
				bool		find_Y					= false;
				bool		needToParse				= false;
				// Lower-casing and removing every space turn "Y = 2 X" into "y=2x", so it matches
				// the tests below.
				use_equation						= use_equation.ToLower();
				use_equation						= use_equation.Trim();
				use_equation						= use_equation.Replace(" ", "");
				string			_equation				= use_equation;
				string			find_x_hash				= "";
				string			find_y_hash				= "";
				// A comma marks an "xexpr,yexpr" pair that is evaluated once to a single point. An
				// empty side ends the method, returning whatever earlier equations produced.
				if (_equation.Contains(",")) {
					find_x_hash						= _equation.Substring(0, _equation.IndexOf(","));
					find_y_hash						= _equation.Substring(_equation.IndexOf(",")+1);
					needToParse						= true;
					if (!APP.isValid(find_x_hash) || !APP.isValid(find_y_hash))
						return ptArray;
				}
				if (!needToParse) {
					// The marked side decides the direction: "y=…" or "…=y" samples x and solves
					// for y, and "x=…" or "…=x" samples y and solves for x. Replace strips every
					// occurrence of the marker, not only the first.
					if (_equation.StartsWith("x=")) {
						find_Y						= true;
						_equation					= _equation.Replace("x=", "");
					}
					else if (_equation.EndsWith("=x")) {
						find_Y						= true;
						_equation					= _equation.Replace("=x", "");
					}
					else if (_equation.StartsWith("y=")) {
						find_x						= true;
						_equation					= _equation.Replace("y=", "");
					}
					else if (_equation.EndsWith("=y")) {
						find_x						= true;
						_equation					= _equation.Replace("=y", "");
					}
					// A form that names both variables, names neither, or mixes the sampled and
					// solved variable returns at once, so later equations in the list are not
					// plotted.
					if (find_x&&find_Y) {
						return ptArray;
					}
					if (find_x&&_equation.Contains("y")) {
						return ptArray;
					}
					if (find_Y&&_equation.Contains("x")) {
						return ptArray;
					}
					// Without a marker, the bare variable decides: "x*x" samples x, "sin(y)"
					// samples y, and "x+y" is rejected below.
					if (!find_x&&!find_Y) {
						if (_equation.Contains("x"))
							find_x					= true;
						if (_equation.Contains("y"))
							find_Y					= true;
					}
					if ((find_x&&find_Y)||(!find_x&&!find_Y)) {
						return ptArray;
					}
				}
				#endregion
				// Single-variable equations are parsed once here, while comma pairs are parsed
				// inside the loop.
				if (!needToParse && !MyEquation.doParse(indent, _equation)) {
					return ptArray;
				}
				double				__x				= 0;
				double				__y				= 0.0;
				// Sampling starts at the range minimum rounded to two decimals, or to one decimal
				// when several equations are plotted.
				__x					= Math.Round(x_from, 2);
				__y					= Math.Round(y_from, 2);
				MyPoint				end_pt			= null;
				if (multi_equation) {
					__x				= Math.Round(__x, 1);
				}
				prevPt				= null;
				// The step splits the x range into 10000 parts and is reused for y, so a y-sampled
				// curve steps at the x spacing. For example, x from -10 to 14 gives a step of
				// 0.0024.
				double				x_inc			= (x_too-x_from)/10000.0;
				double				y_inc			= x_inc;
				if (debug)
					MyDebug.DPrint_Output(Global.sprintf(
					"{0}  use_equation:  {1} ", indent, _equation));
				if (debug)
					MyDebug.DPrint(Global.sprintf("{0}  x:  {1}   >>>:   {2}    x_inc:y {3}:{4}",
					indent, x_from, x_too, x_inc, y_inc));
				// Each pass computes one point and hands it to ProcessResult. The loop ends when
				// the sampled variable reaches its upper bound or ProcessResult returns true. For
				// the comma form it ends after one pass, or earlier on a failed parse or NaN.
				while (true) {
					if (needToParse) {
						if (!MyEquation.doParse(indent, find_x_hash)) {
							break;
						}
						// Each side of a comma pair is parsed and evaluated in turn, and a parse
						// failure or NaN ends the equation with no point.
						__x				= MyEquation.getResult_forGraph();
						if (Double.IsNaN(__x)) {
							break;
						}
						if (!MyEquation.doParse(indent, find_y_hash)) {
							break;
						}
						__y				= MyEquation.getResult_forGraph();
						if (Double.IsNaN(__y)) {
							break;
						}
					} else if (find_x) {
						if (!(__x < x_too)) {
							break;
						}
						MyEquation.setVariables(indent, "x", __x);
						__y				= MyEquation.getResult_forGraph();
					} else {
						if (!(__y < y_too)) {
							break;
						}
						MyEquation.setVariables(indent, "y", __y);
						__x				= MyEquation.getResult_forGraph();
					}
					if (debug)
						MyDebug.DPrint(Global.sprintf("{0}  y_too {1}      __x, __y  {2}:{3}",
						indent, y_too, __x, __y));
					if (ProcessResult(indent,
					__x, __y, ptArray, needToParse,
					ref prevPt , ref _points,
					shape, rect,
					end_pt, grid_offset_pt
					, debug_this: debug))
						break;
					if (needToParse)
						break;
					if (find_x)
						__x				+= x_inc;
					else
						__y				+= y_inc;
				}
				}

			} catch (System.Exception caught) {
				// The exception is logged without asserting, and the points gathered before it are
				// still returned below.
				Global.DumpException_no_Assert(caught, "");
			}
			return ptArray;
		}
		/// <summary>
		/// Converts one sample in graph units to a drawing point. With find_pt, it stores that
		/// point as the only entry of _points; otherwise it joins the point to prevPt as a segment
		/// in ptArray. prevPt is carried between calls by ref, and only the find_pt branch returns
		/// true.
		/// </summary>
		public
		static
		bool
		ProcessResult(
		string			indent,
		double			__x,
		double			__y,
		MyArrayList<PointPair>
		ptArray,
		bool			find_pt,
		ref MyPoint		prevPt,
		ref MyArrayList<PointPair>
		_points,
		MyDrawnShape	shape,				// for : shape.Grid_Spacing
		MyRectangle		rect,
		MyPoint
		lastEnd_pt,
		MyPoint
		grid_center_xy,
		bool debug_this = false) {
			bool			invisibleResult	= false;
			// NaN and coordinates at or beyond ±10,000,000 are skipped without touching prevPt, so
			// the next usable sample still joins the last visible one.
			if (!Double.IsNaN(__x) && !Double.IsNaN(__y) && __x > -10000000 && __x < 10000000 &&
			__y > -10000000 && __y < 10000000) {
				if (debug_this) {
					MyDebug.DPrint(Global.sprintf("{0}  __x:y     {1}   :   {2}    ", indent,
					__x,
					__y));
				}

				MyPoint_Flt
				my_pt_flt			= new MyPoint_Flt((float)__x, (float)__y);
				// Y is negated because graph y grows upward and drawing y grows downward; for
				// example, (2, 3) becomes (2, -3).
				my_pt_flt.Y			= -my_pt_flt.Y;
				MyPoint_Flt
				orig_pt_flt		    = new MyPoint_Flt(my_pt_flt);
				// The bounds test uses the unscaled point shifted by grid_center_xy, which the
				// caller sets to the vertical axis X and the grid Y.
				orig_pt_flt.X	    = my_pt_flt.X+grid_center_xy.X;
				orig_pt_flt.Y	    = my_pt_flt.Y+grid_center_xy.Y;
				if (rect.Is_In(orig_pt_flt.to_MyPoint)) {
					// Visible points are scaled by grid spacing, then by grids per hash on both
					// axes, then divided by the zoom, so a larger zoom draws the curve smaller.
					// For example, spacing 10, 2 grids per hash and zoom 2 map x 3 to 30.
					my_pt_flt.ScaleBy(shape.Grid_Spacing);
					my_pt_flt.ScaleBy(MyDrawing._getGridsPerHash
					(shape.majorHashSizeScaler), MyDrawing._getGridsPerHash(shape.majorHashSizeScaler));
					my_pt_flt.ScaleBy(1.0f/shape.gridZoomScaler, 1.0f/shape.gridZoomScaler);
					if (find_pt) {
						// A comma pair replaces _points with a new one-element list whose second
						// point is (-1000000, -1000000), and returning true stops the caller's
						// loop.
						_points			= new MyArrayList<PointPair>();
						PointPair		_pp				=
						new PointPair(my_pt_flt.to_MyPoint,
						new MyPoint(-1000000,
						    -1000000), 0, null);
						_points.Add(_pp);
						ptArray			= null;
						return true;
					}
					if (prevPt != null) {
						// A segment is flagged lineToIgnore when lastEnd_pt equals the previous
						// point.
						bool		lineToIgnore	= (lastEnd_pt!=null&&lastEnd_pt.X==prevPt.X&&
						  lastEnd_pt.Y==prevPt.Y);
						PointPair	_pp				=
						new PointPair(prevPt, my_pt_flt.to_MyPoint, lineToIgnore);
						ptArray.Add(_pp);
						lastEnd_pt		= my_pt_flt.to_MyPoint;
					}
					prevPt				= my_pt_flt.to_MyPoint;
				} else {
					if (APP.Debug_Paint_Verbose)
						MyDebug.DPrint(Global.sprintf(	"{0} rect: {1}    skip actual {2}  ", indent,
						rect.ToString(),
						my_pt_flt.to_MyPoint.ToString()));
					// Leaving the rect clears prevPt, so the next visible sample starts a new run
					// instead of drawing a line across the hidden stretch.
					prevPt				= null;
				}
			}
			return invisibleResult;
		}
		/// <summary>
		/// With diag set, returns the rect's two diagonals, top-left to bottom-right and top-right
		/// to bottom-left; otherwise it returns an empty list.
		/// </summary>
		public
		static
		MyArrayList<PointPair>
		getCursorExtraLines(string indent, MyRectangle rect, bool diag) {
			int					incr			= rect.H/2;
			int					incr5			= rect.H/4;
			int					incr6			= rect.H/5;

			MyArrayList<PointPair>
				_myArr		= new MyArrayList<PointPair>();
			if (diag) {
				_myArr.Add(
				new PointPair(rect.TopLeft, rect.BottomRight, 0, null));
				_myArr.Add(
				new PointPair(rect.TopRight, rect.BottomLeft, 0, null));
			}
			return				_myArr;
		}
		/// <summary>
		/// Returns the point at angle_deg on the ellipse inscribed in r. 0° is the middle of the
		/// right edge, and with y growing downward, 90° is the middle of the bottom edge. For
		/// example, centre (50, 50), width 100, height 40 and 90° give (50, 70).
		/// </summary>
		public
					static
					MyPoint
				Get_Pt_OnEllipse(
				string
				indent,
					MyRectangle r,
					int angle_deg) {
					double angle_rad = MyDrawnShape.deg2Radians(angle_deg);
					double Ex = r.Center.X + (r.Width/2) *Math.Cos(angle_rad);
					double Ey = r.Center.Y + (r.Height/2) * Math.Sin(angle_rad);
					return new MyPoint(Ex, Ey);
				}
		/// <summary>
		/// Builds a shape's segments in one of two modes, chosen by which argument is null. With
		/// only offset_pt, arcs, lines and grids are produced in drawing space and shifted by
		/// offset_pt. With only rect, outlines are built from rect's corners and size; passing both
		/// or neither returns an empty list.
		/// </summary>
		public
		static
		MyArrayList<PointPair>
		getShapeLineIndicies(string indent, MyDrawnShape shape,
		MyRectangle	rect, MyPoint offset_pt) {
			MyArrayList<PointPair>
				_myArr			= new MyArrayList<PointPair>();
			MyDrawing		drawing =
			shape.Get_myDrawing(false);
			if (rect==null&&offset_pt!=null) {
				#region (rect == null && offset_pt != null)
				switch (shape.myShape) {
					// Unsupported shapes in offset mode assert and then return an empty list.
					default:
					DebugStuff.MyDebug.DoAssert
					(false, "don't handle this shape here: "+shape.ToString());
					break;
					case eDrawMode_Shape.eArcCircle:
					case eDrawMode_Shape.eArc:
					#region eArc
					{
						// Arcs first call this method in rect mode on the shape's own rect to get
						// their spokes. They then take the first points of entries 0 and 1
						// relative to entry 2 as two vectors; with fewer than three entries, both
						// stay null for getArcAngles.
						MyArrayList<PointPair>
							indicies		=
						getShapeLineIndicies(indent, shape,
						shape.myRect, null);
						if (indicies != null) {
							MyPoint			cp = null;
							MyPoint			ep = null;
							if (indicies.Count > 2) {
								cp		= new MyPoint(indicies[0].pt1 - indicies[2].pt1);
								ep		= new MyPoint(indicies[1].pt1 - indicies[2].pt1);
							}
							indicies.Clear();
							// The arc is drawn as one-degree chords shifted by offset_pt. When the
							// start angle exceeds the end, 360 is added so the walk still moves
							// forward, so 300 to 60 becomes 300 to 420, or 120 chords. Equal
							// angles give no chords, and if getArcAngles fails the empty _myArr is
							// returned.
							if (getArcAngles(indent, cp, ep, out int startAngle, out int endAngle)) {
								int cursor		= startAngle;
								if(startAngle > endAngle)
								endAngle		+= 360;
								for(; cursor != (endAngle); cursor++)
								{
									MyPoint p1		= Get_Pt_OnEllipse(indent, shape.myRect, cursor);
									MyPoint p2		= Get_Pt_OnEllipse(indent, shape.myRect, cursor+1);
									indicies.Add(new PointPair( p1+offset_pt, p2+offset_pt) );
								}
								return indicies;
							}
						}
					}
					break;
					#endregion
					case eDrawMode_Shape.eLine:
					{ // draw line
						MyPoint			pt1;
						MyPoint			pt2;
						MyPhysicalView.myDrawMe_CalcLineLoc(indent, shape, out pt1, out pt2);
						pt1				+= offset_pt;
						pt2				+= offset_pt;
						// Minor hash marks take precedence over major and vertical ones for width
						// and colour, while ordinary lines keep width 0 and a null colour.
						bool		isHashMarkPad = (shape.isHashMark_Minor | shape.isHashMark| shape.isHashMarkVert);
						MyColor			color	= null;
						int				thick	= 0;
						if (shape.isHashMark_Minor) {
							thick		= SysConst.kDef_MinorHash_LineWidth;
							color		= SysConst.kDef_MinorHash_Color;
						}
						else if (shape.isHashMark || shape.isHashMarkVert) {
							thick		= SysConst.kDef_MajorHash_LineWidth;
							color		= SysConst.kDef_MajorHash_Color;
						}
						_myArr.Add(
						new PointPair(pt1, pt2, thick, color));
					}
					break;
					case eDrawMode_Shape.eGrid:
					{ // draw grid lines
						// The horizontal axis ends come in grid units. They are scaled by spacing
						// and density and ordered left to right before the offset is added.
						MyPoint			x_from			=
						new MyPoint(shape.getGrid_X, shape.getGrid_Y);
						MyPoint			x_to			=
						new MyPoint(shape.getGrid_end_X, shape.getGrid_end_Y);
						x_from.ScaleBy(drawing.grid_Spacing);
						x_to.ScaleBy(drawing.grid_Spacing);
						x_from.ScaleBy(DebugStuff.Global.DensityFactor);
						x_to.ScaleBy(DebugStuff.Global.DensityFactor);
						if (x_from.X > x_to.X) {
							MyPoint			swap			= new MyPoint(x_to);
							x_to	= new MyPoint(x_from);
							x_from	= swap;
						}
						x_from				+= offset_pt;
						x_to				+=  offset_pt;
						if (!shape.hideAxis_X)
							_myArr.Add(
							new PointPair(x_from, x_to, 0, null));
						// The vertical axis follows the same steps. Its ends are also ordered by
						// X, so they are swapped only when their X values differ.
						MyPoint			y_from			=
						new MyPoint(shape.getGrid_vertLineTop_X, shape.getGrid_vertLineTop_Y);
						MyPoint			y_to			=
						new MyPoint(shape.getGrid_vertLineBot_X, shape.getGrid_vertLineBot_Y);
						y_from.ScaleBy(drawing.grid_Spacing);
						y_to.ScaleBy(drawing.grid_Spacing);
						y_from.ScaleBy(DebugStuff.Global.DensityFactor);
						y_to.ScaleBy(DebugStuff.Global.DensityFactor);
						if (y_from.X > y_to.X) {
							MyPoint			swap			= new MyPoint(y_to);
							y_to	= new MyPoint(y_from);
							y_from	= swap;
						}
						y_from				+= offset_pt;
						y_to				+=  offset_pt;
						if (!shape.hideAxis_Y)
							_myArr.Add(
							new PointPair(y_from, y_to, 0, null));
					}
					break;
				}
				#endregion
			} else if (rect != null && offset_pt == null) {
				// n_rect is a new rectangle built from rect, and it supplies every corner used
				// below.
				MyRectangle		n_rect			= new MyRectangle(rect, null);
				switch (shape.myShape) {
					case eDrawMode_Shape.eLine:
					{ // draw line
						MyPoint			pt1;
						MyPoint			pt2;
						MyPhysicalView.myDrawMe_CalcLineLoc(indent, shape, out pt1, out pt2);
						_myArr.Add(
						new PointPair(pt1, pt2, 0, null));
						break;
					}
					case eDrawMode_Shape.eTri_R:
					{
						// The right-angle marker is a square of side Grid_Spacing at the
						// right-angle corner: bottom-right when flipped, bottom-left otherwise.
						// For example, spacing 10 and bottom-left (0, 100) give marker edges (0,
						// 90)-(10, 90) and (10, 100)-(10, 90).
						MyPoint			_pt				= new MyPoint(shape.Grid_Spacing, 0);
						MyPoint			_pt2			= new MyPoint(0, shape.Grid_Spacing);
						if (shape.isFlipped) {
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopRight), new MyPoint(n_rect.BottomRight),
							0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopRight), new MyPoint(n_rect.BottomLeft),
							0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.BottomRight), new MyPoint(n_rect.BottomLeft),
							0, null));
							_myArr.Add(new PointPair(new MyPoint(n_rect.BottomRight-_pt2-_pt),new MyPoint(n_rect.BottomRight-_pt2),
							0, null));
							_myArr.Add(new PointPair(new MyPoint(n_rect.BottomRight-_pt),new MyPoint(n_rect.BottomRight-_pt-_pt2),
							0, null));
						}
						else {
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopLeft), new MyPoint(n_rect.BottomLeft),
							0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopLeft), new MyPoint(n_rect.BottomRight),
							0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.BottomLeft), new MyPoint(n_rect.BottomRight),
							0, null));
							_myArr.Add(new PointPair(new MyPoint(n_rect.BottomLeft-_pt2),new MyPoint(n_rect.BottomLeft-_pt2+_pt),
							0, null));
							_myArr.Add(new PointPair(new MyPoint(n_rect.BottomLeft+_pt),new MyPoint(n_rect.BottomLeft+_pt-_pt2),
							0, null));
						}
						break;
					}
					case eDrawMode_Shape.eTri_R3060:
					{
						// These are the same three sides as the unflipped right triangle, with no
						// marker, and isFlipped is not consulted.
						_myArr.Add(
						new PointPair(new MyPoint(n_rect.TopLeft), new MyPoint(n_rect.BottomLeft),
						0, null));
						_myArr.Add(
						new PointPair(new MyPoint(n_rect.TopLeft), new MyPoint(n_rect.BottomRight),
						0, null));
						_myArr.Add(
						new PointPair(new MyPoint(n_rect.BottomLeft), new MyPoint(n_rect.BottomRight),
						0, null));
						break;
					}
					case eDrawMode_Shape.eArcCircle:
					case eDrawMode_Shape.eArc:
					{
						// In rect mode an arc is a set of spokes from (0, 0) to each relative
						// corner point scaled by the rect size, without the rect's position added.
						// A null corner list gives no segments.
						float		x_w				= n_rect.W;
						float		y_h				= n_rect.H;
						MyPoint		orig_pt			= null;
						if (shape.gridPoint_AdjCorners_List == null)
							break;
						foreach (MyPoint_Rel g in shape.gridPoint_AdjCorners_List) {
							orig_pt		= g.myPt(x_w, y_h);
							_myArr.Add(
							new PointPair(
							new MyPoint(),
							orig_pt, 0, null));
						}
					}
					break;
					case eDrawMode_Shape.eTri_Adj: case eDrawMode_Shape.eAngle_Adj:
					case eDrawMode_Shape.eRect_Adj:
					{
						float		x_w				= n_rect.W;
						float		y_h				= n_rect.H;
						MyPoint		orig_pt			= null;
						MyPoint		final_pt		= null;
						MyPoint		prev_pt			= null;
						int			paintSides		= 0;
						if (shape.gridPoint_AdjCorners_List == null)
							break;
						// Corner points are scaled to the rect size, shifted by its position and
						// each joined to the previous one. Shapes other than an angle are then
						// closed back to the first point.
						foreach (MyPoint_Rel g in shape.gridPoint_AdjCorners_List) {
							if (eDrawMode_Shape.eAngle_Adj == shape.myShape) {
								// An angle draws only two sides, through its first three points,
								// and gets no closing segment.
								if (paintSides >= 3)
									break;
							}
							final_pt		= g.myPt(x_w, y_h);
							final_pt.X	+= n_rect.X;
							final_pt.Y	+= n_rect.Y;
							if (orig_pt == null)
								orig_pt		= final_pt;
							if (prev_pt != null) {
							    _myArr.Add(
							    new PointPair(prev_pt, final_pt, 0, null));
							}
							prev_pt		= final_pt;
							paintSides++;
						}
						if (eDrawMode_Shape.eAngle_Adj != shape.myShape)
							_myArr.Add(
							new PointPair(orig_pt, prev_pt, 0, null));
					}
					break;
					case eDrawMode_Shape.eRect:
					case eDrawMode_Shape.eSquare:
					case eDrawMode_Shape.eImage:
					case eDrawMode_Shape.eProtractor:
					{
						{
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopLeft),
							new MyPoint(n_rect.TopRight),
							0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.BottomLeft),
							new MyPoint(n_rect.BottomRight), 0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopLeft),
							new MyPoint(n_rect.BottomLeft), 0, null));
							_myArr.Add(
							new PointPair(new MyPoint(n_rect.TopRight),
							new MyPoint(n_rect.BottomRight), 0, null));
						}
					}
					break;
					case eDrawMode_Shape.ePoly_Hex:
					case eDrawMode_Shape.ePoly_Pent:
					case eDrawMode_Shape.ePoly_Oct:
					{
						// Vertices lie on a circle whose radius is half the rect's smaller side,
						// one every 360/numSides degrees starting at 90°, so numSides 6 gives 90°,
						// 150° and so on up to 390°. The vertex count comes from numSides, not
						// from which polygon case matched.
						int			mid_x			= n_rect.Center.X;
						int			mid_y			= n_rect.Center.Y;
						int			radius			=
						Math.Min(n_rect.W, n_rect.H)/2;
						int			p_count			= shape.numSides;
						float		divD			=
						(360.0f/(float)p_count);
						MyPoint		firstPt			= null;
						MyPoint		first_pt		= null;
						MyPoint		last_pt			= null;
						for (int i = 0; i < p_count; i++) {
							first_pt	= new MyPoint(
							mid_x+radius*Math.Cos(MyDrawnShape.deg2Radians((divD*(float)i)+90.0f)),
							mid_y+radius*Math.Sin(MyDrawnShape.deg2Radians((divD*(float)i)+90.0f)));
							if (firstPt == null)
								firstPt		= first_pt;
							if (last_pt != null)
								_myArr.Add(
								new PointPair(last_pt, first_pt, 0, null));
							last_pt		= first_pt;
						}
						// The closing edge joins the last vertex back to the first.
						_myArr.Add(
						new PointPair(firstPt, last_pt, 0, null));
						break;
					}
					case eDrawMode_Shape.eTri_Eq:
					{
						// The base runs along the rect's bottom edge for its full width, and the
						// apex sits above its middle at W·sin 60°. For example, W 100 puts the
						// apex about 86.6 above the base; the rect height is not used.
						MyPoint			pt1				=
						new MyPoint(n_rect.BottomLeft);
						MyPoint			pt2				=
						new MyPoint(
						pt1.X+n_rect.W,
						pt1.Y);
						MyPoint			pt3				=
						new MyPoint(
						pt1.X+n_rect.W/2,
						pt1.Y-n_rect.W*Math.Sin(Math.PI/3.0));
						_myArr.Add(
						new PointPair(pt1, pt2, 0, null));
						_myArr.Add(
						new PointPair(pt2, pt3, 0, null));
						_myArr.Add(
						new PointPair(pt3, pt1, 0, null));
						break;
					}
					case eDrawMode_Shape.eUnitCircle:
					{
						// Each of the four quadrants adds an axis ray at 1.2 times the radius,
						// plus rays at 30°, 45° and 60° at the radius. That gives 16 segments from
						// the centre, with the radius set to half the rect width.
						MyPoint			center_xy		= new MyPoint(n_rect.Center);
						int				radius			= (n_rect.W/2);
						int				degrees			= 0;
						for (int i = 0; i < 4; i++) {
							_myArr.Add(
							new PointPair(center_xy,
							pt_onCircle((int)(radius*1.2f), degrees, center_xy)));
							_myArr.Add(
							new PointPair(center_xy,
							pt_onCircle((int)(radius), degrees+30, center_xy)));
							_myArr.Add(
							new PointPair(center_xy,
							pt_onCircle((int)(radius), degrees+45, center_xy)));
							_myArr.Add(
							new PointPair(center_xy,
							pt_onCircle((int)(radius), degrees+60, center_xy)));
							degrees		+= 90;
						}
						break;
					}
				}
			}
			return			_myArr;
		}

		/// <summary>
		/// The int cast truncates toward zero, so radius 10 gives 5 at 60° and 8 at 30°.
		/// </summary>
		private static int x_fromCenterToCircle(int radius, int degrees) {
			return (int)(radius*MathNet.Numerics.Trig.Cos(Trig.DegreeToRadian(degrees)));
		}
		private static int y_fromCenterToCircle(int radius, int degrees) {
			return (int)(radius*MathNet.Numerics.Trig.Sin(Trig.DegreeToRadian(degrees)));
		}
		private static MyPoint pt_onCircle(int radius, int degrees, MyPoint center) {
			int					x				=
			center.X+x_fromCenterToCircle(radius, degrees);
			int					y				=
			center.Y+y_fromCenterToCircle(radius, degrees);
			return new MyPoint(x, y);
		}
		public void setHighlightScale() {
			isHighlightScale			= true;
		}
		public void clrHighlightScale() {
			isHighlightScale			= false;
		}
		public
			void
			setWhichCursor(
			eCursorLoc
			loc) {
			WhichCursor
			= loc;
		}

		/// <summary>
		/// When ML.isEmpty reports this object as empty, the setter stores Box whatever value was
		/// given; otherwise it stores the value.
		/// </summary>
		public
			eCursorLoc
			WhichCursor {
			get {
				return __WhichCursor;
			}
			set {
				if (ML.isEmpty("setting: ", this))
					__WhichCursor = eCursorLoc.Box;
				else
					__WhichCursor = value;
			}
		}

		/// <summary>
		/// Creates _myLineList on first use and then appends the shape; null and repeated shapes
		/// are added as given.
		/// </summary>
		public
		void
		Add_Shape(
		string		indent,
		MyDrawnShape	shape) {
			if (_myLineList == null)
				_myLineList		=
				new List<MyDrawnShape>();
			_myLineList.Add(shape);
		}
	}
}
