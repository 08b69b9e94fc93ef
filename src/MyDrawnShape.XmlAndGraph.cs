/*
 * Wraps a graph equation held by a drawn shape. It exposes the equation box's XML, colour index
 * and line-thickness index, and writes them out as XML fragments. CalcGraph turns the shape's
 * equations into plotted point lists and sets the owning shape's NeedLogin flag when variables
 * cannot be resolved.
 */
using DebugStuff;
using System;
using static FenvaTra.MyDrawnShape;
using System.Linq;

namespace FenvaTra
{
  public partial class MyDrawnShape : MyStack
  {
    
    
    public partial class MyGraphEq
      {
      /// <summary>
      /// Line point pairs filled by CalcGraph; the setter stores whatever it is given, including
      /// null.
      /// </summary>
      public MyArrayList<MyBase.PointPair> linePts
        {
        get { return this.__linePts; }

        set
          {
          if ( value != null )
            {
            var cnt = value.Count;
            }

          this.__linePts = value;
          }
        }

      /// <summary>
      /// Point pairs from getGraphPoints' out parameter; every assignment, null included, is logged
      /// under the points tag before it is stored.
      /// </summary>
      public MyArrayList<MyBase.PointPair> points
        {
      get { return this.__points; }

        set
          {
          if ( value != null )
            {
            MyDebug.DPrint_whereFrom( Global.sprintf( "set points: {0}", value.Count ), false, "points" );
            }
          else
            {
            MyDebug.DPrint_whereFrom( Global.sprintf( "set points: null" ), false, "points" );
            }

      this.__points = value;
          }
        }

      public string eq_xml
      {
        get
        {
          // With no equation box, or when the first child's XML fails APP.isValid, the result is
          // an empty string, so getXml still writes an empty eq_xml element.
          if ( this.eq_box != null )
            {
            string _eq_xml_ = this.eq_box.ChildFirst().getXml( "" );
            if ( APP.isValid( _eq_xml_ ) ) return this.eq_box.ChildFirst().getXml( "" );
            }
          return "";
        }
      }
      public int color
        {
        get 
          {
          if ( this.eq_box != null )
            return this.eq_box.curLine_ColorNum;
          else
            return 1; 
          }
        set
          {
          int _color = value;
          // Out-of-range values fall back to 0: for example -2, or any value equal to or above
          // ShapeColorList.Length, becomes 0, while 1 up to Length-1 is kept.
          if ( _color <= 0 || _color >= ShapeColorList.Length ) _color = 0;
          if ( this.eq_box != null )
            this.eq_box.curLine_ColorNum = _color;  
          }
        }
      public int line
        {
        get 
          {
          if ( this.eq_box != null )
            return this.eq_box.curLine_ThickNum;
          else
            return 1; 
          }
        set
          {
          int _line = value;
          // As with color, 0 or less, or at least numberOfThickness, is stored as 0.
          if ( _line <= 0 || _line >= numberOfThickness ) _line = 0;
          if ( this.eq_box != null )
            this.eq_box.curLine_ThickNum = _line;
          }
        }
      public MyDrawnShape eq_box
        {
        get { return ___eq_box; }
        set { ___eq_box = value; }
        }

      /// <summary>
      /// Writes three sibling elements, eq_xml, color and line, with no enclosing root, so a caller
      /// must wrap or embed the fragment.
      /// </summary>
      public string getXml()
        {
        return Global.sprintf( "<eq_xml>{0}</eq_xml><color>{1}</color><line>{2}</line>",
                 this.eq_xml, this.color, this.line
                    );
        }
      public string ToString()
        {
        // Here the equations only feed the debug text; ?. keeps a null list from throwing.
        MyLinkedList<string> the_equations = equations( "", out bool unable_to_resolve_variables );
        string un_res_v = "";
        if ( unable_to_resolve_variables ) un_res_v = "connect_attempt_failed";
        return Global.sprintf( "eq: {0}   {1}   color: {2}  line: {3}   eq_xml: {4}",
             the_equations?.First(), un_res_v, this.color.ToString(), this.line, this.eq_xml
                    );
        }
      public void CalcGraph( string indent )
        {
        // Cleared first so the flag reflects only this calculation; it ends true only when
        // equations reports unresolved variables.
        myShape.NeedLogin = false;

        var the_equations = equations( indent, out bool unable_to_resolve_variables );
        if ( unable_to_resolve_variables )
          {
          myShape.NeedLogin = true;
          DebugStuff.MyDebug.DPrint( Global.sprintf( "{0} this.myShape: {1}       this.myShape.NeedLogin",
             indent, myShape.namedPtr ) );
          }

        // A zero grid end X skips plotting, so linePts and points keep their earlier values.
        if ( myShape.getGrid_end_X != 0 )
          {
          DebugStuff.MyDebug.DPrint( Global.sprintf( "{0} the_equations.Count: {1}",
                                 indent, the_equations.Count ) );
          var the_points = MyBase.getGraphPoints( indent, this.myShape, the_equations,
            this.myShape.myRect.Center, new MyPoint(), out MyArrayList<MyBase.PointPair> points_out );
          // Cleared after the points are computed, so the next evaluation does not see the
          // variables set here.
          MyEquation.clearVariables();

          linePts = the_points; // set this first.
          points = points_out;
          if ( points != null )
            {
            DebugStuff.MyDebug.DPrint( Global.sprintf( "{0} this.points.Count: {1}",
                   indent, this.points.Count ) );
            }
          }

        }
      }

    //- - - -
    public class Color_Ent
      {
      public MyColor color = null;
      public ML.EntityPair ent = null;
      public Color_Ent( MyColor _color, ML.EntityPair _ent )
        {
        color = _color;
        ent = _ent;
        }
      }
    //- - - -

    }


}
