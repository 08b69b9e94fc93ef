/*
 * Renders nodes, glyphs, filled rectangles, borders, lines, arrows, arcs, cursors and drawn shapes
 * onto a System.Drawing Graphics that callers pass in as a plain object, which each static
 * Renderer_* or myDrawMe_* method casts back to Graphics. Glyphs go through Renderer_DrawGlyph,
 * which clips to the node's scaled rectangle and draws parentheses as arcs and brackets as lines
 * itself. Every other glyph goes to DrawNodeBits, which saves the graphics state around
 * myDrawMe_DrawNodeBits so that method's scale transform is undone afterwards. Drawn shapes go
 * through Renderer_DrawShape, which rotates about the shape's center when it has an angle,
 * dispatches on the shape kind, recurses for grid axis lines and overlays free-hand points last.
 * Helper methods turn percentage, grid-cell and grid-remainder positions into pixels and multiply
 * by Global.DensityFactor. Shared state is static: a font cache list, the APP debug and platform
 * flags, and the MyBase timing fields that the bitmap path writes.
 */
using DebugStuff;
using System;
using System.Diagnostics;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;


namespace FenvaTra
{
  /// <summary>
  /// A MyPhysViewWrapper that keeps a stacking orientation and a vertical alignment per instance;
  /// nearly everything else is static and works only on the graphics, rectangles and nodes passed
  /// into each call.
  /// </summary>
  public class MyPhysicalView : MyPhysViewWrapper
  {
    #region inherited attributes and properties
    #endregion


    #region attributes and properties

    // native attributes
    public eStkDir myOrientation;
    /// <summary>
    /// Taken from the constructor's vert argument; the constructor does not store the horizontal
    /// alignment it also receives.
    /// </summary>
    public eVertAlign myVertAlign;
    /// <summary>
    /// Hides any inherited Width inside this class with a private getter that raises a debug
    /// assertion and then returns 0, so a read from here never yields a real size.
    /// </summary>
    private int Width
    { get { MyDebug.DoAssert(false, "Should never use this. It's internal to XAMARIN only"); return 0; } }
    /// <summary>
    /// Same behaviour as Width: raises a debug assertion and returns 0.
    /// </summary>
    private int Height
    { get { MyDebug.DoAssert(false, "Should never use this. It's internal to XAMARIN only"); return 0; } }

    /// <summary>
    /// Returns a fixed label; none of the instance's fields go into the text.
    /// </summary>
    public string DumpExtraStuff()
    {
      return "    RAW  MyPhysicalView   ";
    }
    /// <summary>
    /// Returns the same fixed name for every instance.
    /// </summary>
    public string NamedPtr
    {
      get { return "Top-Level-VS"; }
    }

    /// <summary>
    /// Starts with all four corner bits set, using the RectangleCorners flags declared near the end
    /// of the class.
    /// </summary>
    public MyPhysicalView.RectangleCorners corners = MyPhysicalView.RectangleCorners.All;
    #endregion

    #region constructors
    /// <summary>
    /// Only the name and the size of rect reach the base constructor; the rectangle's location, the
    /// indent and the horizontal alignment are dropped.
    /// </summary>
    public MyPhysicalView(string indent, string name, MyRectangle rect, eStkDir dir, eHorzAlign horz, eVertAlign vert) :
      base(name, rect.ToSize())
    {
      myOrientation = dir;
      myVertAlign = vert;
    }
    #endregion
    #region methods
    /// <summary>
    /// Replaces the orientation that was set at construction.
    /// </summary>
    public void SetOrientation(eStkDir o)
    {
      myOrientation = o;
    }
   


    /// <summary>
    /// Returns seven points along a hump from start_pt to end_pt. Their X values are start_pt.X
    /// plus 0, 1/12, 1/4, 1/2, 3/4 and 11/12 of curveWidth, and the last point takes end_pt.X.
    /// Their Y values are end_pt.Y plus 9/16, 7/8, 1, 7/8 and 9/16 of curveH_at_mid; the first
    /// point keeps start_pt.Y and the last keeps end_pt.Y.
    /// </summary>
    public static MyPoint[] myDrawMe_CurvePoints(string indent,
        float curveWidth,
        float curveH_at_mid,
        MyPoint start_pt,
        MyPoint end_pt)
    {

      // Worked example: curveWidth 120 gives X offsets 10, 30, 60, 90 and 110, and curveH_at_mid
      // 16 gives Y offsets 9, 14, 16, 14 and 9.
      float x1 = (curveWidth * 1.0f) / 12.0f;
      float x2 = (curveWidth * 1.0f) / 4.0f;
      float x3 = (curveWidth * 1.0f) / 2.0f;
      float x4 = (curveWidth * 3.0f) / 4.0f;
      float x5 = (curveWidth * 11.0f) / 12.0f;

      float y2 = (curveH_at_mid * 9.0f) / 16.0f;
      float y3 = (curveH_at_mid * 7.0f) / 8.0f;

      // The float offsets are cast to int on their own before they are added, so fractions are
      // truncated toward zero; a width of 10 gives x1 = 0.83, which adds 0.
      MyPoint[] pts = { 
        new MyPoint(start_pt.X, start_pt.Y), 
        new MyPoint((int)(start_pt.X + x1), end_pt.Y + (int)y2), 
        new MyPoint((int)(start_pt.X + x2), end_pt.Y + (int)y3), 
        new MyPoint((int)(start_pt.X + x3), end_pt.Y + (int)curveH_at_mid), 
        new MyPoint((int)(start_pt.X + x4), end_pt.Y + (int)y3), 
        new MyPoint((int)(start_pt.X + x5), end_pt.Y + (int)y2), 
        new MyPoint(end_pt.X, end_pt.Y), 
      };

      return pts;
    }



    /// <summary>
    /// Works out how far to stretch an entity bitmap of numRows by numCols cells so it fills the
    /// node, and reports what kind of button the node holds. For example, a node 40 wide and 30
    /// high with a 15-row, 20-column bitmap gives scaler_w 2 and scaler_h 2. A zero row or column
    /// count makes float division return infinity instead of throwing. Every flag stays false and
    /// myButton stays null unless the node's stacked view has a bitmap control that carries a
    /// button.
    /// </summary>
    public static void myDrawMe_BitmapScaler(string indent, MyNode node, int numRows, int numCols, out bool isIconButton, out bool isMenuButton, out bool isCheckBox, out MyForms.MyControl_Button myButton, out float scaler_w, out float scaler_h)
    {
      isIconButton = false;
      isCheckBox = false;
      isMenuButton = false;
      myButton = null;

      // May be null; the code below checks for that before it reads the bitmap control.
      MyView_Stk vs = node.Get_myView_Stk();

      // The two casts force float division, so a 25-high node with 10 rows gives 2.5 and not 2.
      scaler_h = (float)node.myHeight / (float)numRows;
      scaler_w = (float)node.myWidth / (float)numCols;

      // The button flags are independent: a checkbox that is also a menu button sets both, and
      // both imply isIconButton.
      if (vs != null &&
          vs.myControl_BitMap != null &&
          vs.myControl_BitMap.myButton != null)
      {
        myButton = vs.myControl_BitMap.myButton;
        isIconButton = true;
        if (vs.myControl_BitMap.myButton.isCheckBox)
        {
          isCheckBox = true;
        }
        if (vs.myControl_BitMap.myButton.isMenuButton)
        {
          isMenuButton = true;
        }

      }
      // Debug print only; it does not change the output values.
      if (APP.Debug_Paint_Verbose)
      {
        MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, node)}  scaler_w:h  {scaler_w}:{scaler_h}  node._myAttr.scaler: {node._myAttr.scaler}    node.getMyScaler()  {node.getMyScaler()}     context_scaler  {scaler_w}");
      }
    }


    /// <summary>
    /// Draws one entity's font bitmap or line art into the node's clip area and returns whether an
    /// entity was available. A passed entity is used when it has a font array, image bits or a line
    /// array; otherwise the entity is looked up by str. If both fail, nothing is drawn and false is
    /// returned. The graphics is scaled so the entity's cols by rows grid fills the node, which
    /// leaves the transform changed. The caller has to restore the graphics state afterwards, as
    /// DrawNodeBits does.
    /// </summary>
    public static bool myDrawMe_DrawNodeBits(string indent, object g, MyRectangle clip_rect, MyNode node, string str,
    ML.EntityPair ent, MyColor c, Func<object, bool> resetGraphics)
    {
      // Black counts as "no override". Only a color other than black is kept as a tint that later
      // replaces the entity's own line colors, and a null c leaves this null too.
      MyColor unTint_color = null;
      if (c != MyColors.Black)
      {
        unTint_color = c;
      }

      // Unlike unTint_color, this keeps black and turns null into black, so the font path always
      // has a color to tint with.
      MyColor tint_color = c;
      if (tint_color == null)
      {
        tint_color = MyColors.Black;
      }

      bool success = false;

      try
      {
        // An entity that has none of the three data kinds is treated as missing, and the name
        // lookup below replaces it.
        if (ent != null)
        {
          if (ent.getFontUintAry(eFontType.Default) != null ||
              ent._imgBitsAry != null ||
              ent._lineAry_new != null)
          {
            success = true;
          }
        }

        if (!success)
        {
          // The assignment overwrites ent, so every step after this works on the looked-up entity.
          if ((ent = ML.getEntityPair_Name(str)) != null)
          {
            success = true;
          }
        }

        if (success && ent != null)
        {
          // Columns and rows of the entity's cell grid; they become the divisors for the scale
          // factors.
          int width = ent.getCols();
          int height = ent.getRows();

          string bitmap_text = ent.getUCode();
          bool has__key_delims = bitmap_text == "(";

          bool grayMeOut = false;
          MyPoint adjusted_pt;

          MyForms.MyControl_Button myButton;
          bool isIconButton, isMenuButton, isCheckBox;
          float scaler_w, scaler_h;

          // rows are passed as numRows and cols as numCols, so scaler_h is node height over rows
          // and scaler_w is node width over columns.
          myDrawMe_BitmapScaler(indent, node, height, width, out isIconButton, out isMenuButton, out isCheckBox, out myButton, out scaler_w, out scaler_h);
          // Multiplying by the density factor makes the bitmap grid cover the node in device
          // pixels instead of logical units.
          scaler_w *= Global.DensityFactor;
          scaler_h *= Global.DensityFactor;

          // The inverses map the clip origin into the scaled coordinate space. With a scaler of 2
          // and a clip origin at (40, 20), drawing at (20, 10) after scaling lands back at (40,
          // 20) on the device.
          float scaler_w_inverted = (1.0f / scaler_w);
          float scaler_h_inverted = (1.0f / scaler_h);

          adjusted_pt = new MyPoint(clip_rect.X, clip_rect.Y);

          // From here on every drawing call on g is scaled. That is why the restore in
          // DrawNodeBits must follow this method.
          MyView.scaleGraphics(g, scaler_w, scaler_h);

          adjusted_pt = new MyPoint(adjusted_pt.X * scaler_w_inverted, adjusted_pt.Y * scaler_h_inverted);

#pragma warning disable CS0219 // Variable is assigned but its value is never used
          int stroke_width = 1;
#pragma warning restore CS0219 // Variable is assigned but its value is never used

          bool was_set = false;

          // Font entities are turned into a tinted bitmap and blitted; the two line-art branches
          // below are used only when this one is not.
          if (ent.getIsFont())
          {
            // The time to build the bitmap and the time to draw it are measured separately and
            // stored in static MyBase fields, so each call overwrites the previous values.
            long t0 = MyClk.CurrentRunTime();

            if (grayMeOut)
            {
              tint_color = MyBase.grayMeOutColor;
            }

            // The bitmap is built with tint_color and the node's font type.
            object bitmap = ent.getBitmap(tint_color, node._myFontDef.fontType, null, 0, 0);

            MyBase.drawDelta_bitmap2 = MyClk.CurrentRunTime() - t0;
            t0 = MyClk.CurrentRunTime();

            // No system image is passed, so Renderer_DrawBitmap takes its plain branch and draws
            // the bitmap at its natural size at adjusted_pt.
            Renderer_DrawBitmap(indent, g, bitmap, adjusted_pt, node);

            MyBase.drawDelta_phys_1 = MyClk.CurrentRunTime() - t0;
          }

          else if (ent._lineAry2_new != null)
          {
            // Stroke width is 1 by default and 3 on iOS.
            if (APP.isIOS)
            {
              stroke_width = 3;
            }

            // The two layers' colors are chosen by priority: the gray-out color, then a tint that
            // is not clear, then the entity's own _color and _color2.
            MyColor secondPass_Color;
            if (grayMeOut)
            {
              tint_color = MyBase.grayMeOutColor;
              secondPass_Color = MyBase.grayMeOutColor;
            }
            else if (unTint_color != null && unTint_color != MyColors.Clear)
            {

              tint_color = unTint_color;
              secondPass_Color = unTint_color;
            }
            else
            {

              tint_color = ent._color;
              secondPass_Color = ent._color2;
            }

            bool is_delButton = false;


            // A deleted node changes only the first-pass color; the second layer keeps the color
            // chosen above.
            if (node.isDeleted)
            {
              tint_color = SysConst.kDef_Button_Deleted_FontColor;
            }
            else
            {
              // Only nodes that are not deleted ask their button for its state. A forms button and
              // a diagram button each expose a tooltip-state callback. Invisible suppresses both
              // passes, and disabled swaps both colors for the callback's color.
              MyView_Stk vs = node.Get_myView_Stk();
              if (vs != null)
              {
                if (vs.isFormsButton)
                {
                  MyForms.MyControl_Button fb = vs.getMyControlButton();
                  if (fb != null && fb.onToolTip_state_func != null)
                  {
                    bool isFocused = false;
                    // isFocused is false here, so the callback is always asked for the unfocused
                    // state.
                    MyButtonTip.ToolTip_Contents tw = fb.onToolTip_state_func(indent, fb, tint_color, null, isFocused);
                    if (tw.invisible)
                    {
                      is_delButton = true;
                    }
                    else if (tw.disabled)
                    {
                      if (APP.Debug_Paint)
                      {
                        MyDebug.DPrint(Global.sprintf("{0}{1}   button is disabled ", indent, fb.NamedPtr));
                      }

                      tint_color = tw.color;
                      secondPass_Color = tw.color;
                      if (tint_color == null || tint_color.Equals(MyColors.Black))
                      {
                        MyButtonTip.ToolTip_Contents t2 = fb.onToolTip_state_func(indent, fb, tint_color, null, isFocused);
                      }
                    }
                  }
                }
                else
                {
                  MyDiagButton diagButton = node.Get_myDiagButton();
                  if (diagButton != null && diagButton.onToolTip_state_func != null)
                  {
                    MyColor new_tint_color = tint_color;
                    bool isFocused = false;
                    MyButtonTip.ToolTip_Contents tw = diagButton.onToolTip_state_func(indent, diagButton, tint_color, isFocused);
                    if (tw.invisible)
                    {
                      is_delButton = true;
                    }
                    else if (tw.disabled)
                    {
                      if (APP.Debug_Paint)
                      {
                        MyDebug.DPrint(Global.sprintf("{0}{1}   button is disabled ", indent, diagButton.namedPtr));
                      }

                      tint_color = tw.color;
                      secondPass_Color = tw.color;
                      if (tint_color == null || tint_color.Equals(MyColors.Black))
                      {
                        MyButtonTip.ToolTip_Contents t2 = diagButton.onToolTip_state_func(indent, diagButton, tint_color, isFocused);
                      }
                    }
                  }
                }
              }
            }
            // The first layer is drawn with tint_color and then the second layer with
            // secondPass_Color on top of it, so where the two overlap the second color wins.
            if (!is_delButton)
            {
              MyBase.myDrawMe_bitMap(indent, g, adjusted_pt, ent._lineAry_new, tint_color, node, ent, stroke_width);
              MyBase.myDrawMe_bitMap(indent, g, adjusted_pt, ent._lineAry2_new, secondPass_Color, node, ent, stroke_width);
            }
          }

          else if (ent._lineAry_new != null)
          {
            // Ratio of node height to entity rows. Above 0.75 the stroke becomes 2: a 24-pixel
            // node over 16 rows gives 1.5, so width 2. On iOS the width is 3 whatever the ratio.
            float h_rat = (float)(node.myH) / (float)(ent.getRows());
            if (h_rat > 3.0f / 4.0f)
            {
              stroke_width = 2;
            }
            if (APP.isIOS)
            {
              stroke_width = 3;
            }

            // Priority for single-layer art: the entity's _color2 by default, replaced by a tint
            // that is not clear, or else by the entity's _color when that is not black.
            MyColor theSelected_color = ent._color2;

            bool is_delButton = false;

            if (unTint_color != null && unTint_color != MyColors.Clear)
            {
              theSelected_color = unTint_color;
            }
            else if (ent._color != MyColors.Black)
            {
              theSelected_color = ent._color;
            }

            // A deleted node skips the button query, so its deleted color cannot be overwritten by
            // a callback.
            if (node.isDeleted)
            {
              theSelected_color = SysConst.kDef_Button_Deleted_FontColor;
            }
            else
            {
              MyView_Stk vs = node.Get_myView_Stk();
              if (APP.Debug_Paint_Verbose)
              {
                MyDebug.DPrint($"{indent}{vs?.namedPtr}   vs.Get_myDiagButton() {node.Get_myDiagButton()?.namedPtr}");
              }
              if (vs != null)
              {
                // Unlike the two-layer branch, the callback's color replaces the chosen color even
                // when the button is enabled, and its invisible flag is copied straight into
                // is_delButton.
                if (vs.isFormsButton)
                {
                  MyForms.MyControl_Button fb = vs.getMyControlButton();
                  if (fb != null && fb.onToolTip_state_func != null)
                  {
                    bool isFocused = false;
                    MyButtonTip.ToolTip_Contents tw = fb.onToolTip_state_func(indent, fb, theSelected_color, null, isFocused);
                    theSelected_color = tw.color;
                    is_delButton = tw.invisible;
                  }
                }
                else
                {
                  MyDiagButton diagButton = node.Get_myDiagButton(true);
                  if (diagButton != null && diagButton.onToolTip_state_func != null)
                  {
                    bool isFocused = false;
                    MyButtonTip.ToolTip_Contents tw = diagButton.onToolTip_state_func(indent, diagButton, theSelected_color, isFocused);
                    theSelected_color = tw.color;
                    is_delButton = tw.invisible;

                  }
                }
              }
            }

            // A null color, which can come from a callback, falls back to the node's font color
            // and then to black, so the line drawing always gets a color.
            if (theSelected_color == null)
            {
              if (node._myFontColor != null)
              {
                theSelected_color = node._myFontColor;
              }
              else if (theSelected_color == null)
              {
                theSelected_color = MyColors.Black;
              }
            }
            if (APP.Debug_Paint_Verbose)
            {
              MyDebug.DPrint($"{indent}{ent.namedPtr} draw from lineAry color: {node.namedPtr}     {Dynamics.NamedPtr(node)}");
            }
            if (grayMeOut)
            {
              theSelected_color = MyBase.grayMeOutColor;
            }

            // An invisible button draws nothing, but success stays true because an entity was
            // found.
            if (!is_delButton)
            {
              MyBase.myDrawMe_bitMap(indent, g, adjusted_pt, ent._lineAry_new, theSelected_color, node, ent, stroke_width);
            }
          }
        }
      }

      catch (Exception ex)
      {
        // Any exception is logged with its stack and asserted, and success keeps the value it had
        // before the throw. The caller can therefore get true even when drawing failed part way.
        MyDebug.DPrint_Output(Global.sprintf("{0} message:  {1} ", indent, ex.Message));
        MyDebug.DPrint_Output(Global.sprintf("{0}   stack:  {1} ", indent, ex.StackTrace), MyDebug.kNoTrim);
        MyDebug.DoAssert(false, "can't fail here: ");
      }

      return success;
    }

    /// <summary>
    /// Converts the shape's percentage start and end into pixels within rect's width and height
    /// using myPt, then shifts both points by rect's location. It asserts that the shape is not a
    /// hash mark. myScaler does not affect the result.
    /// </summary>
    public static void myDrawMe_Line_Cursor(string indent, MyRectangle rect, MyDrawnShape shape, out MyPoint start_pt, out MyPoint end_pt, float myScaler = 1f)
    {
      int w = rect.Width;
      int h = rect.Height;

      start_pt = shape.PtPct_Start.myPt(w, h);
      end_pt = shape.PtPct_End.myPt(w, h);

      if (APP.Debug_Paint_Verbose)
      {
        MyDebug.DPrint_Output(Global.sprintf("{0}{1}        line.PtPct_Start: {2}     start_pt: {3}", indent, Dynamics.NamedPtr_rect(shape.myOwner), shape.PtPct_Start.ToString(), start_pt.ToString()));
      }

      if (APP.Debug_Paint_Verbose)
      {
        MyDebug.DPrint_Output(Global.sprintf("{0}{1}          line.PtPct_End: {2}       end_pt: {3}", indent, Dynamics.NamedPtr_rect(shape.myOwner), shape.PtPct_End.ToString(), end_pt.ToString()));
      }

      // The assertion only reports; execution carries on and still applies the location offset
      // below.
      MyDebug.DoAssert(!shape.isHashMark, "Only here for cursors");
      start_pt = start_pt + rect.loc;
      end_pt = end_pt + rect.loc;
    }


    /// <summary>
    /// Chooses one of three ways to place a line. Percentage points are placed relative to rect. A
    /// grid shape with a positive width uses its grid points plus rect's location. Any other shape
    /// is placed from grid cells times the drawing's spacing plus sub-cell remainders. Both grid
    /// paths multiply by the density factor and return early. Only the percentage path reaches the
    /// rect offset and myScaler at the end.
    /// </summary>
    public static void myDrawMe_CalcLineLoc(string indent, MyRectangle rect, MyDrawnShape shape, out MyPoint start_pt, out MyPoint end_pt, float myScaler = 1f)
    {
      bool showDebug = false;

      if (shape.PtPct_Start != null)
      {
        int w = rect.Width;
        int h = rect.Height;

        // When PtPct_Start is set, PtPct_End is used without a check, so a shape with only a start
        // percentage throws here.
        start_pt = shape.PtPct_Start.myPt(w, h);
        end_pt = shape.PtPct_End.myPt(w, h);

        if (APP.Debug_Paint_Verbose & showDebug)
        {
          MyDebug.DPrint(Global.sprintf("{0}{1}        line.PtPct_End: {2}       end_pt: {3}", indent, Dynamics.NamedPtr_rect(shape.myOwner), shape.PtPct_End.ToString(), end_pt.ToString()));
        }
      }

      else
      {
        if (shape.getGrid_W > 0)
        {
          start_pt = shape.Pt_Grid_Start + rect.ToLoc();
          end_pt = shape.Pt_Grid_End + rect.ToLoc();

          start_pt.ScaleBy(Global.DensityFactor);
          end_pt.ScaleBy(Global.DensityFactor);

          return;
        }

        else
        {
          MyDrawing drawing = shape.Get_myDrawing();

          start_pt = new MyPoint(shape.getGrid_X, shape.getGrid_Y);
          end_pt = new MyPoint(shape.getGrid_end_X, shape.getGrid_end_Y);

          if (APP.Debug_Paint_Verbose & showDebug)
          {
            MyDebug.DPrint(Global.sprintf("{0}   grid_x/y: {1}       grid_end_pt: {2}", Dynamics.NamedPtr_rect(indent, shape.myOwner), start_pt.ToString(), end_pt.ToString()));
          }

          // Cell counts become pixels. Cell (3, 2) with spacing 20 gives (60, 40); the remainders
          // then add a fraction of a cell, and the density factor, for example 2, doubles the
          // whole result.
          start_pt.ScaleBy(drawing.grid_Spacing);
          end_pt.ScaleBy(drawing.grid_Spacing);

          start_pt.X += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_X_rem, drawing.grid_Spacing);
          start_pt.Y += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_Y_rem, drawing.grid_Spacing);

          end_pt.X += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_end_X_rem, drawing.grid_Spacing);
          end_pt.Y += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_end_Y_rem, drawing.grid_Spacing);

          start_pt.ScaleBy(Global.DensityFactor);
          end_pt.ScaleBy(Global.DensityFactor);

          return;
        }
      }

      // Views of type MyView_Stk keep the points relative to rect, except when a screenshot is
      // being drawn. Every other owner gets rect's location added.
      if (!(shape.myOwner is MyView_Stk) || APP.DrawScreenShot)
      {
        start_pt = start_pt + rect.ToLoc();
        end_pt = end_pt + rect.ToLoc();
      }
      start_pt.ScaleBy(myScaler);
      end_pt.ScaleBy(myScaler);
    }

    /// <summary>
    /// Places a grid shape without a containing rectangle. The spacing comes from the shape's
    /// drawing, or from its grid's drawing when the shape has none. Result: cells times spacing
    /// plus remainder pixels, then times the density factor.
    /// </summary>
    public static void myDrawMe_CalcLineLoc(string indent, MyDrawnShape shape, out MyPoint start_pt, out MyPoint end_pt, float myScaler = 1f)
    {
      bool showDebug = false;

      MyDrawing drawing = shape.Get_myDrawing();
      if (drawing == null)
      {
        // This is a shape in a grid, use the shapes parent to get the scaler
        drawing = shape.myGrid?.Get_myDrawing();
      }

      start_pt = new MyPoint(shape.getGrid_X, shape.getGrid_Y);
      end_pt = new MyPoint(shape.getGrid_end_X, shape.getGrid_end_Y);

      if (APP.Debug_Paint_Verbose & showDebug)
      {
        MyDebug.DPrint(Global.sprintf("{0}  grid x:y {1}:{2}  grid_end x:y {3}:{4}    start:end:  {5}:{6}", Dynamics.NamedPtr_rect(indent, shape), shape.getGrid_X, shape.getGrid_Y, shape.getGrid_end_X, shape.getGrid_end_Y, start_pt.ToString(), end_pt.ToString()));
      }

      // With no drawing at all, the raw cell numbers are used as pixels and no remainder is added,
      // but the density factor is still applied.
      if (drawing != null)
      {
        start_pt.ScaleBy(drawing.grid_Spacing);
        end_pt.ScaleBy(drawing.grid_Spacing);
      }
      MyPoint test_end_pt = new MyPoint(end_pt);

      if (drawing != null)
      {
        start_pt.X += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_X_rem, drawing.grid_Spacing);
        start_pt.Y += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_Y_rem, drawing.grid_Spacing);

        end_pt.X += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_end_X_rem, drawing.grid_Spacing);
        end_pt.Y += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_end_Y_rem, drawing.grid_Spacing);
      }

      if (APP.Debug_Paint_Verbose & showDebug)
      {
        MyDebug.DPrint(Global.sprintf("{0}      start:end:  {1}:{2}", Dynamics.NamedPtr_rect(indent, shape), start_pt.ToString(), end_pt.ToString()));
      }
      start_pt.ScaleBy(Global.DensityFactor);
      end_pt.ScaleBy(Global.DensityFactor);

      if (APP.Debug_Paint_Verbose & showDebug)
      {
        MyDebug.DPrint(Global.sprintf("{0}      start:end:  {1}:{2}", Dynamics.NamedPtr_rect(indent, shape), start_pt.ToString(), end_pt.ToString()));
      }
    }


    #region Drawing functions

    /// <summary>
    /// Draws a red 5-pixel diagonal from the rectangle's top-left to its bottom-right corner.
    /// </summary>
    private void DrawDiagLine(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
    {
      g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Red, 5), new System.Drawing.PointF(rect.X, rect.Y), new System.Drawing.PointF(rect.Right, rect.Bottom));
    }

    /// <summary>
    /// Adds nothing to the base painting.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
    }



    /// <summary>
    /// Converts the current clip bounds to a MyRectangle. If g is not a Graphics, the as-cast
    /// yields null and reading ClipBounds throws NullReferenceException.
    /// </summary>
    public static MyRectangle Renderer_GetBounds(object g)
    {
      RectangleF rf = (g as Graphics).ClipBounds;
      MyRectangle rr = new MyRectangle(rf.X, rf.Y, rf.Width, rf.Height);
      return rr;
    }
    /// <summary>
    /// Blits a bitmap in one of two modes. With sysMB, it draws at offset_pt plus the image's own
    /// location, stretched to sysMB's width and height with nearest-neighbour sampling, and can
    /// clip to a circle. Without sysMB, it draws at offset_pt at natural size. The direct casts
    /// throw InvalidCastException on the wrong types; null graphics or a null image only log.
    /// </summary>
    public static void Renderer_DrawBitmap(string indent, object graphics, object image, MyPoint offset_pt, MyBase mb, MySystemImage sysMB = null)
    {
      Graphics g = (Graphics)graphics; ;
      System.Drawing.Bitmap b = (System.Drawing.Bitmap)image;

      if (g != null && b != null)
      {
        if (sysMB != null)
        {
          MyPoint usePt = new MyPoint(offset_pt + sysMB.myLoc_Copy);
          if (usePt != null)
          {
            // The state is saved before any smoothing or clip change, so g.Restore at the end
            // undoes the circular clip as well as the smoothing mode.
            GraphicsState gs = g.Save();
            long t0;
            if (APP.RoundIcons && sysMB.isRound)
            {
              if (APP.Debug_Paint)
              {
                MyDebug.DPrint(Global.sprintf("{0}{1}  Draw round Image      at  {2}      for {3}", indent, sysMB?.namedPtr_rect, usePt.ToString(), sysMB.Get_myView_Stk()?.namedPtr));
              }

              Graphics uGraphics = Graphics.FromImage((Image)b);
              // Radius is half the image rectangle's height, and the clip circle is centered on
              // that rectangle's center shifted by offset_pt. With height 40, center (100, 60) and
              // offset (10, 0), the clip box is (90, 40, 40, 40).
              int radius = sysMB.myRect.H / 2;

              RectangleF r = new RectangleF((float)sysMB.myRect.Center.X - radius + offset_pt.X, (float)sysMB.myRect.Center.Y - radius + offset_pt.Y, radius * 2, radius * 2);

              g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

              System.Drawing.Drawing2D.GraphicsPath p2;
              using (System.Drawing.Brush clear_brush = new SolidBrush(Color.Transparent))
              {
                g.FillRectangle(clear_brush, 30, 30, b.Width, b.Height);
              }
              p2 = new System.Drawing.Drawing2D.GraphicsPath();
              p2.AddEllipse(r);
              // With the ellipse as clip, the DrawImage below paints only inside the circle.
              g.SetClip(p2);
            }

            else if (APP.Debug_Paint)
            {
              MyDebug.DPrint(Global.sprintf("{0}{1}  Draw Image      at  {2}      for {3}", indent, sysMB?.namedPtr_rect, usePt.ToString(), sysMB.Get_myView_Stk()?.namedPtr));
            }
            t0 = MyClk.CurrentRunTime_millis();

            // Nearest-neighbour sampling keeps pixel edges hard when the image is stretched to
            // sysMB's size; the old mode is put back straight after the draw.
            InterpolationMode oldMode = g.InterpolationMode;
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.DrawImage((Image)b, usePt.X, usePt.Y, sysMB.myW, sysMB.myH);
            g.InterpolationMode = oldMode;

            g.Restore(gs);

          }
          else
          {
            if (APP.Debug_Paint)
            {
              MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}{1}  usePt is null", indent, sysMB?.namedPtr_rect));
            }
          }
        }
        else
        {
          if (offset_pt != null)
          {
            g.DrawImage((Image)b, new PointF((float)offset_pt.X, (float)offset_pt.Y));
          }
          else
          {
            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}{1}  offset_pt is null", indent, mb?.namedPtr_rect));
          }
        }
      }
      else
      {
        string prefix = MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}{1}  g or bitmap are null (check the icon)", indent, sysMB?.namedPtr_rect));
      }
    }
    /// <summary>
    /// Draws the image at its own pixel size with its top-left at (X, Y). The debug line reads the
    /// image size, so with debug painting on, a null image throws before the draw.
    /// </summary>
    public static void Renderer_DrawBitmap_myBM(string indent, object graphics, object image, int X, int Y, int W, int H, MyBase mb = null)
    {
      Graphics g = (Graphics)graphics;
      Bitmap b = (Bitmap)image;
      if (APP.Debug_Paint)
      {
        MyDebug.DPrint(Global.sprintf("{0}  Draw Image for {1}  at  {2}:{3}   w:h {4}:{5}", indent, mb?.namedPtr, X, Y, b.Size.Width, b.Size.Height));
      }

      g.DrawImage((Image)b, new PointF(X, Y));
    }


    /// <summary>
    /// Forwards with no second color, a vertical gradient, and the same owner and offset.
    /// </summary>
    public static void Renderer_DrawRect(string indent, object graphics, MyRectangle r, MyColor backColor, MyBase mb = null, MyPoint offset_pt = null)
    {
      Renderer_DrawRect(indent, graphics, r, backColor, null, eGradientDir.vert, mb, offset_pt);
    }


    /// <summary>
    /// Fills r, moved by offset_pt, with backColor using the rectangle's own path, which may have
    /// rounded corners. A null or clear color fills nothing. mb and offset_pt are dereferenced
    /// without checks once past the debug block, so both must be non-null.
    /// </summary>
    public static void Renderer_DrawRect(string indent, object graphics, MyRectangle r, MyColor backColor, MyColor backColor_2, eGradientDir gradient___NA, MyBase mb, MyPoint offset_pt)
    {
      MyRectangle ir = new MyRectangle(r);

      string namedPointer = Dynamics.NamedPtr(mb);

      if (APP.Debug_Paint)
      {
        MyDebug.DPrint(Global.sprintf("{0}DrawRect: {1}   offset_pt:  {2}         back '{3}'", Dynamics.NamedPtr_rect(indent, mb), ir.ToString(), offset_pt.ToString(), backColor?.ToString()));

        if (mb?.Get_myDrawnShape() != null)
        {
          MyDebug.DPrint(Global.sprintf("{0}DrawRect: backColor: {1} ", Dynamics.NamedPtr_rect(indent, mb), mb?._myBackgroundColor?.ToString()));
        }
      }

      // When the owner sits in a stacked view, the offset is multiplied by that view's scale
      // factor before it is added to the rectangle.
      MyView_Stk vs = mb?.Get_myView_Stk();
      if (vs != null)
      {
        offset_pt.ScaleBy(vs.myViewScaleFactor);
      }

      Graphics g = (Graphics)graphics;


      int mbC = mb.myRect.WhichCorners;
      int irC = ir.WhichCorners;
      MyRectangle loc_rect = new MyRectangle(ir);
      loc_rect.X = loc_rect.X + offset_pt.X;
      loc_rect.Y = loc_rect.Y + offset_pt.Y;

      bool is_delButton;  // This is a node that has been "logicalDeleted"
      // When lines are skipped, the fill is widened leftward so neighbouring fills meet with no
      // gap. Comments move 2 pixels and cells and drawings move 1; X 10 and width 50 with a nudge
      // of 2 become X 8 and width 52, so the right edge stays at 60.
      if (APP.SkipDrawLines)
      {
        int nudge = 0;
        if (mb is MyComment)
        {
          nudge = 2;
        }
        if (mb is MyCell)
        {
          nudge = 1;
        }
        // the Numbers sheet (for the drawing) shouldn't have the highlight shaded and run into the axes lines. Not sure why, but this need for nudged doesn't happen anywhere else but for the draw sheet.
        if (mb is MyDrawing)
        {
          nudge = 1;
        }

        loc_rect.X += -nudge;
        loc_rect.Width += nudge;
      }

      bool doDrawRect;

      doDrawRect = false;
      is_delButton = false;
      if (backColor != null && !backColor.Equals(MyColors.Clear))
      {
        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(backColor.ToPlatformColor());

        System.Drawing.Drawing2D.GraphicsPath p2 = loc_rect.GetPath();

        long t0 = MyClk.CurrentRunTime_millis();
        g.FillPath(brush, p2);

        // After the fill, a row of 1-pixel top lines is drawn. A section passes its first child,
        // so the lines match that child's row.
        if (APP.SkipDrawLines)
        {
          if (mb is MySection)
          {
            DrawFirstRow_Kludge(indent, g, (mb as MySection).ChildFirst());
          }
          else
          {
            DrawFirstRow_Kludge(indent, g, mb);
          }
        }

        doDrawRect = true;
      }

      if (doDrawRect)
      {
        MyView_Stk nodeVs = mb?.Get_myView_Stk();
        BorderStyle bS = BorderStyle.None;
        if (nodeVs != null && nodeVs.myControl_BitMap != null)
        {
          bS = nodeVs.myControl_BitMap.BorderStyle;
        }
        if (is_delButton)
        {
          MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, mb)}Draw rectangle filled       rect: {loc_rect.ToString()}    {backColor.ToString()}        {bS.ToString()}");
        }
      }
    }


    /// <summary>
    /// Draws 1-pixel horizontal lines at y = 0 in the current coordinates, each one in the
    /// background color of the part of an equation row it spans. A comment row or a drawing row
    /// gets one line across label plus content width, starting at 0. A plain equation row gets
    /// three lines: the left cell plus label from 0, then the balance cell and the right cell at
    /// their own X. The type checks run in this order and only the first match draws; any other
    /// type draws nothing.
    /// </summary>
    public static void DrawFirstRow_Kludge(string indent, Graphics g, MyBase mb)
    {
      MyColor c = MyColors.Red;

      // The red color is replaced by a cell's background before any line is drawn.
      System.Drawing.Pen borderPen = new System.Drawing.Pen(c.ToPlatformColor(), 1);
      int left, width;
      if (mb is MyEqRowCmt)
      {
        MyEqRowCmt myEqRow = mb as MyEqRowCmt;
        MyComment CmtORDrw = myEqRow.Comment;
        MyEqLabel label = myEqRow.Label;

        left = 0;
        width = CmtORDrw.myW + label.myW;
        bool is_delButton;
        c = CmtORDrw.Get_BackColor(out is_delButton);
        borderPen.Color = c.ToPlatformColor();
        g.DrawLine(borderPen, new PointF(left, 0), new PointF(left + width, 0));
      }
      else if (mb is MyEqRowDrw)
      {
        MyEqRowDrw myEqRow = mb as MyEqRowDrw;
        MyDrawing CmtORDrw = myEqRow.Drawing;
        MyEqLabel label = myEqRow.Label;

        left = 0;
        width = CmtORDrw.myW + label.myW;
        bool is_delButton;
        c = CmtORDrw.Get_BackColor(out is_delButton);
        borderPen.Color = c.ToPlatformColor();
        g.DrawLine(borderPen, new PointF(left, 0), new PointF(left + width, 0));
      }
      else if (mb is MyEqRow)
      {
        MyEqRow myEqRow = mb as MyEqRow;
        MyCell cell = myEqRow.LeftCell;
        left = 0;
        width = cell.myW + myEqRow.Label.myW;
        bool is_delButton;
        c = cell.Get_BackColor(out is_delButton);
        borderPen.Color = c.ToPlatformColor();
        g.DrawLine(borderPen, new PointF(left, 0), new PointF(left + width, 0));

        cell = myEqRow.Balance;
        left = cell.myX;
        width = cell.myW;
        c = cell.Get_BackColor(out is_delButton);
        borderPen.Color = c.ToPlatformColor();
        g.DrawLine(borderPen, new PointF(left, 0), new PointF(left + width, 0));

        cell = myEqRow.RightCell;
        left = cell.myX;
        width = cell.myW;
        c = cell.Get_BackColor(out is_delButton);
        borderPen.Color = c.ToPlatformColor();
        g.DrawLine(borderPen, new PointF(left, 0), new PointF(left + width, 0));
      }
    }


    /// <summary>
    /// Outlines r, moved by offset_pt; a null offset returns at once, and a clear color or zero
    /// width draws nothing. With border type none, the full path is stroked at lineWidth. Otherwise
    /// the Thick or Mid flag replaces the width, and the rectangle is inset so the centered pen
    /// stays inside the original bounds. Then either the whole path or only the flagged sides are
    /// drawn.
    /// </summary>
    public static void Renderer_DrawBorder(string indent, object graphics, MyRectangle r, MyColor lineColor, int lineWidth, eBorderType borderType, MyBase mb, MyPoint offset_pt)
    {
      if (offset_pt == null)
      {
        return;
      }
      MyRectangle ir = new MyRectangle(r);

      string namedPointer = Dynamics.NamedPtr(mb);

      Graphics g = (Graphics)graphics;

      MyRectangle loc_rect = new MyRectangle(ir);
      loc_rect.X = loc_rect.X + offset_pt.X;
      loc_rect.Y = loc_rect.Y + offset_pt.Y;

      if (lineColor != null && !lineColor.Equals(MyColors.Clear) && lineWidth != 0)
      {
        if (APP.Debug_Paint_Verbose)
        {
          MyDebug.DPrint(Global.sprintf("{0}Draw line at {1}    {2}      {3}  line color: {4}    {5}",
            Dynamics.NamedPtr_rect(indent, mb), loc_rect.ToLoc().ToString(), namedPointer, lineWidth, lineColor.ToString(), loc_rect.ToString()));
        }

        if (borderType != eBorderType.none)
        {
          // Thick is tested before Mid, so a value with both bits set gets the thick width.
          if ((borderType & eBorderType.Thick) != 0)
          {
            lineWidth = SysConst.kBorderLineWidth_Thick; // thick
          }
          else if ((borderType & eBorderType.Mid) != 0)
          {
            lineWidth = SysConst.kBorderLineWidth_Mid;  // mid
          }

          // A pen straddles its path, so the rectangle moves in by half the width and shrinks by
          // the full width. Rect (10, 10, 100, 40) with width 4 becomes (12, 12, 96, 36), and the
          // stroke then covers 10 to 110 across.
          if (lineWidth > 1)
          {
            int nudge_X = (loc_rect.X + (lineWidth / 2));
            int nudge_Y = (loc_rect.Y + (lineWidth / 2));

            // A rectangle with only top or only bottom lines keeps its X, and one with only left
            // or only right lines keeps its Y, so single edges are not pulled inward along their
            // own length.
            if (MyBase._myBorder_BottomOnly(borderType) || MyBase._myBorder_TopOnly(borderType))
            {
              nudge_X = loc_rect.X;
            }
            if (MyBase._myBorder_LeftOnly(borderType) || MyBase._myBorder_RightOnly(borderType))
            {
              nudge_Y = loc_rect.Y;
            }

            loc_rect = new MyRectangle(nudge_X,
                                       nudge_Y,
                                       loc_rect.Width - lineWidth,
                                       loc_rect.Height - lineWidth,
                                       loc_rect.Radius,
                                       loc_rect.WhichCorners);
          }
          else
          {
            // At width 1, the rectangle shrinks by 1 in each direction so the right and bottom
            // lines fall on the last pixel inside the rectangle and not one past it.
            loc_rect = new MyRectangle(loc_rect.X,
                                       loc_rect.Y,
                                       loc_rect.Width - 1,
                                       loc_rect.Height - 1,
                                       loc_rect.Radius,
                                       loc_rect.WhichCorners);
          }

          // just do border lines
          System.Drawing.Pen p = new System.Drawing.Pen(lineColor.ToPlatformColor(), lineWidth);

          // When every side is set, the rectangle's own path is stroked, which keeps any rounded
          // corners; the round end cap smooths the join where the path closes.
          if (MyBase._myBorder_All(borderType))
          {
            p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
            System.Drawing.Drawing2D.GraphicsPath p1 = loc_rect.GetPath();
            g.DrawPath(p, p1);
            if (APP.Debug_Paint_Verbose)
            {
              MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, mb)}Draw rectangle lines: {loc_rect.ToString()}    line: {lineColor.ToString()} ");
            }
          }
          else    // not showing all borders:  check them one by one
          {
            int left, top, width, height;
            loc_rect.get(out left, out top, out width, out height);
            // These are else-if tests. When the bottom line is missing, only the height is
            // extended by the line width, even when the right line is also missing.
            if (!MyBase._myBorder_Bottom(borderType))
            {
              height = height + lineWidth;
            }
            else if (!MyBase._myBorder_Right(borderType))
            {
              width = width + lineWidth;
            }
            MyRectangle r2 = new MyRectangle(left, top, width, height);

            // Each side also draws when a combined top-bottom or left-right flag is set, so those
            // flags draw two opposite edges at once.
            if (MyBase._myBorder_Top(borderType) || MyBase._myBorder_TopBottom(borderType))
            {
              g.DrawLine(p, r2.TopLeft.GetMyPointF(), r2.TopRight.GetMyPointF());
              if (APP.Debug_Paint_Verbose)
              {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, mb)}Draw rectangle lines: {r2.TopLeft.GetMyPointF()} -> {r2.TopRight.GetMyPointF()}    line: {lineColor.ToString()} ");
              }
            }
            if (MyBase._myBorder_Bottom(borderType) || MyBase._myBorder_TopBottom(borderType))
            {
              g.DrawLine(p, r2.BottomLeft.GetMyPointF(), r2.BottomRight.GetMyPointF());
              if (APP.Debug_Paint_Verbose)
              {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, mb)}Draw rectangle lines: {r2.BottomLeft.GetMyPointF()} -> {r2.BottomRight.GetMyPointF()}    line: {lineColor.ToString()} ");
              }
            }
            if (MyBase._myBorder_Left(borderType) || MyBase._myBorder_LeftRight(borderType))
            {
              g.DrawLine(p, r2.TopLeft.GetMyPointF(), r2.BottomLeft.GetMyPointF());
              if (APP.Debug_Paint_Verbose)
              {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, mb)}Draw rectangle lines: {r2.TopLeft.GetMyPointF()} -> {r2.BottomLeft.GetMyPointF()}    line: {lineColor.ToString()} ");
              }
            }
            if (MyBase._myBorder_Right(borderType) || MyBase._myBorder_LeftRight(borderType))
            {
              g.DrawLine(p, r2.TopRight.GetMyPointF(), r2.BottomRight.GetMyPointF());
              if (APP.Debug_Paint_Verbose)
              {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, mb)}Draw rectangle lines: {r2.TopRight.GetMyPointF()} -> {r2.BottomRight.GetMyPointF()}    line: {lineColor.ToString()} ");
              }
            }
          }
        }

        else
        {
          System.Drawing.Pen p = new System.Drawing.Pen(lineColor.ToPlatformColor(), lineWidth);
          System.Drawing.Drawing2D.GraphicsPath p1 = loc_rect.GetPath();

          g.DrawPath(p, p1);
        }
      }
    }

    // ^^^^ physical rectangle drawing ^^^^


    private static MyPhysicalView.MyFontStruc_ForDrawing HaveFont(eFontType type, int font_size)
    {
      // Looks up a cached font by the file name that FontMgr gives for the type and by exact size;
      // it returns the first match, or null when nothing matches. This method never adds an entry.
      string font_name = FontMgr.GetFont_Name(type);

      MyPhysicalView.MyFontStruc_ForDrawing res = null;
      foreach (MyFontStruc_ForDrawing f in font_list)
      {
        if (f.font_name == font_name && f.font_size == font_size)
        {
          res = f;
          break;
        }
      }

      return res;
    }


    /// <summary>
    /// Unpacks the color into bytes and forwards them.
    /// </summary>
    public static void Renderer_DrawSimpleRect(string indent, object graphics, MyColor color, int height, MyPoint start, MyPoint end, string name = "")
    {
      Renderer_DrawSimpleRect(indent, graphics, color.bR, color.bG, color.bB, color.bA, height, start, end, name);
    }

    public static void Renderer_DrawSimpleRect(string indent, object graphics, byte rd, byte gr, byte bl, byte a, int height, MyPoint start, MyPoint end, string name = "")
    {
      // The rectangle spans from start.X to end.X, goes down height pixels from start.Y, and
      // ignores end.Y. Start (10, 5) and end (60, 99) with height 8 give (10, 5, 50, 8).
      MyRectangle rect = new MyRectangle(start.X, start.Y, end.X - start.X, height);

      Graphics g = (Graphics)graphics;
      System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.FromArgb(a, rd, gr, bl));
      g.FillPath(brush, rect.GetPath());
    }


    /// <summary>
    /// Strokes one open polyline through pts in order, with round caps at both ends.
    /// </summary>
    public static void Renderer_DrawPath(string indent, object graphics, MyColor color, int thickness, MyArrayList<MyPoint> pts)
    {
      System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
      MyArrayList<PointF> pointList = new MyArrayList<PointF>();

      foreach (MyPoint pt in pts)
      {
        pointList.Add(pt.myPointF);
      }
      path.AddLines(pointList.ToArray());

      Graphics g = (Graphics)graphics;
      System.Drawing.Pen p = new System.Drawing.Pen(color.ToPlatformColor(), thickness);
      p.SetLineCap(System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Flat);

      g.DrawPath(p, path);
    }


    /// <summary>
    /// Strokes one cursor-style line for shape: rect is moved by offset_pt, the endpoints come from
    /// myDrawMe_Line_Cursor, and the pen is at least 1 pixel wide. The owner falls back to the
    /// shape's parent; if both are null, the Get_myView_Stk call throws NullReferenceException.
    /// </summary>
    public static void Renderer_DrawLine(string indent, object graphics, MyRectangle r, MyDrawnShape shape, MyPoint offset_pt, MyColor color, bool debug_this = false)
    {
      Graphics g = (Graphics)graphics;
      MyRectangle ir = new MyRectangle(r.loc + offset_pt, r.ToSize());

      MyBase owner = shape.myOwner;
      if (owner == null)
      {
        owner = shape._myParent;
      }

      float scaler = 1.0f;

      MyView_Stk vs = owner.Get_myView_Stk();
      if (vs != null)
      {
        scaler = vs.myViewScaleFactor;
      }

      // Fully transparent black would draw nothing, so a color with all four channels at zero is
      // replaced by opaque black.
      if (color.A == 0 && color.R == 0 && color.G == 0 && color.B == 0)
      {
        color = MyColors.Black;
      }

      System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), (float)shape.StrokeWidth);

      if (APP.Debug_Paint_Verbose | debug_this)
      {
        MyDebug.DPrint(Global.sprintf("{0}Draw    rect: {1}    color: {2} ", Dynamics.NamedPtr_rect(indent, shape), ir.ToString(), color.ToString()));
      }

      if (APP.Debug_Paint_Verbose | debug_this)
      {
        MyDebug.DPrint(Global.sprintf("{0}Draw    grid_x:y {1}:{2}  w:h {3}:{4}     {5} degs      color: {6}    stroke: {7}      grid_spacing: {8}   end: {9}   myShape: {10}", Dynamics.NamedPtr_rect(indent, shape),
              shape.getGrid_X, shape.getGrid_Y, shape.getGrid_W, shape.getGrid_H, shape.getAngle, color.ToString(), shape.StrokeWidth, shape.Grid_Spacing, shape.getEndType, shape.myShape.ToString()));
      }

      MyPoint start_pt, end_pt;
      myDrawMe_Line_Cursor(indent, ir, shape, out start_pt, out end_pt);

      if (APP.Debug_Paint_Verbose | debug_this)
      {
        MyDebug.DPrint(Global.sprintf("{0}DrawLine  {1} ---> {2}   pp.lineWidth: {3}    shape: {4}", indent, start_pt.ToString(), end_pt.ToString(), shape.StrokeWidth, shape.namedPtr));
      }

      // Math.Max makes a stroke width of 0 or less still draw a 1-pixel line.
      System.Drawing.Pen linePen = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), (float)Math.Max(1, shape.StrokeWidth));
      g.DrawLine(linePen, new PointF((float)start_pt.X, (float)start_pt.Y), new PointF((float)end_pt.X, (float)end_pt.Y));
    }


    public static void Renderer_DrawLine(string indent, object graphics, MyColor color, int lineWidth, MyPoint start, MyPoint end, bool dashed = false, bool round_cap = false, string name = "")
    {
      // Either endpoint being null returns silently with nothing drawn.
      if (start == null)
      {
        return;
      }
      if (end == null)
      {
        return;
      }

      if (APP.Debug_NoteShapes)
      {
        MyDebug.DPrint(Global.sprintf("{0}Renderer_DrawLine {1}    {2} ->> {3}", indent, name, start.ToString(), end.ToString()));
      }

      MyDebug.DoAssert(start != null, "must have start defined here");
      MyDebug.DoAssert(end != null, "must have end defined here");

      Graphics g = (Graphics)graphics;
      System.Drawing.Pen p = new System.Drawing.Pen(color.ToPlatformColor(), lineWidth);

      // In System.Drawing, custom dash lengths are multiples of the pen width, so a width of 2
      // gives 12-pixel dashes with 4-pixel gaps.
      if (dashed)
      {
        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        p.DashPattern = new float[] { 6, 2 };
      }
      if (round_cap)
      {
        p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
        p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
      }

      System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
      p1.AddLine(start.myPointF, end.myPointF);

      g.DrawPath(p, p1);
    }


    // new routine for arrays.

    public static void Renderer_DrawLine_Ary(string indent, object graphics, MyColor color, int lineWidth, MyPoint start, MyPoint end, string name = "")
    {
      // A null color is treated as black before the bytes are unpacked.
      if (color == null)
      {
        color = MyColors.Black;
      }
      Renderer_DrawLine_Ary(indent, graphics, color.bR, color.bG, color.bB, color.bA, lineWidth, start, end, name);
    }

    public static void Renderer_DrawLine_Ary(string indent, object graphics, byte rd, byte gr, byte bl, byte a, int lineWidth, MyPoint start, MyPoint end, string name = "")
    {
      // No null guard here: a null start or end fails the assertion and then throws when its
      // myPointF is read.
      MyDebug.DoAssert(start != null, "must have start defined here");
      MyDebug.DoAssert(end != null, "must have end defined here");

      Graphics g = (Graphics)graphics;
      System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(a, rd, gr, bl), lineWidth);

      System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
      p1.AddLine(start.myPointF, end.myPointF);

      g.DrawPath(p, p1);
    }



    // non-xamarin 6/2017
    public static void Renderer_DrawArc(string indent, object graphics, MyColor color, int lineWidth, MyRectangle rect, int from_deg, int to_deg, bool fromParens = false)
    {
      // Approximates an arc with 1-degree chords between points that Get_Pt_OnEllipse returns for
      // rect. When from_deg is greater than to_deg, 360 is added to the end so the sweep wraps:
      // 300 to 60 becomes 300 to 420, which is 120 chords. Equal angles give no chords and an
      // empty path.
      Graphics g = (Graphics)graphics;

      System.Drawing.Pen p = new System.Drawing.Pen(color.ToPlatformColor(), lineWidth);

      System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();

      MyPoint offset_pt = new MyPoint();
      MyArrayList<MyBase.PointPair> lineAry = new MyArrayList<MyBase.PointPair>();

      int adeg = from_deg;
      int bdeg = to_deg;
      if (from_deg > bdeg) { bdeg = bdeg + 360; }

      // After the wrap adjustment adeg never exceeds bdeg, so stepping by 1 always reaches it and
      // the loop ends.
      while (adeg != bdeg)
      {
        MyPoint start = MyBase.Get_Pt_OnEllipse(indent, rect, adeg);
        MyPoint end = MyBase.Get_Pt_OnEllipse(indent, rect, adeg + 1);
        adeg = adeg + 1;

        lineAry.Add(new MyBase.PointPair(start + offset_pt, end + offset_pt, 0, null));
      }

      if (lineAry != null)
      {
        // Starting two chords before the middle, the next four chords take the X of that chord's
        // start point at both ends, which gives a short straight vertical piece. With 140 chords,
        // kk starts at 68, and chords 69 to 72 get chord 68's start X. An arc of fewer than about
        // six chords would index past the list.
        if (fromParens)
        {
          // kludgey for left and right parens, paren has a fat middle.
          int kk = lineAry.Count / 2 - 2;

          int pt0_X;

          // sifting by kk to force the same X for the 'fatness'.
          pt0_X = lineAry[kk].pt0.X;
          kk++;
          lineAry[kk].pt0.X = pt0_X;
          lineAry[kk].pt1.X = pt0_X;

          kk++;
          lineAry[kk].pt0.X = pt0_X;
          lineAry[kk].pt1.X = pt0_X;

          kk++;
          lineAry[kk].pt0.X = pt0_X;
          lineAry[kk].pt1.X = pt0_X;

          kk++;
          lineAry[kk].pt0.X = pt0_X;
          lineAry[kk].pt1.X = pt0_X;

          kk++;
        }
        foreach (MyBase.PointPair pair in lineAry)
        {
          p1.AddLine(new PointF(pair.pt0.X, pair.pt0.Y), new PointF(pair.pt1.X, pair.pt1.Y));
        }
        g.DrawPath(p, p1);
      }

    }



    /// <summary>
    /// This is for making arrows for rising and falling edges of digital signals
    /// and for drawing the heads of vectors.
    /// Probably not useful for other stuff. The source for this code came
    /// from stackoverflow.com. 
    /// </summary>
    /// <param name="indent"></param>
    /// <param name="graphics"></param>
    public static void Renderer_DrawArrow(string indent, object graphics, MyColor color, int lineWidth, MyPoint start, MyPoint end, MyBase.eEndType type)
    {
      if (end == null)
      {
        return;
      }
      if (start == null)
      {
        return;
      }

      // Builds a filled triangle with its tip exactly at end. The other two corners sit headLen
      // back from a point one unit short of end, rotated by plus and minus pi divided by shapeness
      // off the line's direction. A shapeness of 6 would give a 30-degree half-angle. The type
      // argument does not change the shape.
      double endX = (double)end.X;
      double endY = (double)end.Y;
      double startX = (double)start.X;
      double startY = (double)start.Y;

      // Atan2 gives the direction from start to end in radians, with the y axis pointing down as
      // it does on screen.
      double angle = Math.Atan2(endY - startY, endX - startX);
      endX -= Math.Cos(angle);
      endY -= Math.Sin(angle);
      int shapeness = SysConst.kDef_Shape_Arrow_Shapeness;
      int headLen = SysConst.kDef_Shape_Arrow_HeadLen;

      PointF[] vertexes = {
        end.myPointF,
        new PointF((float)(endX - headLen * Math.Cos(angle - Math.PI / shapeness)),
                   (float)(endY - headLen * Math.Sin(angle - Math.PI / shapeness))),
        new PointF((float)(endX - headLen * Math.Cos(angle + Math.PI / shapeness)),
                   (float)(endY - headLen * Math.Sin(angle + Math.PI / shapeness)))
      };

      Graphics g = (Graphics)graphics;
      System.Drawing.Pen p = new System.Drawing.Pen(color.ToPlatformColor(), lineWidth);
      System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
      p1.AddPolygon(vertexes);

      // The triangle is filled and then outlined with the same color, so a wider pen makes the
      // head slightly larger.
      g.FillPath(new System.Drawing.SolidBrush(p.Color), p1);
      g.DrawPath(p, p1);

    }


    /// <summary>
    /// Draws one glyph for node. A highlighted node doubles its size and moves up by half its
    /// height. The rectangle is multiplied by the view's scale factor and the graphics is clipped
    /// to it. Parentheses become arcs, brackets become lines, and anything else goes through
    /// DrawNodeBits, which asserts when no entity is found. The arc and line cases draw in the
    /// unscaled rect, while the inset comes from the scaled width.
    /// </summary>
    public static void Renderer_DrawGlyph(string indent, object graphics, MyRectangle rect, string str, MyColor color, MyNode node)
    {
      MyRectangle ir = new MyRectangle(rect, APP.kSkipDebug, null);

      float scaler = 1.0f;
      if (node.isHighlightScale)
      {
        // Moving up by half the height before doubling keeps the glyph's vertical middle roughly
        // at the old top edge.
        MyPoint pt = new MyPoint(ir.loc.X, ir.loc.Y - ir.H / 2);   // this is kludgey

        ir = new MyRectangle(pt, ir.ToSize().ScaleBy(2.0f));

        MyDebug.DPrint(Global.sprintf("{0}DrawGlyph highlight new rect: {1}", Dynamics.NamedPtr_rect(indent, node), ir.ToString()));
      }

      MyView_Stk vs = node.Get_myView_Stk();
      if (vs != null)
      {
        scaler = vs.myViewScaleFactor;
      }

      Graphics g = ((Graphics)graphics);
      ir.ScaleBy(scaler);

      bool is_lpar, is_lbrack;
      is_lpar = false;

      is_lbrack = false;

      ML.EntityPair entity;
      // The node's own entity wins. Only without one is the entity looked up by the string's
      // character code, and that lookup can return null.
      if (node.myEntity != null)
      {
        entity = node.myEntity;
        if (entity == Entity.lpar || entity == Entity.rpar)
        {
          is_lpar = true;
        }

        if (entity == Entity.lbrack || entity == Entity.rbrack)
        {
          is_lbrack = true;
        }
      }
      else
      {
        // or is it in charGlyphMap in gray pages
        entity = ML.getEntityPair_UCode(str);
      }

      string entityS = "";
      if (entity != null)
      {
        entityS = entity.getEntity();
      }
      if (entityS == "")
      {
        // or a simple char, pecial case '~'
        entityS = str;
      }
      entityS = entityS.TrimEnd(new char[] { ';' });

      // Anti-aliased text rendering is set on g and is not put back by this method.
      g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

      bool was_clipped = false;

      int clip_X = ir.X;
      int clip_Y = ir.Y;
      int clip_W = ir.W;
      int clip_H = ir.H;
      MyRectangle clip_rect = new MyRectangle(clip_X, clip_Y, clip_W, clip_H);
      // The clip is set from the scaled rectangle and cleared again after drawing, so nothing
      // spills into neighbouring glyphs.
      MyView.clipGraphics(indent, g, clip_rect, node);
      was_clipped = true;
      if (APP.Debug_Paint_Verbose)
      {
        MyDebug.DPrint(Global.sprintf("{0}DrawGlyph  clip_rect: {1}  entity: '{2}'        rect: {3}   color: {4}", Dynamics.NamedPtr_rect(indent, node), clip_rect.ToString(), node.myEntity?.ToString(), ir.ToString(), color?.ToString()));
      }

      int strokeWidth = SysConst.kDef_Paren_LineWidth;

      if (entity == Entity.lpar || entity == Entity.rpar)
      {
        // The inset is a quarter of the width. For a width of 20, the left parenthesis's ellipse
        // box moves 5 right and its 110 to 250 degree sweep forms the left side. The right
        // parenthesis's box shrinks by 5 and its -70 to 70 degree sweep forms the right side, with
        // the straight middle piece turned on.
        int rightParens = ((ir.W) / 4);

        if (entity == Entity.lpar)
        {
          MyPhysicalView.Renderer_DrawArc(indent, g, color, strokeWidth, new MyRectangle(rect.X + rightParens, rect.Y, rect.W, rect.H), 110, 250);
        }
        else // (entity == Entity.rpar)
        {
          MyPhysicalView.Renderer_DrawArc(indent, g, color, strokeWidth, new MyRectangle(rect.X, rect.Y, rect.W - rightParens, rect.H), -70, 70, true);
        }
      }
      else if (entity == Entity.lbrack || entity == Entity.rbrack)
      {
        System.Drawing.Pen p = new System.Drawing.Pen(color.ToPlatformColor(), strokeWidth);
        MyPoint pt0, pt1;

        // The vertical stroke sits a quarter width in from its own side: for a width of 16, 4 in
        // from the left for a left bracket or 4 in from the right for a right bracket.
        int rightbrack = ((rect.W) / 4);

        if (entity == Entity.rbrack)
        {
          pt0 = new MyPoint(rect.Right - rightbrack, rect.Y);
          pt1 = new MyPoint(rect.Right - rightbrack, rect.Y + rect.H);
        }
        else
        {
          pt0 = new MyPoint(rect.X + rightbrack, rect.Y);
          pt1 = new MyPoint(rect.X + rightbrack, rect.Y + rect.H);
        }
        g.DrawLine(p, pt0.X, pt0.Y, pt1.X, pt1.Y);


        // The top and bottom strokes use double width and run between the two quarter insets,
        // whichever bracket it is.
        p.Width = strokeWidth * 2;
        pt0 = new MyPoint(rect.X + rightbrack, rect.Y);
        pt1 = new MyPoint(rect.Right - rightbrack, rect.Y);
        g.DrawLine(p, pt0.X, pt0.Y, pt1.X, pt1.Y);

        pt0 = new MyPoint(rect.X + rightbrack, rect.Y + rect.H);
        pt1 = new MyPoint(rect.Right - rightbrack, rect.Y + rect.H);

        g.DrawLine(p, pt0.X, pt0.Y, pt1.X, pt1.Y);
      }
      else if (!DrawNodeBits(indent, g, clip_rect, node, str, entity, color))
      {
        // Reached only when DrawNodeBits found no entity at all; the clip is still cleared below.
        MyDebug.DoAssert(false, Global.sprintf(
          "{0}HANDLE ALL CHARS AS ENTITIES (i.e. bitmaps): str = {1}       {2}", indent, str, entity?.ToString()));
      }

      if (was_clipped)
      {
        MyView.clearClip(indent, g, clip_rect, node);
      }
      // On Linux the transform is also reset after drawing.
      if (APP.isLnx)
      {
        g.ResetTransform();
      }
    }


    private static bool DrawNodeBits(string indent, Graphics g, MyRectangle clip_rect, MyNode node, string str,
    ML.EntityPair ent, MyColor c)
    {
      // Scales the clip rectangle by the density factor in place before drawing, to match the
      // density-scaled transform that myDrawMe_DrawNodeBits sets up.
      clip_rect.ScaleBy(Global.DensityFactor);
      // Saving and restoring around the call drops the scale transform it leaves behind;
      // myGraphicsReset then clears the transform and reapplies any text rotation in progress.
      GraphicsState state = g.Save();

      bool success = myDrawMe_DrawNodeBits(indent, g, clip_rect, node, str, ent, c, myGraphicsReset);

      g.Restore(state);
      myGraphicsReset(g);
      return success;
    }

    /// <summary>
    /// Clears the transform on g. While APP.DoingRotated_Text is set, it reapplies a 45-degree
    /// rotation about that stack's rectangle through MyPDF.Rotate. It returns false every time.
    /// </summary>
    public static bool myGraphicsReset(object g)
    {
      (g as Graphics).ResetTransform();
      if (APP.DoingRotated_Text != null)
      {
        MyPDF.Rotate(g, (APP.DoingRotated_Text as MyStack).myRect, 45);
      }
      return false;
    }

    public static int which = 0;
    /// <summary>
    /// Draws an editing cursor in r: first scaled by the owner view's factor, then moved by
    /// offset_pt, truncated to whole pixels. It has three forms: an open circle with an arrowhead,
    /// a double-headed horizontal arrow, and corner-to-corner diagonals. Every form except the
    /// circle also outlines the rectangle.
    /// </summary>
    public static void Renderer_DrawingCursor(string indent, object graphics, MyRectangle r, ShapeCursor cur, MyColor lineColor, int lineWidth, MyDrawnShape mb, MyPoint offset_pt, bool diags, bool circle, bool flipped = false)
    {
      MyRectangle ir = new MyRectangle(r);

      if (APP.Debug_ShapeCursor)
      {
        MyDebug.DPrint(Global.sprintf("{0}{1} ", indent, cur.ToString()));
      }

      if (APP.Debug_ShapeCursor)
      {
        MyDebug.DPrint(Global.sprintf("{0} DrawingCursor      rect: {1}    offset_pt:  {2}", indent, ir.ToString(), offset_pt.ToString()));
      }

      MyView_Stk vs = mb.Get_myView_Stk();
      if (vs != null)
      {
        ir.ScaleBy(vs.myViewScaleFactor);
      }

      Graphics g = (Graphics)graphics;

      MyRectangle loc_rect = new MyRectangle(ir);
      loc_rect.X = loc_rect.X + (int)offset_pt.X;
      loc_rect.Y = loc_rect.Y + (int)offset_pt.Y;

      if (APP.Debug_ShapeCursor)
      {
        MyDebug.DPrint(Global.sprintf("{0}DrawingCursor      rect: {1}         {2}", indent, ir.ToString(), cur.ToString()));
      }

      System.Drawing.Pen p = new System.Drawing.Pen(lineColor.ToPlatformColor(), lineWidth);

      // these are the radii for the semi-circle at the edge of an arc that controls if it's a right pointing arc or a left pointing arc
      int semiCircleRadius = loc_rect.H / 4;

      if (circle)
      {

        // System.Drawing angles run clockwise from the positive x axis, so starting at 90 degrees
        // (bottom) and sweeping 270 leaves the gap between the right and the bottom.
        g.DrawArc(p, loc_rect.RectF(), 90.0f, 270);

        // points at the text!
        int nudge = semiCircleRadius;

        // Both arrowhead strokes start at the right-center point. With a height of 40, the radius
        // is 10 and they end at (-10, -5) and (+5, -10) from that point.
        g.DrawLine(p, new Point(loc_rect.RightCenter.X, loc_rect.RightCenter.Y),
                      new Point(loc_rect.RightCenter.X - nudge, loc_rect.RightCenter.Y - (nudge / 2)));

        g.DrawLine(p, new Point(loc_rect.RightCenter.X, loc_rect.RightCenter.Y),
                      new Point(loc_rect.RightCenter.X + (nudge / 2), loc_rect.RightCenter.Y - nudge));


      }

      else if (flipped)
      {
        g.DrawLine(p, loc_rect.LeftCenter.myPointF, loc_rect.RightCenter.myPointF);

        // Adding (z, -z) and (z, z) at the left end and subtracting them at the right end gives
        // chevrons that point outward at both ends of the horizontal line.
        int z = semiCircleRadius;
        MyPoint pt0 = new MyPoint(z, -z);
        MyPoint pt1 = new MyPoint(z, z);

        g.DrawLine(p, loc_rect.LeftCenter.myPointF, new MyPoint(loc_rect.LeftCenter + pt0).myPointF);
        g.DrawLine(p, loc_rect.LeftCenter.myPointF, new MyPoint(loc_rect.LeftCenter + pt1).myPointF);
        g.DrawLine(p, loc_rect.RightCenter.myPointF, new MyPoint(loc_rect.RightCenter - pt0).myPointF);
        g.DrawLine(p, loc_rect.RightCenter.myPointF, new MyPoint(loc_rect.RightCenter - pt1).myPointF);
      }
      else if (diags)
      {
        int size = loc_rect.H / 2;
        int t = loc_rect.H / 5;

        g.DrawLine(p, new PointF(loc_rect.TopLeft.X, loc_rect.TopLeft.Y),

                    new PointF(loc_rect.BottomRight.X, loc_rect.BottomRight.Y));
        g.DrawLine(p, new PointF(loc_rect.TopRight.X, loc_rect.TopRight.Y),

                    new PointF(loc_rect.BottomLeft.X, loc_rect.BottomLeft.Y));

      }

      if (!circle)
      {
        g.DrawPath(p, loc_rect.GetPath());
      }
    }

    // non-xamarin 6/2017
    public static void Renderer_DrawCircle(string indent, object graphics, MyRectangle r, MyColor lineColor, int lineWidth, bool filled, MyBase mb, MyPoint offset_pt)
    {
      // Draws a circle cursor in r: the offset and the rectangle are both scaled by the view's
      // factor before the offset is applied. The filled case fills the rectangle's own path, while
      // the outline case strokes a full 360-degree ellipse. Exceptions are dumped without an
      // assertion.
      try
      {
        MyRectangle ir = new MyRectangle(r);

        if (APP.Debug_Paint)
        {
          MyDebug.DPrint(Global.sprintf("{0}DrawingCursor      rect: {1}    offset_pt:  {2}   w: {3}", indent, ir.ToString(), offset_pt.ToString(), lineWidth));
        }

        MyView_Stk vs = mb?.Get_myView_Stk();
        if (vs != null)
        {
          offset_pt.ScaleBy(vs.myViewScaleFactor);
          ir.ScaleBy(vs.myViewScaleFactor);
        }

        Graphics g = (Graphics)graphics;

        MyRectangle loc_rect = new MyRectangle(ir);
        loc_rect.X = loc_rect.X + (int)offset_pt.X;
        loc_rect.Y = loc_rect.Y + (int)offset_pt.Y;

        if (filled)
        {
          System.Drawing.SolidBrush b1 = new System.Drawing.SolidBrush(lineColor.ToPlatformColor());
          g.FillPath(b1, loc_rect.GetPath());
        }
        else
        {
          System.Drawing.Pen p = new System.Drawing.Pen(lineColor.ToPlatformColor(), lineWidth);
          g.DrawArc(p, loc_rect.RectF(), 90.0f, 360);
        }
      }

      catch (Exception ex)
      {
        Global.DumpException_no_Assert(ex, indent);
      }
    }


    /// <summary>
    /// This code handle rasing the values in MyDrawnShape to the coordinate system
    /// of the drawing window. It is pure code and could be pushed to MyDrawnShape.
    /// </summary>
    /// <param name="indent"></param>
    /// <param name="graphics"></param>
    /// <param name="shape"></param>
    public static void Renderer_DrawShape(string indent, object graphics, MyRectangle r, MyDrawnShape shape, MyPoint offset_pt, MyColor color)
    {
      // The drawing rectangle is r moved by offset_pt; all per-kind cases below draw relative to
      // it.
      Graphics g = (Graphics)graphics;
      MyRectangle ir = new MyRectangle(r.loc + offset_pt, r.ToSize());

      // The owner falls back from myOwner to the parent and then to the grid; a shape with none of
      // these returns with nothing drawn.
      MyBase owner = shape.myOwner;
      if (owner == null)
      {
        owner = shape._myParent;
      }
      if (owner == null)
      {
        owner = shape.myGrid;
      }
      if (owner == null)
      {
        return;
      }

      if (APP.Debug_Paint_Verbose | APP.Debug_CursorBlink)
      {
        MyDebug.DPrint(Global.sprintf("{0}Draw    offset_pt: {1}    r: {2}    rect: {3}", Dynamics.NamedPtr_rect(indent, shape), offset_pt.ToString(), r.ToString(), ir.ToString()));
      }

      float scaler = 1.0f;

      MyView_Stk vs = owner.Get_myView_Stk();
      if (vs != null)
      {
        scaler = vs.myViewScaleFactor;
      }

      // Fully transparent black is treated as opaque black, as in the line renderer.
      if (color.A == 0 && color.R == 0 && color.G == 0 && color.B == 0)
      {
        color = MyColors.Black;
      }

      System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), (float)shape.StrokeWidth);

      // The free-hand pen uses its own color and thickness from the shape, with round joins and
      // caps so strokes built from many short points look continuous.
      MyColor fd_Color = shape.curFD_Color;
      int fd_Thick = shape.curFD_Thick;
      System.Drawing.Pen fdPen = new System.Drawing.Pen(Color.FromArgb(fd_Color.A, fd_Color.R, fd_Color.G, fd_Color.B), (float)fd_Thick);
      fdPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
      fdPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
      fdPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

      // These lengths are multiples of the pen width, so a 2-pixel pen dashes 10 on and 10 off.
      float[] pattern_dashed = { 5, 5, 5, 5 };
      float[] pattern_dotted = { 2, 3, 2, 3 };

      // Dashed is tested first, so a shape flagged both dashed and dotted draws dashed; the
      // free-hand pen's style is chosen separately.
      if (shape.isLine_Dashed)
      {
        p.DashPattern = pattern_dashed;
        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
      }
      else if (shape.isLine_Dotted)
      {
        p.DashPattern = pattern_dotted;
        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
      }

      if (shape.isFD_Dashed)
      {
        fdPen.DashPattern = pattern_dashed;
        fdPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
      }
      else if (shape.isFD_Dotted)
      {
        fdPen.DashPattern = pattern_dotted;
        fdPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
      }

      if (APP.Debug_Grid)
      {
        MyDebug.DPrint(Global.sprintf("{0}Draw    grid_x:y {1}:{2}  end_x:y {3}:{4}  w:h {5}:{6}     {7} degs      color: {8}    stroke: {9}      grid_spacing: {10}   end: {11}     myShape: {12}", Dynamics.NamedPtr_rect(indent, shape), 
              shape.getGrid_X, shape.getGrid_Y, shape.getGrid_end_X, shape.getGrid_end_Y, shape.getGrid_W, shape.getGrid_H, shape.getAngle, color.ToString(), shape.StrokeWidth, shape.Grid_Spacing, shape.getEndType, shape.myShape.ToString()));
      }

      // Every case runs between this Save and the Restore at the end, so a rotation set here never
      // leaks to later drawing.
      System.Drawing.Drawing2D.GraphicsState gs = g.Save();
      int rotAngle = shape.angleDegrees;

      // Rotation is about the rectangle's center: the origin moves there and ir is re-placed
      // around the new origin. Ir (100, 50, 40, 20) has center (120, 60) and becomes (-20, -10,
      // 40, 20) in the rotated space.
      if (rotAngle != 0)
      {
        float rcx = ir.Center.X;
        float rcy = ir.Center.Y;

        ir.X = -ir.W / 2;
        ir.Y = -ir.H / 2;

        g.TranslateTransform(rcx, rcy);
        g.RotateTransform(rotAngle);
      }

      // Shape locations are recalculated before any case reads the shape's segments.
      MyBase.calcShapeLocs(indent, shape);

      switch (shape.myShape)
      {
        // An unhandled kind asserts and draws nothing, but the debug box and state restore below
        // still run.
        default:
          MyDebug.DoAssert(false, "fixme: handle all drawn shapes, got: " + shape.myShape.ToString());
          break;
        case MyBase.eDrawMode_Shape.eLine:
          {
            // Line segments are computed with offset_pt, not ir. Each segment can override the
            // color and width; a width of 0 keeps the shared pen p.
            MyArrayList<MyBase.PointPair> lineAry = MyBase.getShapeLineIndicies(indent, shape, null, offset_pt);
            if (lineAry != null)
            {
              foreach (MyBase.PointPair pp in lineAry)
              {
                System.Drawing.Pen strokePen = p;
                MyColor useColor = color;
                if (pp.color != null)
                {
                  useColor = pp.color;
                }
                if (pp.lineWidth != 0)
                {
                  // I know this is lame, but with Xamarin we can't modify the width
                  // of the pen.
                  strokePen = new System.Drawing.Pen(Color.FromArgb(useColor.A, useColor.R, useColor.G, useColor.B), (float)pp.lineWidth);
                }

                if (APP.Debug_Paint_Verbose)
                {
                  MyDebug.DPrint(Global.sprintf("{0}DrawLine  {1} ---> {2}   pp.lineWidth: {3}    shape: {4}", indent, pp.pt0.ToString(), pp.pt1.ToString(), pp.lineWidth, shape.namedPtr));
                }
                {
                  System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
                  System.Drawing.PointF pt0 = new PointF((float)pp.pt0.X, (float)pp.pt0.Y);
                  System.Drawing.PointF pt1 = new PointF((float)pp.pt1.X, (float)pp.pt1.Y);
                  p1.AddLine(pt0, pt1);
                  g.DrawPath(strokePen, p1);

                  // The checks are exclusive. A start flag draws the tip at the segment's end, an
                  // end flag draws it at the segment's start, and both is reached only when
                  // neither single bit is set.
                  if (shape.getEndType != MyBase.eEndType.none)
                  {
                    p1 = new System.Drawing.Drawing2D.GraphicsPath();
                    // This re-build was done to trim the trailing zeros
                    MyPoint start = new MyPoint(pt0.X, pt0.Y);
                    MyPoint end = new MyPoint(pt1.X, pt1.Y);

                    System.Drawing.Brush brush = new System.Drawing.SolidBrush(strokePen.Color);
                    if ((shape.getEndType & MyBase.eEndType.start) != 0)
                    {
                      Renderer_DrawArrow(indent, g, useColor, (int)strokePen.Width, start, end, shape.getEndType);
                      g.FillPath(brush, p1);
                    }
                    else if ((shape.getEndType & MyBase.eEndType.end) != 0)
                    {
                      Renderer_DrawArrow(indent, g, useColor, (int)strokePen.Width, end, start, shape.getEndType);
                      g.FillPath(brush, p1);
                    }
                    else if ((shape.getEndType & MyBase.eEndType.both) != 0)
                    {
                      Renderer_DrawArrow(indent, g, useColor, (int)strokePen.Width, start, end, shape.getEndType);
                      Renderer_DrawArrow(indent, g, useColor, (int)strokePen.Width, end, start, shape.getEndType);
                      g.FillPath(brush, p1);
                    }
                    strokePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    g.DrawPath(strokePen, p1);
                  }
                }
              }
            }

            // free hand annoations
            Draw_AdjCornersPts(indent, g, shape, ir, p);
            Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
          }
          break;

        case MyBase.eDrawMode_Shape.eGrid:
          {
            MyPoint pt0, pt1, pt2, pt3;

            // Returns the grid's border corner points and a replacement offset; pt0 serves as the
            // plotting origin and pt1 to pt3 as the plot border.
            MyBase.getShapeBorderPts(indent, shape, offset_pt, out pt0, out pt1, out pt2, out pt3, out MyPoint pt4, out MyPoint replacePt);

            // Debug painting is switched off while the axis lines are drawn recursively and
            // restored afterwards; it is switched off again for the grid lines and restored at the
            // end of the case.
            bool showDebug = APP.Debug_Paint;

            APP.___Debug_Paint = false;

            {
              // All axis lines
              var nodeFE = new MyForEach<MyDrawnShape>(shape.myLines_horz.ToArray(), false, -1);
              // Each axis line is drawn through this same method in its own stroke color, with a
              // deeper indent for debug output.
              while (nodeFE.inRange)
              {
                MyDrawnShape axisLine = nodeFE.current;
                Renderer_DrawShape(indent + "   ", graphics, ir, axisLine, offset_pt, axisLine.StrokeColor);
                nodeFE.next();
              }
              nodeFE = new MyForEach<MyDrawnShape>(shape.myLines_vert.ToArray(), false, -1);
              while (nodeFE.inRange)
              {
                MyDrawnShape axisLine = nodeFE.current;
                Renderer_DrawShape(indent + "   ", graphics, ir, axisLine, offset_pt, axisLine.StrokeColor);
                nodeFE.next();
              }
            }
            APP.___Debug_Paint = showDebug;

            MyArrayList<MyBase.PointPair> lineAry = MyBase.getShapeLineIndicies(indent, shape, null, offset_pt);

            int count = 0;
            if (lineAry != null)
            {
              count = lineAry.Count;
            }

            APP.___Debug_Paint = false;
            // Grid segments can override the width, but they always use the shape's color.
            if (lineAry != null && lineAry.Count > 0)
            {

              foreach (MyBase.PointPair pp in lineAry)
              {
                System.Drawing.Pen ap = p;
                if (pp.lineWidth != 0)
                {
                  ap = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), (float)pp.lineWidth);
                }

                g.DrawLine(ap, new PointF((float)pp.pt0.X, (float)pp.pt0.Y), new PointF((float)pp.pt1.X, (float)pp.pt1.Y));
              }
            }

            // graph equations
            if (APP.isValid(shape.graphEq_List))
            {
              // draw the border
              MyRectangle rect = new MyRectangle(pt1, pt3.X - pt1.X, pt3.Y - pt1.Y);

              // The light-grey border runs from pt1 to pt3 and is drawn before any equation.
              color = MyColors.LightGrey;
              System.Drawing.Pen border_pen = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), 1);
              g.DrawRectangle(border_pen, rect.Platform_rect());

              foreach (MyDrawnShape.MyGraphEq eq in shape.graphEq_List)
              {
                // step through the graphs

                MyColor grayMe;
                grayMe = null;
                // Each equation's box is drawn before its curve.
                eq.eq_box.myDrawMe(indent, g, ref grayMe, null);

                // When a login is needed, a temporary text field is built, sized and placed to the
                // right of this equation's box. After it is drawn, the loop breaks, so no equation
                // is plotted and no later boxes are drawn.
                if (shape.NeedLogin)
                {
                  MyStack show_login = MyForms.makeStackfromString(indent, "Login to plot shapes", eHorzAlign.Left);

                  show_login.Set_fixed_Height(indent, SysConst.kDef_GrabBar_Height);

                  MyTextField txt = new MyTextField(indent, "can't plot");
                  txt.myInnerMargins = new MySize(1, 1);

                  txt.myMargins = new MySize(20, 5);
                  txt.myAddChild(indent, show_login);
                  txt.SetChildren_FontSize(indent, SysConst.kDef_SpecialEdit_FontSize);

                  MyView_Stk.calcSizeLoc_withTempVS(indent, txt);

                  // The message's X is the box's logical X plus the box width, so it starts right
                  // at the box's right edge.
                  MyPoint txt_loc = MyBase.CalcLogical_LocOffset(indent, eq.eq_box, false);
                  txt.myLoc_X = txt_loc.X + eq.eq_box.myRect.W;
                  txt.myLoc_Y = txt_loc.Y;

                  txt._myBackgroundColor = MyColors.DarkSlateGray;
                  txt.SetChildren_FontColor(indent, MyColors.GhostWhite);
                  txt.Set_Width(indent, txt.myW + 10);

                  MyBase.DrawChildList_recurse(indent, g, txt);
                  break;
                }

                MyArrayList<MyBase.PointPair> ptAry;

                // use the points, it's more precise
                bool isBlunt = false;
                // Exact line points are used when the equation has them. Otherwise its raster
                // points are used and each is drawn as a small circle.
                ptAry = eq.linePts;
                if (!APP.isValid(ptAry))
                {
                  // just use the raster points
                  ptAry = eq.points;
                  isBlunt = true;
                }

                if (APP.isValid(ptAry))
                {
                  int thick = eq.eq_box.curLine_Thick;
                  MyColor c2 = eq.eq_box.curLine_Color;
                  System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(c2.A, c2.R, c2.G, c2.B), (float)thick);

                  pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                  pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                  // draw it in the graph boundaries
                  MyArrayList<PointF> pointF_ary = new MyArrayList<PointF>();

                  if (APP.Debug_Paint_Verbose)
                  {
                    MyDebug.DPrint(Global.sprintf("{0}Draw ptArray: {1} ", indent, ptAry.Count));
                  }
                  foreach (MyBase.PointPair pair in ptAry)
                  {
                    // Points are relative to the plot origin pt0 and then shifted by replacePt. A
                    // segment draws when either of its endpoints lies inside the border rectangle,
                    // so lines that cross the border are kept.
                    MyPoint linePt0 = new MyPoint(pair.pt0);
                    MyPoint linePt1 = new MyPoint(pair.pt1);

                    // convert this to drawing coordinates
                    linePt0.X = linePt0.X + pt0.X;
                    linePt1.X = linePt1.X + pt0.X;

                    linePt0.Y = linePt0.Y + pt0.Y;
                    linePt1.Y = linePt1.Y + pt0.Y;

                    linePt0 = linePt0 + replacePt;
                    linePt1 = linePt1 + replacePt;

                    bool is_in = isBlunt && rect.Is_In(linePt0);
                    if (is_in || rect.Is_In(linePt0) || rect.Is_In(linePt1))
                    {
                      if (isBlunt)
                      {
                        // DrawEllipse takes a top-left corner, so each 10 by 10 circle sits to the
                        // right of and below its point.
                        g.DrawEllipse(pen, linePt0.X, linePt0.Y, 10, 10);
                      }
                      else
                      {
                        g.DrawLine(pen, new PointF((float)linePt0.X, (float)linePt0.Y), new PointF((float)linePt1.X, (float)linePt1.Y));
                      }
                    }
                  }
                }
              }
            }
            else
            {
              MyDebug.DPrint($"{indent}{shape.namedPtr} No graph points");
            }

            // free hand annoations
            Draw_AdjCornersPts(indent, g, shape, ir, p);
            Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
            APP.___Debug_Paint = showDebug;
          }
          break;

        case MyBase.eDrawMode_Shape.eArc:
        case MyBase.eDrawMode_Shape.eArcCircle:
          {
            // The first pass uses ir with no offset, only to measure angles. The vectors from
            // segment 2's end to the ends of segments 0 and 1 are handed to getArcAngles; with
            // fewer than three segments both are null.
            MyPoint start_pt0 = null;
            MyPoint start_pt1 = null;

            MyArrayList<MyBase.PointPair> lineAry = MyBase.getShapeLineIndicies(indent, shape, ir, null);
            // This test makes sense for line drags
            if (lineAry != null)
            {
              if (lineAry.Count > 2)
              {
                start_pt0 = new MyPoint(lineAry[0].pt1 - lineAry[2].pt1);
                start_pt1 = new MyPoint(lineAry[1].pt1 - lineAry[2].pt1);
              }

              int from_deg, to_deg;
              if (MyBase.getArcAngles(indent, start_pt0, start_pt1, out from_deg, out to_deg))
              {

                // Only when angles are found are the segments recomputed with offset_pt and
                // stroked as a single path.
                lineAry = MyBase.getShapeLineIndicies(indent, shape, null, offset_pt);
                if (lineAry != null)
                {
                  System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();

                  foreach (MyBase.PointPair pp in lineAry)
                  {
                    if (APP.Debug_Paint_Verbose)
                    {
                      MyDebug.DPrint(Global.sprintf("{0}DrawLine  {1} ---> {2}   pp.lineWidth: {3}    shape: {4}", indent, pp.pt0.ToString(), pp.pt1.ToString(), pp.lineWidth, shape.namedPtr));
                    }
                    p1.AddLine(new PointF((float)pp.pt0.X, (float)pp.pt0.Y), new PointF((float)pp.pt1.X, (float)pp.pt1.Y));
                  }

                  g.DrawPath(p, p1);
                }
              }
            }

            // draw the free hand annotations (like the protractor)
            Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
          }
          break;

        case MyBase.eDrawMode_Shape.eImage:
          {
            // The shape's image is wrapped in a temporary system image the size of ir and drawn
            // through its own draw method.
            object mfImage = shape.theImage;
            MySystemImage theMfImage = new MySystemImage(indent, "DrawImage", mfImage, ir, false);
            MyColor c2 = null;
            theMfImage.myDrawMe(indent, g, ref c2, null);

            // free hand annoations
            Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
          }
          break;
        case MyBase.eDrawMode_Shape.eProtractor:
          {
            // Same as the image case, but with the shared protractor image.
            MySystemImage theMfImage = new MySystemImage(indent, "Protractor", MyForms.ProtractorImage, ir, false);
            MyColor c2 = null;
            theMfImage.myDrawMe(indent, g, ref c2, null);

            // free hand annoations
            Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
          }
          break;


        case MyBase.eDrawMode_Shape.eRect:
        case MyBase.eDrawMode_Shape.eSquare:
        case MyBase.eDrawMode_Shape.eTri_R:
        case MyBase.eDrawMode_Shape.eTri_R3060:
        case MyBase.eDrawMode_Shape.eTri_Eq:
        case MyBase.eDrawMode_Shape.eTri_Adj:
        case MyBase.eDrawMode_Shape.eAngle_Adj:
        case MyBase.eDrawMode_Shape.eRect_Adj:
        case MyBase.eDrawMode_Shape.ePoly_Hex:
        case MyBase.eDrawMode_Shape.ePoly_Pent:
        case MyBase.eDrawMode_Shape.ePoly_Oct:
        case MyBase.eDrawMode_Shape.eFreeDraw:
          {
            // Outline kinds build their segments from ir with no offset, unlike the line kind,
            // which uses offset_pt.
            MyArrayList<MyBase.PointPair> lineAry = MyBase.getShapeLineIndicies(indent, shape, ir, null);
            if (lineAry != null)
            {
              foreach (MyBase.PointPair pp in lineAry)
              {
                System.Drawing.Pen strokePen = p;
                if (pp.lineWidth != 0)
                {
                  // I know this is lame, but with Xamarin we can't modify the width
                  // of the pen.
                  strokePen = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), (float)pp.lineWidth);
                }

                if (APP.Debug_Paint_Verbose)
                {
                  MyDebug.DPrint(Global.sprintf("{0}DrawLine  {1} ---> {2}   pp.lineWidth: {3}    shape: {4}", indent, pp.pt0.ToString(), pp.pt1.ToString(), pp.lineWidth, shape.namedPtr));
                }
                g.DrawLine(strokePen, new PointF((float)pp.pt0.X, (float)pp.pt0.Y), new PointF((float)pp.pt1.X, (float)pp.pt1.Y));
              }
            }

            // free hand annoations (like the protractor)
            Draw_AdjCornersPts(indent, g, shape, ir, p);
            Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
          }
          break;

        case MyBase.eDrawMode_Shape.eEllipse:
          // The ellipse fills ir; the circle below reuses the width for its height, so a 40 by 30
          // rectangle draws a 40 by 40 circle.
          g.DrawEllipse(p, ir.X, ir.Y, ir.W, ir.H);

          // free hand annoations
          Draw_FreeDrawPts(indent, g, shape, ir, fdPen);

          break;
        case MyBase.eDrawMode_Shape.eCircle:
          g.DrawEllipse(p, ir.X, ir.Y, ir.W, ir.W);

          // free hand annoations
          Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
          break;



        case MyBase.eDrawMode_Shape.eUnitCircle:
          {
            g.DrawEllipse(p, ir.X, ir.Y, ir.W, ir.W);

            // Segments 0, 4, 8 and 12 are indexed directly for the four arrows, which point at
            // each segment's pt1. The list must therefore hold at least 13 segments.
            MyArrayList<MyBase.PointPair> lineAry = MyBase.getShapeLineIndicies(indent, shape, ir, null);

            // add the four arrows for a spin circle
            {
              Renderer_DrawArrow(indent, g, color, (int)p.Width, lineAry[0].pt0, lineAry[0].pt1, MyBase.eEndType.end_arrow_0);
              Renderer_DrawArrow(indent, g, color, (int)p.Width, lineAry[4].pt0, lineAry[4].pt1, MyBase.eEndType.end_arrow_0);

              Renderer_DrawArrow(indent, g, color, (int)p.Width, lineAry[8].pt0, lineAry[8].pt1, MyBase.eEndType.end_arrow_0);
              Renderer_DrawArrow(indent, g, color, (int)p.Width, lineAry[12].pt0, lineAry[12].pt1, MyBase.eEndType.end_arrow_0);

              if (lineAry != null)
              {
                foreach (MyBase.PointPair pp in lineAry)
                {
                  System.Drawing.Pen strokePen = p;
                  if (pp.lineWidth != 0)
                  {
                    // I know this is lame, but with Xamarin we can't modify the width
                    // of the pen.
                    strokePen = new System.Drawing.Pen(Color.FromArgb(color.A, color.R, color.G, color.B), (float)pp.lineWidth);
                  }

                  if (APP.Debug_Paint_Verbose)
                  {
                    MyDebug.DPrint(Global.sprintf("{0}DrawLine  {1} ---> {2}   pp.lineWidth: {3}    shape: {4}", indent, pp.pt0.ToString(), pp.pt1.ToString(), pp.lineWidth, shape.namedPtr));
                  }
                  g.DrawLine(strokePen, new PointF((float)pp.pt0.X, (float)pp.pt0.Y), new PointF((float)pp.pt1.X, (float)pp.pt1.Y));
                }
              }


              // free hand annoations
              Draw_FreeDrawPts(indent, g, shape, ir, fdPen);
            }
            break;
          }


        case MyBase.eDrawMode_Shape.ePoint:
          {
            System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(color.ToPlatformColor());
            // The point is a filled dot half the rectangle's size, centered in it: a 20 by 20
            // rectangle gives a 10-pixel dot inset by 5.
            g.DrawEllipse(p, ir.X + ir.W / 4, ir.Y + ir.H / 4, ir.W / 2, ir.H / 2);
            g.FillEllipse(sb, ir.X + ir.W / 4, ir.Y + ir.H / 4, ir.W / 2, ir.H / 2);
          }
          break;

        // Text boxes draw nothing here.
        case MyBase.eDrawMode_Shape.eTextBox:
          break;
      }


      {
        // Debug only: grid and text-box shapes get a 1-pixel red outline of ir.
        if (APP.draw_every_box)
        {
          if (shape.isGrid || shape.isTextBox)
          {
            MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(shape)}  Draw every box rect:  {ir.ToString()}     shape: {shape?.ToString()}");

            System.Drawing.Pen red = new System.Drawing.Pen(Color.FromArgb(color.A, (byte)255, 0, 0), 1);
            System.Drawing.Pen li_green = new System.Drawing.Pen(Color.FromArgb(color.A, 0, (byte)255, 0), 1);
            System.Drawing.Pen blue = new System.Drawing.Pen(Color.FromArgb(color.A, 0, 0, (byte)255), 1);

            System.Drawing.Pen thickRed = new System.Drawing.Pen(Color.FromArgb(color.A, (byte)255, 0, 0), 2);
            System.Drawing.Pen thicLi_green = new System.Drawing.Pen(Color.FromArgb(color.A, 0, (byte)255, 0), 2);
            System.Drawing.Pen thickBlue = new System.Drawing.Pen(Color.FromArgb(color.A, 0, 0, (byte)255), 2);
            g.DrawPath(red, ir.GetPath());
          }
        }
      }

      // Restores the state saved before any rotation, dash or clip this method applied.
      g.Restore(gs);
    }


    /// <summary>
    /// Joins the shape's adjusted-corner points, each shifted by rect's location, with straight
    /// lines. An invalid point breaks the chain, so A, B, invalid, C, D draws A to B and C to D.
    /// </summary>
    public static void Draw_AdjCornersPts(string indent, System.Drawing.Graphics g, MyDrawnShape shape, MyRectangle rect, System.Drawing.Pen pen)
    {
      MyPoint pt0 = null;

      MyArrayList<MyPoint> corner_ptList = shape.getGridPoint_AdjCorners_List(indent);
      if (corner_ptList != null && corner_ptList.Count > 0)
      {
        if (APP.Debug_Paint_Verbose)
        {
          MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, shape)}have Corner pts");
        }
        foreach (MyPoint inPt in corner_ptList)
        {
          if (inPt.IsValid())
          {
            MyPoint pc = inPt + rect.loc;

            if (pt0 != null)
            {
              g.DrawLine(pen, pt0.X, pt0.Y, pc.X, pc.Y);
            }
            pt0 = pc;
          }
          else
          {
            pt0 = null;
          }
        }
      }
    }


    /// <summary>
    /// Splits the free-draw points into runs at each invalid point and strokes each run of two or
    /// more points as one polyline. A single isolated point draws nothing.
    /// </summary>
    public static void Draw_FreeDrawPts(string indent, System.Drawing.Graphics g, MyDrawnShape shape, MyRectangle rect, System.Drawing.Pen pen)
    {
      MyArrayList<MyPoint> corner_ptList = shape.getGridPoint_FreeDraw_List(indent);
      if (corner_ptList != null && corner_ptList.Count > 0)
      {

        if (APP.Debug_Paint_Verbose)
        {
          MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, shape)}have FreeDraw pts  pts.Count: {corner_ptList.Count}");
        }

        MyArrayList<PointF> drawPts = new MyArrayList<PointF>();

        foreach (MyPoint inPt in corner_ptList)
        {
          if (inPt.IsValid())
          {
            MyPoint pc = inPt + rect.loc;
            PointF pf = new PointF(pc.X, pc.Y);
            drawPts.Add(pf);
          }
          else
          {
            if (drawPts.Count > 1)
            {
              System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
              p1.AddLines(drawPts.ToArray());
              g.DrawPath(pen, p1);
            }
            drawPts.Clear();
          }
        }
        // The last run has no trailing invalid point, so it is flushed here after the loop.
        if (drawPts.Count > 1)
        {
          System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
          p1.AddLines(drawPts.ToArray());
          g.DrawPath(pen, p1);
        }
      }
    }


    // Pure code
    // draw a custom graphics path
    public static void Draw_Path(string indent, object obj, MyRectangle rect, MyColor c, MyPoint pt)
    {
      // Draws a fixed 40 by 50 shape at pt with only the top-left corner rounded, radius 10. It
      // strokes the outline 5 pixels black and then fills it with c, so the fill covers the inner
      // half of the stroke.
      Graphics g = (Graphics)obj;

      // 2/10/2017 -kludgey- testing the Create path
      var rrect = Create(pt.X, pt.Y, 40, 50, 10, RectangleCorners.TopLeft);
      System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black, 5);
      g.DrawPath(p, rrect);
      SolidBrush b = new SolidBrush(c.ToPlatformColor());
      g.FillPath(b, rrect);

    }

    // +++ 2/10/2017 -Draw shapes to shore up the phsyical space MyRectangle 
    #region

    public static GraphicsPath Create(int x, int y, int width,
                                                    int height, int radius,
                                                    RectangleCorners corners)
    {
      // Precomputed edge positions. For x 0, y 0, width 40, height 50 and radius 10: xw 40, yh 50,
      // xwr 30, yhr 40, xr 10, yr 10, r2 20, xwr2 20 and yhr2 30.
      int xw = x + width;
      int yh = y + height;
      int xwr = xw - radius;
      int yhr = yh - radius;
      int xr = x + radius;
      int yr = y + radius;
      int r2 = radius * 2;
      int xwr2 = xw - r2;
      int yhr2 = yh - r2;

      var p = new GraphicsPath();
      // Builds one figure clockwise from the top-left. Each corner is either a quarter arc inside
      // a 2-radius square or two lines through the square corner. Both forms start and end at the
      // same radius offsets, so the straight edges join either way.
      p.StartFigure();

      //Top Left Corner
      if ((RectangleCorners.TopLeft & corners) == RectangleCorners.TopLeft)
      {
        // The arc starts at 180 degrees (left) and sweeps 90 clockwise to the top; the other
        // corners continue at 270, 0 and 90.
        p.AddArc(x, y, r2, r2, 180f, 90f);
      }
      else
      {
        p.AddLine(x, yr, x, y);
        p.AddLine(x, y, xr, y);
      }

      //Top Edge
      p.AddLine(xr, y, xwr, y);

      //Top Right Corner
      if ((RectangleCorners.TopRight & corners)
        == RectangleCorners.TopRight)
      {
        p.AddArc(xwr2, y, r2, r2, 270f, 90f);
      }
      else
      {
        p.AddLine(xwr, y, xw, y);
        p.AddLine(xw, y, xw, yr);
      }

      //Right Edge
      p.AddLine(xw, yr, xw, yhr);

      //Bottom Right Corner
      if ((RectangleCorners.BottomRight & corners) == RectangleCorners.BottomRight)
      {
        p.AddArc(xwr2, yhr2, r2, r2, 0f, 90f);
      }
      else
      {
        p.AddLine(xw, yhr, xw, yh);
        p.AddLine(xw, yh, xwr, yh);
      }

      //Bottom Edge
      p.AddLine(xwr, yh, xr, yh);

      //Bottom Left Corner
      if ((RectangleCorners.BottomLeft & corners)
        == RectangleCorners.BottomLeft)
      {
        p.AddArc(x, yhr2, r2, r2, 90f, 90f);
      }
      else
      {
        p.AddLine(xr, yh, x, yh);
        p.AddLine(x, yh, x, yhr);
      }

      //Left Edge
      p.AddLine(x, yhr, x, yr);

      // Closing the figure joins the left edge back to the start of the top-left corner.
      p.CloseFigure();
      return p;
    }

    public static GraphicsPath Create(Rectangle rect, int radius,
      RectangleCorners c)
    {
      // Unpacks the rectangle and keeps the chosen corners.
      return Create(rect.X, rect.Y, rect.Width, rect.Height, radius, c);
    }

    public static GraphicsPath Create(int x, int y, int width,
      int height, int radius)
    {
      // Rounds all four corners.
      return Create(x, y, width, height, radius, RectangleCorners.All);
    }

    public static GraphicsPath Create(Rectangle rect, int radius)
    {
      return Create(rect.X, rect.Y, rect.Width, rect.Height, radius);
    }

    public static GraphicsPath Create(int x, int y, int width, int height)
    {
      // Uses a default radius of 5.
      return Create(x, y, width, height, 5);
    }

    public static GraphicsPath Create(Rectangle rect)
    {
      return Create(rect.X, rect.Y, rect.Width, rect.Height);
    }

    /// <summary>
    /// Bit flags tested with &amp; against each corner. All is 15; None makes every corner square.
    /// </summary>
    public enum RectangleCorners
    {
      None = 0x00,
      TopLeft = 0x01,
      TopRight = 0x02,
      BottomLeft = 0x4,
      BottomRight = 0x8,
      All = 0x01 | 0x02 | 0x04 | 0x8,
    };
    #endregion
    // --- end rectangle with round corners

    // ^^^^ physical drawing ^^^^

    #endregion
    #endregion

    private class MyFontStruc_ForDrawing
    {
      /// <summary>
      /// Font file name from FontMgr; HaveFont compares it together with font_size.
      /// </summary>
      public string font_name;
      public int font_size;
      public PrivateFontCollection modernFont;
      public Font font;

      /// <summary>
      /// Loads the .ttf named after the font type from a fixed relative folder and builds a bold
      /// font from the first family at size. If loading fails, the error is only logged: font stays
      /// null, and name and size stay set if the failure came after they were assigned.
      /// </summary>
      public MyFontStruc_ForDrawing(eFontType type, int size)
      {

        try
        {
          string file = FontMgr.GetFont_Name(type);
          if (APP.Debug_ShowFontSize)
          {
            MyDebug.DPrint(Global.sprintf("font file: {0}.ttf   size: {1}", file, size));
          }

          this.font_name = file;
          this.font_size = size;

          this.modernFont = new PrivateFontCollection();
          this.modernFont.AddFontFile("Shared\\zCore\\CoreFonts\\" + font_name + ".ttf");
          this.font = new Font(this.modernFont.Families[0], this.font_size, FontStyle.Bold);
        }
        catch (Exception ex)
        {
          MyDebug.DPrint(Global.sprintf("font file error: {0}         {1}", font_name, ex.Message));
        }

      }
    }

    #region fields

    /// <summary>
    /// Static cache shared by all instances; HaveFont reads it and nothing in this class adds to
    /// it.
    /// </summary>
    private static MyArrayList<MyFontStruc_ForDrawing> font_list = new
      MyArrayList<MyFontStruc_ForDrawing>();

    static public bool doOnce = true;
    #endregion
  }
}
