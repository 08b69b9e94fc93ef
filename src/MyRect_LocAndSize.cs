/*
 * Holds a rectangle as a location, a size and a corner radius, exposing X, Y, Width and Height
 * through the point and size and copying them into a MyRectangle on request. my_r is a plain
 * integer rectangle with inclusive right and bottom edges, used for an overlap test.
 */
namespace FenvaTra
{
    public class MyRect_LocAndSize
    {
        private MyPoint ___myLoc;
        public MyPoint myLoc
        {
            get
            {
                return this.___myLoc;
            }

            set
            {
                this.___myLoc = value;
            }
        }

        public MySize mySize;
        public int myRadius;


        public MyRect_LocAndSize()
        {
            myLoc = new MyPoint();
            mySize = new MySize();
            myRadius = 0;
        }

        /// <summary>
        /// Builds a new MyRectangle from the location, size and radius, with the radius applied to
        /// all corners.
        /// </summary>
        public MyRectangle GetCopyOf_myRect()
        {
            return new MyRectangle(myLoc, mySize, myRadius, (int)MyRectangle.eWhichCorners.All);
        }

        /// <summary>
        /// Width and Height write through SetWidth and SetHeight on mySize, passing an empty
        /// string.
        /// </summary>
        public int Width
        {
            get
            {
                return mySize.Width;
            }
            set
            {
                mySize.SetWidth(value, "");
            }
        }
        public int Height
        {
            get
            {
                return mySize.Height;
            }
            set
            {
                mySize.SetHeight(value, "");
            }
        }
        public int X
        {
            get
            {
                return myLoc.X;
            }
            set
            {
                myLoc.X = value;
            }
        }
        public int Y
        {
            get
            {
                return myLoc.Y;
            }
            set
            {
                myLoc.Y = value;
            }
        }
    }

    public class my_r
    {
        public int X;
        public int Y;
        public int Width;
        public int ___Height;
        public int Height;


        /// <summary>
        /// Inclusive right edge: X 10 with Width 5 gives 14.
        /// </summary>
        public int right
        {
            get
            {
                return X + Width - 1;
            }
        }

        /// <summary>
        /// Inclusive bottom edge computed from Height; ___Height takes no part in it.
        /// </summary>
        public int bottom
        {
            get
            {
                return (Y + this.Height - 1);
            }
        }

        /// <summary>
        /// Overlap test on inclusive edges: a shared single column counts as intersecting, while
        /// this rectangle ending at 14 and r starting at 15 do not.
        /// </summary>
        public bool IntersectsWith(my_r r)
        {
            if (X <= r.right &&
                right >= r.X &&
                Y <= r.bottom &&
                bottom >= r.Y)
            {
                return true;
            }
            return false;
        }
    }
}
