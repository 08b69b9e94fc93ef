/*
 * Builds the handles and extra buttons that a drawn shape shows when it can be edited, choosing
 * them by the shape's kind. addCursorPts appends ShapeCursor entries to the shared cursorPts list;
 * each entry gets a rectangle at 0,0 whose size comes from a system constant. For most kinds it
 * then calls addFDButtons, addShapeFormatButtons and addShapeDashButtons in that order. The grid
 * kind also builds its own list of hidden settings buttons and adds them as children. Once a
 * kind's handles exist, the method passes the list and the drawing to moveCursorPts_Resize.
 */
using FenvaTra;
using System.Collections.Generic;             //Dictionary
using System.Globalization;                   //CultureInfo
using System.Threading;                       //Thread

using DebugStuff;
using System.Dynamic;
using System.Drawing.Imaging;
using MathNet.Numerics.Interpolation;
using System.Security.Policy;
using MathNet.Numerics;
using PdfSharp;

namespace FenvaTra
{
  public partial class MyDrawnShape : MyStack
  {
    /// <summary>
    /// Appends to cursorPts and never clears it, so whatever the list already holds stays ahead of
    /// the new handles. Handles are added as rotate (only when APP.Enable_Rotate is set), then
    /// resize, then move, then per-corner handles. The position of a handle in the list therefore
    /// shifts by one depending on that flag.
    /// </summary>
    public void addCursorPts(string indent, MyDrawing drawing)
    {   //move, resize drawn stuff

      // Returning here skips every handle and button and also skips the final moveCursorPts_Resize
      // call.
      if (noCursors == true) return;

      // sd sizes the resize, rotate, endpoint and corner handles, and moveSz sizes every move
      // handle.
      int sd = SysConst.kDef_DrawingCursorSize;
      int moveSz = SysConst.kDef_DrawingMoveCursorSize;
      // Only the eTri_R flipHorz handle uses this size.
      int FD_CursorSize = SysConst.kDef_DrawingEnableFD_CursorSize;

      switch (myShape)
      {
        default:
          // An unlisted kind only trips the debug assert and gets no handles or buttons. Execution
          // still falls through to moveCursorPts_Resize after the switch.
          MyDebug.DoAssert(false, "handle all shapes here, got: " + myShape.ToString());
          break;

        // A text box gets a single move handle of the moveMe_topRight type, with no format, dash
        // or FD buttons.
        case MyBase.eDrawMode_Shape.eTextBox:
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe_topRight, 0));
          break;

        // A line has one handle per endpoint instead of a topLeft resize handle. It is the only
        // kind that passes true to addShapeDashButtons; the other callers pass false.
        case MyBase.eDrawMode_Shape.eLine:
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.lineStart, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.lineEnd, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, true);
          break;

        // A grid gets two horizontal-line end handles, two vertical-line end handles, and a
        // moveMe_fixed handle in place of the usual moveMe.
        case MyBase.eDrawMode_Shape.eGrid:
          {
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.lineStart, 0));
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.lineEnd, 0));
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.vertLineTop, 0));
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.vertLineBot, 0));
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe_fixed, 0));

            addFDButtons(indent);

            //--------------------
            //check settings on/off
            GridSettingsButtonList = new MyLinkedList<MyShapeButton>("");

            // All fourteen settings buttons are given this one rectangle, a square
            // kDef_Graph_EqBox_Size_H on each side.
            MyRectangle r = new MyRectangle(0, 0, SysConst.kDef_Graph_EqBox_Size_H, SysConst.kDef_Graph_EqBox_Size_H);

            // Each button's label is an mrow wrapping one mo entity. Its MyTouches gets the
            // matching gridBut_ handler as the first argument and null for the other two.
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.Plus), "")), r, new MyTouches(gridBut_ZoomIn, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.Minus), "")), r, new MyTouches(gridBut_ZoomOut, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.MinorGrid), "")), r, new MyTouches(gridBut_MinorGrid, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.MajorGrid), "")), r, new MyTouches(gridBut_MajorGrid, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.Axis_X), "")), r, new MyTouches(gridBut_AxisX, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.Axis_Y), "")), r, new MyTouches(gridBut_AxisY, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.KeyUp), "")), r, new MyTouches(gridBut_Center_up, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.KeyDown), "")), r, new MyTouches(gridBut_Center_down, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.KeyLeft), "")), r, new MyTouches(gridBut_Center_left, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.KeyRight), "")), r, new MyTouches(gridBut_Center_right, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.HashSizeUp), "")), r, new MyTouches(gridBut_HashZoomIn, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.HashSizeDown), "")), r, new MyTouches(gridBut_HashZoomOut, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.GridLabels), "")), r, new MyTouches(gridBut_Labels, null, null)));
            GridSettingsButtonList.Add(new MyShapeButton(indent, new MyXml(ML.mrow(ML.mo(Entity.Reset), "")), r, new MyTouches(gridBut_Reset, null, null)));

            // Each settings button becomes a child of the shape and starts hidden, with a dark
            // blue border of width 1. Something outside this method has to make them visible.
            foreach (MyShapeButton b in GridSettingsButtonList)
            {
              myAddChild(indent, b);
              b.MySetIsVisible(indent, false);
              b.Set_myBorder(indent, MyColors.DarkBlue, 1);
            }
          }
          break;

        // Protractors and images get an optional rotate handle, a resize handle, a move handle and
        // FD buttons, but no format or dash buttons.
        case MyBase.eDrawMode_Shape.eProtractor:
        case MyBase.eDrawMode_Shape.eImage:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addFDButtons(indent);
          break;

        // Circles never get a rotate handle, whatever APP.Enable_Rotate is set to, but they do get
        // FD, format and dash buttons.
        case MyBase.eDrawMode_Shape.eCircle:
        case MyBase.eDrawMode_Shape.eUnitCircle:
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // The square, the two fixed triangles and the regular polygons share one layout: optional
        // rotate, resize, move, then FD, format and dash buttons.
        case MyBase.eDrawMode_Shape.eSquare:
        case MyBase.eDrawMode_Shape.eTri_R3060:
        case MyBase.eDrawMode_Shape.eTri_Eq:
        case MyBase.eDrawMode_Shape.ePoly_Hex:
        case MyBase.eDrawMode_Shape.ePoly_Pent:
        case MyBase.eDrawMode_Shape.ePoly_Oct:
          
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // An ellipse receives the same handles and buttons as the polygon group above.
        case MyBase.eDrawMode_Shape.eEllipse:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // A point can only be moved, so it gets a move handle and format buttons, with no resize
        // handle, FD buttons or dash buttons.
        case MyBase.eDrawMode_Shape.ePoint:
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addShapeFormatButtons(indent);
          break;

        // An arc adds one corner handle per entry of gridPoint_AdjCorners_List, after its move
        // handle.
        case MyBase.eDrawMode_Shape.eArc:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));

          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          // When the list is null the arc gets no corner handles. When it has three entries, the
          // loop adds corner handles with indexes 0, 1 and 2, each index tying a handle to the
          // list entry at that position.
          if (gridPoint_AdjCorners_List != null)
          {
            for (int i = 0; i < gridPoint_AdjCorners_List.Count; i++)
              cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.corner, i));
          }

          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // An arc circle matches the arc layout but never gets a rotate handle.
        case MyBase.eDrawMode_Shape.eArcCircle:
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));

          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          if (gridPoint_AdjCorners_List != null)
          {
            for (int i = 0; i < gridPoint_AdjCorners_List.Count; i++)
              cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.corner, i));
          }

          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // Adjustable triangles, angles and rectangles use the arc layout: optional rotate, resize,
        // move, one corner handle per list entry, then FD, format and dash buttons.
        case MyBase.eDrawMode_Shape.eTri_Adj:
        case MyBase.eDrawMode_Shape.eAngle_Adj:
        case MyBase.eDrawMode_Shape.eRect_Adj:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          if (gridPoint_AdjCorners_List != null)
          {
            for (int i = 0; i < gridPoint_AdjCorners_List.Count; i++)
              cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.corner, i));
          }
          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // A plain rectangle has no corner handles, only optional rotate, resize and move, followed
        // by the three button helpers.
        case MyBase.eDrawMode_Shape.eRect:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // A right triangle adds a flipHorz handle sized by FD_CursorSize, after its move handle.
        case MyBase.eDrawMode_Shape.eTri_R:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, FD_CursorSize, FD_CursorSize), MyBase.eShapeCursor.flipHorz, 0));
          addFDButtons(indent);
          addShapeFormatButtons(indent);
          addShapeDashButtons(indent, false);
          break;

        // Free drawings get optional rotate, resize and move handles plus FD buttons, but no
        // format or dash buttons.
        case MyBase.eDrawMode_Shape.eFreeDraw:
          if (APP.Enable_Rotate)
            cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.rotate, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, sd, sd), MyBase.eShapeCursor.topLeft, 0));
          cursorPts.Add(new ShapeCursor(this, new MyRectangle(0, 0, moveSz, moveSz), MyBase.eShapeCursor.moveMe, 0));
          addFDButtons(indent);
          break;
      }

      // Runs after the switch for every kind, including the default case, and gets the drawing so
      // it can work on all the handles added above.
      moveCursorPts_Resize(indent, drawing);
    }
  }

}
