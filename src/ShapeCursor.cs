/*
 * Ties a hit-test rectangle to an owning shape, with a cursor kind and a corner index. Callers
 * move the rectangle with setRectLoc, test points against it with isIn and print its state with
 * ToString. The cursor kind is held in a get_set wrapper that is created on first use, and both
 * the cursor getter and setcursor go through it. For drawn shapes, ToString also prints the grid
 * coordinates that match the cursor kind.
 */
using DebugStuff;


namespace FenvaTra
{
    //************************************
    //  ShapeCursor -
    //************************************
    public class ShapeCursor
    {
        public MyBase myShape;
        public MyRectangle rect;
        /// <summary>
        /// Not assigned in this class; ToString reads it with ?. so it may be null.
        /// </summary>
        public MyRectangle rect_rotated;

        public int myCorner;
        /// <summary>
        /// Stays null until the first access through _cursor.
        /// </summary>
        private get_set<MyBase.eShapeCursor> ___cursor;

        public ShapeCursor(MyBase owner, MyRectangle r, MyBase.eShapeCursor whatCur, int whichCorner = 0)
        {
            myShape = owner;
            rect = r;
            // Going through setcursor with an empty indent also creates the wrapper here.
            setcursor("", whatCur);
            myCorner = whichCorner;
        }
        /// <summary>
        /// The caller-info parameters are filled in by the compiler and passed to the debug print,
        /// so the trace names the caller that moved the rectangle.
        /// </summary>
        public void setRectLoc(string indent, MyPoint new_loc,
                            [System.Runtime.CompilerServices.CallerMemberName] string m = "",
                            [System.Runtime.CompilerServices.CallerFilePath] string s = "",
                            [System.Runtime.CompilerServices.CallerLineNumber] int n = 0)
        {
            if (APP.Debug_ShowLoc_nodes)
                DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} new_loc: {1}     for     {2}::{3}", indent, new_loc.ToString(), cursor, myShape?.namedPtr), false, m, s, n);
            // A new MyPoint is built from new_loc instead of storing the argument itself.
            rect.loc = new MyPoint(new_loc);
        }
        private get_set<MyBase.eShapeCursor> _cursor => ___cursor == null
        ? (___cursor = new get_set<MyBase.eShapeCursor>(get_set<bool>.kDontDebugThis))
        : ___cursor;

        public MyBase.eShapeCursor cursor => _cursor.get;

        public MyBase.eShapeCursor setcursor(string indent, MyBase.eShapeCursor t) { return _cursor.set(indent, t); }



        public bool isIn(MyPoint pt) { return rect.Is_In(pt); }
        public string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s1 = Global.sprintf("{0}  cursor: {1}",
                                    myShape.namedPtr, cursor.ToString());
            string s2 = Global.sprintf("{0}   rot: {1}",
                                    rect.ToString(), rect_rotated?.ToString());
            // Pads s1 to 61 characters, left-aligned, so the rectangle column lines up from one
            // line to the next.
            sb.AppendFormat("{0,-61} ", s1);
            sb.AppendFormat("{0} ", s2);

            if (myShape is MyDrawnShape)
            {
                MyDrawnShape mShape = myShape as MyDrawnShape;

                // Kinds not listed add nothing; for example, lineEnd appends getGrid_end_X and
                // getGrid_end_Y.
                switch (cursor)
                {
                    case MyBase.eShapeCursor.moveMe_fixed:
                        sb.AppendFormat("    moveMe_fixed grid_x:y  {0}:{1}",
                                        mShape.getGrid_fixed_X, mShape.getGrid_fixed_Y);
                        break;
                    case MyBase.eShapeCursor.lineStart:
                        sb.AppendFormat("    lineStart    grid_x:y  {0}:{1}",
                                        mShape.getGrid_X, mShape.getGrid_Y);
                        break;
                    case MyBase.eShapeCursor.lineEnd:
                        sb.AppendFormat("    lineEnd      grid_x:y  {0}:{1}",
                                        mShape.getGrid_end_X, mShape.getGrid_end_Y);
                        break;
                    case MyBase.eShapeCursor.vertLineTop:
                        sb.AppendFormat("    vertLineTop  grid_x:y  {0}:{1}",
                                        mShape.getGrid_vertLineTop_X, mShape.getGrid_vertLineTop_Y);
                        break;
                    case MyBase.eShapeCursor.vertLineBot:
                        sb.AppendFormat("    vertLineBot  grid_x:y  {0}:{1}",
                                        mShape.getGrid_vertLineBot_X, mShape.getGrid_vertLineBot_Y);
                        break;
                }
            }
            return sb.ToString();
        }
    }

}
