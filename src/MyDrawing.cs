/*
 * A freely arranged stack (eStkDir.Random) that holds drawn shapes on a pixel grid and two cursor
 * buttons, one for manual and one for automatic vertical resizing. The constructor sets the grid
 * spacing and scaler, builds and styles both cursors, hides them, adds them as children and
 * stretches the drawing to the window width. A list created on first use tracks the selected
 * shapes; adding a shape to it also updates the app-wide selected drawing and equation row. Grid
 * helpers convert between points and grid indices through grid_Spacing, and getXml_Drawing writes
 * every child except the cursors, together with the height in grid cells.
 */
using System;
using System.Collections.Generic;
using DebugStuff;
using static FenvaTra.APP;
using static FenvaTra.MyBase;
using static FenvaTra.SysConst;
using static DebugStuff.Global;
using static DebugStuff.Global;

namespace FenvaTra {
	public class MyDrawing : MyStack {
		public MyDrawingResizeBut resizeCursor;
		public MyDrawingAutoRszBut autoResizeCursor;

		/// <summary>
		/// Shows or hides both cursors together and skips either one if it is null; it logs only
		/// when APP.Debug_Visibles is set.
		/// </summary>
		public void setButtonsVisible(string indent, bool on_off) {
			if(APP.Debug_Visibles)
				MyDebug.DPrint_whereFrom(
							sprintf("{0}Set Buttons  {1}       {2}", indent, on_off, autoResizeCursor?.namedPtr)	);
			resizeCursor?.MySetIsVisible(indent, on_off);
			autoResizeCursor?.MySetIsVisible(indent, on_off);
		}

		public MyDrawing(string indent,
						 string name,
						 MyRectangle rect = null,
						 bool read_only = false)
			: base(indent += "Draw: ",
				   name,
				   rect != null ? rect : new MyRectangle(1, kDef_Drawing_Height),
				   read_only,
				   eStkDir.Random) {

			myType.SetBit(bClassType.myStack);

			setGrid_Spacing(indent, kDef_GridSpacing);
			// With scaler 1, grid_Spacing equals the stored spacing unchanged.
			setGrid_Scaler(indent, 1);
			#region Resize Cursors
			MyXml rc_xml = new MyXml(ML.mrow(ML.mo(Entity.ResizeVert, ""), ""));
			MyXml arc_xml = new MyXml(ML.mrow(ML.mo(Entity.AutoResizeVert, ""), ""));
			resizeCursor = new MyDrawingResizeBut(indent, rc_xml, "resizeDrawing", kDef_PageNavButtons_Rect,
					   new MyTouches(DoNothing, DoNothing, null));
			autoResizeCursor = new MyDrawingAutoRszBut(indent, arc_xml, "autoResizeDrawing", kDef_PageNavButtons_Rect,
					   new MyTouches(DoNothing, DoNothing, null));
			// Both cursors start hidden.
			setButtonsVisible(indent, false);
			resizeCursor.myToolTips = MyForms.createToolTips("Drag to resize the drawing.",
					"", "", "", "", "", "", "");

			autoResizeCursor.myToolTips = MyForms.createToolTips(
				"Click to resize the",
				"page vertically to fit",
				"the shapes.",
				"", "", "", "", "");

			// Like insertCell does for cells, skipCalc_XY leaves the cursors out of the automatic
			// x/y calculation.
			resizeCursor.skipCalc_XY = true;
			autoResizeCursor.skipCalc_XY = true;
			resizeCursor.Set_fixed_MinSize(indent);
			resizeCursor.Set_fixed_Size(indent);
			resizeCursor.SetChildSingleNodeSize(indent);
			resizeCursor._myBackgroundColor = MyColors.LightGrey;
			resizeCursor.Set_myBorder(indent, MyColors.Black, 1);
			autoResizeCursor.Set_fixed_MinSize(indent);
			autoResizeCursor.Set_fixed_Size(indent);
			autoResizeCursor.SetChildSingleNodeSize(indent);
			autoResizeCursor._myBackgroundColor = MyColors.LightGrey;
			autoResizeCursor.Set_myBorder(indent, MyColors.Black, 1);
			myAddChild(indent, resizeCursor);
			myAddChild(indent, autoResizeCursor);
			#endregion Resize cursors
			Set_fixed_Height(indent, def_h: 0);

			// make drawing fit with window width
			this.setIsStretched_w();

		}
		#region Drawing Selected Shape Stuff

		// Selected_DrawnShapes & convenience srtuff
		private MyArrayList<MyBase> ___Selected_DrawingMBs;
		/// <summary>
		/// The list is created on first read, so callers never receive null.
		/// </summary>
		public MyArrayList<MyBase> Selected_Shapes {
			get {
				if(___Selected_DrawingMBs == null)
					___Selected_DrawingMBs = new MyArrayList<MyBase>();
				return ___Selected_DrawingMBs;
			}
		}

		public bool Selected_DrawnShapes__Contains(string indent, MyBase mb) {
			return Selected_Shapes.Contains(mb);
		}

		/// <summary>
		/// Toggling changes only this shape's selection look; unlike Selected_DrawnShapes__Add, it
		/// does not update the app's selected drawing or equation row.
		/// </summary>
		public void Selected_DrawnShapes__Toggle(string indent, MyBase mb) {
			if(Selected_Shapes.Contains(mb)) {
				MyDebug.DPrint_whereFrom(sprintf("{0}Selected_DrawnShapes.Remove( {1} )",
										   indent, mb.namedPtr));
				Selected_Shapes.Remove(mb);
				(mb as MyDrawnShape).setupSelectedStuff(indent, false);
			} else {
				MyDebug.DPrint_whereFrom(sprintf("{0}Selected_DrawnShapes.Add( {1} )",
										   indent, mb.namedPtr));
				Selected_Shapes.Add(mb);
				(mb as MyDrawnShape).setupSelectedStuff(indent, true);
			}
		}

		public void Selected_DrawnShapes__Add(string indent, MyBase mb) {
			// A shape that is already selected is ignored, so the app-wide selection is updated
			// only when a new shape is added.
			if(Selected_Shapes.Contains(mb)) return;
			MyDebug.DPrint_whereFrom(sprintf("{0}Selected_DrawnShapes.Add( {1} )",
									   indent, mb.namedPtr));
			Selected_Shapes.Add(mb);
			APP.setSelected_Drawing(indent, mb.Get_myDrawing());
			APP.setSelected_EqRowDrw(indent, mb.Get_myEqRowDrw());
			(mb as MyDrawnShape).setupSelectedStuff(indent, true);
		}

		/// <summary>
		/// Unselects every listed shape and empties the list, then resets the app's selected text
		/// field and the open format lists that MyDrawnShape keeps.
		/// </summary>
		public void Sel_DrawnShapes__Clr(string indent) {
			MyDebug.DPrint_whereFrom(sprintf("{0}Selected_Shapes.ClearList", indent));
			MyEqRowDrw equationWithShape = null;
			foreach(MyDrawnShape shape in Selected_Shapes) {
				equationWithShape = shape.Get_myEqRowDrw();
				shape.setupSelectedStuff(indent, false);
			}
			Selected_Shapes.ClearList();
			APP.setSelected_TextField(indent);
			MyDrawnShape.ClearOpenFormatLists(indent);
		}

		public int getShapes_min_Y(string indent) {
			// Starts at 500, so the result never exceeds 500; with shape tops 120 and 80 it
			// returns 80, and with no shapes it returns 500.
			int min_y = 500;
			MyForEach<MyBase> mfe = new MyForEach<MyBase>(this.ChildListToArray(), false);
			while(mfe.inRange) {
				if(mfe.current is MyDrawnShape) {
					MyDrawnShape shape = (MyDrawnShape)mfe.current;
					min_y = Math.Min(shape.myTop, min_y);
				}
				mfe.next();
			}
			return min_y;
		}
		public void getShapes_all(string indent) {
			// The selection is cleared first, so it ends up holding exactly this drawing's shapes,
			// each added through Selected_DrawnShapes__Add.
			Sel_DrawnShapes__Clr(indent);
			MyForEach<MyBase> mfe = new MyForEach<MyBase>(this.ChildListToArray(), false);
			while(mfe.inRange) {
				if(mfe.current is MyDrawnShape) {
					MyDrawnShape shape = (MyDrawnShape)mfe.current;
					Selected_DrawnShapes__Add(indent, shape);
				}
				mfe.next();
			}
		}

		/// <summary>
		/// Finds the lowest point any shape needs. A non-grid shape needs the larger of its format
		/// button's bottom and its own bottom plus 20. A grid shape needs the larger of the button
		/// bottom and its grid height, plus two shape-button sizes. If nothing needs any height,
		/// the result is kDef_EmptyDrawing_H.
		/// </summary>
		public int getShapes_max_H(string indent) {
			int max_y = 0;
			MyForEach<MyBase> mfe = new MyForEach<MyBase>(this.ChildListToArray(), false);
			while(mfe.inRange) {
				if(mfe.current is MyDrawnShape) {
					MyDrawnShape shape = (MyDrawnShape)mfe.current;
					int shape_max_y = 0;

					MyShapeButton shapeButton = (MyShapeButton)getNonNull(shape.myBut_FD_Format, shape.myBut_Line_Format);
					if(shapeButton != null) {
						shape_max_y = shapeButton.myBottom;
					}

					if(shape.myShape == eDrawMode_Shape.eGrid) {
						// Example: fixed Y 2, 3 hashes down, scaler 1 (10 grids per hash) and
						// spacing 5 give (2+30)*5 = 160, then one more hash adds 10*5 for 210.
						int grid_height =
						 (shape.getGrid_fixed_Y + (shape.getGrid_hashes_down * _getGridsPerHash(shape.majorHashSizeScaler)))
							   * shape.Grid_Spacing;
						grid_height += _getGridsPerHash(shape.majorHashSizeScaler) * shape.Grid_Spacing;

						shape_max_y = Math.Max(shape_max_y, grid_height);

						shape_max_y += kDef_ShapeButton_WH * 2;
					}
					else {
						int modeSwitch_ = shape.myBottom;
						modeSwitch_ += 20; // +20 for Buttons
						shape_max_y = Math.Max(shape_max_y, modeSwitch_);
					}

					if(max_y < shape_max_y) { max_y = shape_max_y; }
				}

				mfe.next();
			}
			if(max_y == 0) { max_y = kDef_EmptyDrawing_H; }
			return max_y;
		}

		public void reCalcGraphs(string indent) {
			// Only grid shapes are recalculated; all other children are skipped.
			MyForEach<MyBase> mfe = new MyForEach<MyBase>(this.ChildListToArray(), false);
			while(mfe.inRange) {
				if(mfe.current is MyDrawnShape) {
					MyDrawnShape shape = (MyDrawnShape)mfe.current;
					if(shape.myShape == eDrawMode_Shape.eGrid) {
						shape.reCalcGraph(indent);
					}
				}
				mfe.next();
			}
		}
		#endregion GridDimensions

		#region Grid Dimensions (gridsPerHash_Options)
		// Grid stuff
		private int ___grid_Spacing;
		public int grid_Spacing {
			get {
				int spacing;
				// A stored value of 0 means no spacing has been set yet, so the default is scaled
				// instead; stored spacing 4 with scaler 1.5 gives (int)6.0 = 6.
				if(___grid_Spacing == 0) {
					spacing = (int)(kDef_GridSpacing * ___grid_Scaler);
				}
				else {
					spacing = (int)(___grid_Spacing * ___grid_Scaler);
				}

				return spacing;
			}
		}

		public static int getGridsPerHash { get { return 10; } }

		public static int _getGridsPerHash(double scale) {
			// The result is truncated: scale 0.25 gives (int)2.5 = 2 grids per hash.
			return (int)(getGridsPerHash * scale);
		}

		public static int getPixelsPerGrid { get { return 20; } }

		public static int _getPixelsPerGrid(double scale) {
			return (int)(getPixelsPerGrid * scale);
		}

		private float ___grid_Scaler;
		public int prev_h;
		// The drawing's height in grids is its my_grid_h attribute, which getXml_Drawing writes.
		public int drawing_grid_h { get { return getGrid_H; } }
		public void setDrawing_grid_H(int grid_h) { setGrid_H(grid_h); }

		public void setGrid_Spacing_def(string indent, int spacing) { ___grid_Spacing = spacing; }

		/// <summary>
		/// The spacing comes from the current width alone, at one unit per
		/// getGridsPerHash*getPixelsPerGrid = 200 pixels with a floor of 2. For example, width 900
		/// gives 4 and width 300 gives 1, which is raised to 2. The method returns true when the
		/// stored spacing changed.
		/// </summary>
		public bool setGrid_Spacing(string indent, int spacing) {
			bool don_call_recalc = false;

			int recalc_spacing;

			float myTotalWidth = myW;

			recalc_spacing = (int)(myTotalWidth / (getGridsPerHash * getPixelsPerGrid));
			if(recalc_spacing < 2) // min grid size allowed is 2
				recalc_spacing = 2;

			don_call_recalc = (___grid_Spacing != recalc_spacing);

			___grid_Spacing = recalc_spacing;

			return don_call_recalc;
		}
		public void setGrid_Scaler(string indent, float scaler) { ___grid_Scaler = scaler; }

		#endregion Grid Dimensions (gridsPerHash_Options)

		#region Graph Helpers

		/// <summary>
		/// Snaps the point to the nearest grid intersection and stores those indices on the cell,
		/// which is kept out of the automatic x/y calculation.
		/// </summary>
		public void insertCell(string indent, MyPoint atPt, MyCell cell) {
			if(cell == null) return;
			cell.skipCalc_XY = true;

			int grid_x, grid_y;
			getGridFromPt(atPt, out grid_x, out grid_y);

			cell.setGrid_X(grid_x);
			cell.setGrid_Y(grid_y);
		}

		public MyPoint getNearestGridPt(string indent, MyPoint atPt) {
			int grid_x, grid_y;
			getGridFromPt(atPt, out grid_x, out grid_y);

			return getPtFromGrid(grid_x, grid_y);
		}

		/// <summary>
		/// A nonzero def_grid_spacing overrides the drawing's spacing; grid (3,4) with spacing 5
		/// gives the point (15,20).
		/// </summary>
		public MyPoint getPtFromGrid(int grid_x, int grid_y, int def_grid_spacing = 0) {
			return getPtFromGrid(this, grid_x, grid_y, def_grid_spacing);
			}
		public static MyPoint getPtFromGrid(MyDrawing __this__, int grid_x, int grid_y, int def_grid_spacing = 0) {
			MyPoint pt;
			if(def_grid_spacing != 0) {
				pt = new MyPoint(grid_x * def_grid_spacing, grid_y * def_grid_spacing);
			} else {
				pt = new MyPoint(grid_x * __this__.grid_Spacing, grid_y * __this__.grid_Spacing);
			}
			return pt;
		}

		/// <summary>
		/// Gives the floored grid index plus the leftover as a percentage of one cell: X 23 with
		/// spacing 10 gives grid_x 2 and x_remainder 30. grid_Spacing must be above 0 for these
		/// divisions.
		/// </summary>
		public void getGridFromPt(MyPoint atPt,
									out int grid_x, out int grid_y,
									out int x_remainder, out int y_remainder) {
			grid_x = atPt.X / grid_Spacing;
			x_remainder = atPt.X % grid_Spacing;

			grid_y = atPt.Y / grid_Spacing;
			y_remainder = atPt.Y % grid_Spacing;

			// Converts the remainders to a percentage (from 0 to 100), should not mix with initial ints grid_x, and grid_y, from this same function
			x_remainder = x_remainder * 100 / grid_Spacing;
			y_remainder = y_remainder * 100 / grid_Spacing;
		}

		public void getGridFromPt(MyPoint atPt, out int grid_x, out int grid_y) {
			grid_x = atPt.X / grid_Spacing;
			int x_remainder = atPt.X % grid_Spacing;

			grid_y = atPt.Y / grid_Spacing;
			int y_remainder = atPt.Y % grid_Spacing;

			// if we are closer to the next grid point, then set grid_x to one higher
			if(x_remainder > grid_Spacing / 2) {
				grid_x = grid_x + 1;
			}
			if(y_remainder > grid_Spacing / 2) {
				grid_y = grid_y + 1;
			}
		}

		#endregion

		#region Persistence

		public void setupCellForDrawing(string indent, MyCell newCell) {
			newCell._myBackgroundColor = null;
		}

		/// <summary>
		/// Concatenates the XML of every child except the two resize cursors, then adds the five
		/// color attributes and the drawing height in grid cells.
		/// </summary>
		public string getXml_Drawing(string indent, bool no_color) {
			string sH = "";
			string attrs = "";
			MyBase[] mLL = this.ChildListToArray();
			if(isValid(mLL)) {
				foreach(MyBase shape in mLL) {
					if(shape is MyDrawingResizeBut // skip cursors
						|| shape is MyDrawingAutoRszBut) {
					}
					else
						sH += shape.getXml(indent, no_color);
				}
			}

			// This is ceiling division: height 105 with spacing 10 gives 10, and the remainder of
			// 5 raises it to 11.
			int num_of_grids = myH / grid_Spacing;

			if(myH % grid_Spacing != 0) num_of_grids++;

			DebugStuff.MyDebug.DoAssert(!attrs.Contains(MyAttrs.str___my_grid_h), MyAttrs.str___my_grid_h + " is Duplicate");
			attrs += MyAttrs.attr___my_color_1(_myAttr.isColor_1);
			attrs += MyAttrs.attr___my_color_2(_myAttr.isColor_2);
			attrs += MyAttrs.attr___my_color_3(_myAttr.isColor_3);
			attrs += MyAttrs.attr___my_color_4(_myAttr.isColor_4);
			attrs += MyAttrs.attr___my_color_5(_myAttr.isColor_5);
			attrs += MyAttrs.attr___my_grid_h(num_of_grids);

			string theXml = ML.my_drawing(sH, attrs);
			return theXml;
		}
		#endregion Persistence

		public override bool isEqualTo(string indent, MyBase n) {
			// Always reports unequal, so no two drawings, not even the same instance, ever compare
			// equal.
			return false;
		}
	}
}
