/*
 * Lays out the vertical positions of a container's children, turns the lowest extent reached into
 * the height of a page or section, and reads the font, colour and zoom of a child node. Calc_Ys
 * picks a starting Y from the top margin, from the bottom, or centred, according to the
 * orientation. It then writes each child's Y and tracks the lowest extent. Children docked or
 * aligned to the bottom, and stacks drawn on top, are not positioned here and do not count toward
 * that extent.
 */
using DebugStuff;
using System;
using System.Linq;
using System.Windows.Forms;
using static FenvaTra.APP;
using static FenvaTra.MyBase;
using Form = System.Windows.Forms.Form;

namespace FenvaTra
{
  public abstract partial class MyBase : MyUniveralBase
  {
    /// <summary>
    /// Returns false without changing anything when called for a nested stack drawn on top; the
    /// first call is never skipped this way. Only this element's direct children are positioned;
    /// the method does not recurse into them. With no children max_y stays 0, so a page or section
    /// is given height 0.
    /// </summary>
    public bool Calc_Ys(string indent, bool top = true)
    {
      bool debug_this = APP.Debug_Allow_DebugCalcs;

      if (!top)
      {
        if (this.myType.isMyView_Stk)
          if ((this as MyView_Stk).drawOnTop)
          {
            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40}     Skip the calc on this");
            }
            return false;
          }
      }
      else
      {
        top = false;
      }

      int max_y = 0;

      if (this.HasChildren())
      {
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} --------- Calc_Ys enter --------   margins: {myMargins.ToString()}");
        }

        int child_height = this.ChildrenSize_H;
        int starting_y = myMargins.Height;
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} starting_y: {starting_y}   child_height: {child_height}");
        }

        // Slack between the container's own height and the children's combined height; it is
        // negative when the children are taller.
        int y_adjust = (this.myHeight - child_height);
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40}                   child_height: {child_height}   y_adjust: {y_adjust}");
        }

        // Chooses where the first child starts. Example with margin 5, height 100 and children 60
        // (slack 40): top-down starts at 5, bottom-up at 45, and horizontal, which centres, at 25.
        switch (myOrientation)
        {
          case eStkDir.Vert_TopDown:

            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} {myVertAlign}   starting_y: {starting_y}       {myOrientation.ToString()}");
            }

            break;


          case eStkDir.Vert_BotUp:
            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} {myVertAlign}   starting_y: {starting_y}      {myOrientation.ToString()}");
            }

            starting_y += y_adjust;
            break;

          case eStkDir.Horz_LeftRight:
          default:
            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} {myVertAlign}   starting_y: {starting_y}       {myOrientation.ToString()}");
            }

            starting_y += y_adjust / 2;

            break;
        }
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} {myVertAlign}   starting_y: {starting_y}  child_height: {child_height}   y_adjust: {y_adjust}");
        }

        int __y = starting_y;

        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} {myVertAlign}   starting_y: {starting_y}   --------------");
        }

        // A negative slack can pull the start upward; this clamp keeps children from starting
        // above y 0.
        if (__y < 0)
          __y = 0;

        var saveIndent = indent;
        indent += "|   ";
        foreach (MyBase lb in this.ChildListToArray())
        {
          // Bottom-docked, bottom-aligned and draw-on-top children get no Y here and add nothing
          // to max_y.
          if (!lb.isDocked_Bottom &&
            lb.myVertAlign != eVertAlign.Bottom &&
            !(
              (lb is MyView_Stk) &&
              ((lb as MyView_Stk).drawOnTop)
            )
          )
          {
            if (lb is MyPageDiag ||
              lb is MyLogicalDiagBase
            )
            {
              // these should not exist here any more(11/2021)
              if (debug_this)
              {
                MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(lb),-40}  isDocked_Bottom");
              }
            }
            else
            {
              // shifted_Y offsets only this child; __y does not include it, so the offset never
              // pushes later siblings down.
              int adj__y = __y + lb.shifted_Y;
              // Children flagged skipCalc_XY keep their current Y, yet still advance __y and count
              // toward max_y.
              if (!lb.skipCalc_XY)
              {
                lb.myLoc_Y = adj__y;
                if (debug_this)
                {
                  MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(lb),-40}  set myLoc Y   __y: {__y}          this: {Dynamics.NamedPtr(this)}      shifted_Y: {shifted_Y}");
                }

                if (debug_this)
                {
                  MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(lb),-40}  myVertAlign: {lb.myVertAlign.ToString()}    ");
                }
              }

              if (myOrientation == eStkDir.Vert_TopDown || myOrientation == eStkDir.Vert_BotUp)
              {
                MySize mySz = lb.mySize_RO;
                int my_mg = 0;
                // Children that sit between others are followed by the inner margin. The last
                // child gets no trailing margin here; the outer margin is added once after the loop.
                if (lb != this.ChildLast())
                {
                  my_mg = lb._myParent.myInnerMargins.Height;
                }
                else
                {
                  my_mg = 0;
                }

                // Example: margin 5, inner margin 3, and children of height 10 and 20 placed
                // top-down. The first child sits at 5 and __y becomes 18; the second sits at 18
                // and __y becomes 38. max_y ends at 38 + 5 = 43.
                __y += my_mg + mySz.Height;
                max_y = Math.Max(__y, max_y);


                if (debug_this)
                {
                  MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(lb),-40}  set max_y  new __y: {max_y}   {__y}");
                }
              }
              else
              {
                // A horizontal row leaves __y fixed, so every child shares the same Y, and max_y
                // becomes the lowest child bottom taken from its recorded location.
                max_y = Math.Max(lb.myLoc_Copy.Y + lb.myHeight, max_y);
                if (debug_this)
                {
                  MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(lb),-40}B. set max_y    {max_y}    __y: {__y}");
                }
              }
            }
          }
          else
          {
            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(lb),-40}  isDocked_Bottom");
            }
          }
        }
        indent = saveIndent;
        // Adds the outer margin to the running maximum, giving the block its bottom padding.
        max_y += myMargins.Height;

        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} --------------- done ----------------------");
        }
        MyDebug.DoAssert(myHeight != 0, $"must have valid height here");
      }
      // Only pages and sections adopt the computed extent as their height; other containers keep
      // the height they had.
      if (this is MyPage)
      {
        (this as MyPage).Set_Height(indent, max_y);
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} set new h ");
        }
      }

      if (this is MySection)
      {
        (this as MySection).Set_Height(indent, max_y);
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} set new h ");
        }
      }
      return true;
    }

    public string ToString()
    {
      return LB_NamedPtr;
    }

    /// <summary>
    /// Reads font and colour from the node returned by GetChild_myNode; both come back null when
    /// there is no such node.
    /// </summary>
    public FontDef GetChildrenFontStyle(string indent, out MyColor color)
    {
      FontDef f = null;
      color = null;
      MyNode ln = GetChild_myNode();
      if (ln != null)
      {
        f = ln._myFontDef;
        color = ln._myFontColor;
      }
      return f;
    }

    /// <summary>
    /// Falls back to 1.0 when no child node is found.
    /// </summary>
    public float GetChildrenZoomScaler(string indent)
    {
      float zoomScaler = 1.0f;
      MyNode ln = GetChild_myNode();
      if (ln != null)
      {
        zoomScaler = ln._myZoomScaler;
      }

      return zoomScaler;
    }

  }
}
