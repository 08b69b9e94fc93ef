

using DebugStuff;

using System.Xml.Serialization;
using System.Diagnostics;  // uses Shared as a namespace & class
#if cPhinix
using TMath;
#endif



namespace FenvaTra
{
    public class ComboBase_Helpers : MyBase
    {
        static int instanceCnt = 2;

        public ComboBase_Helpers(string indent)
            : base(indent, "CBaseHelp", null, false, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
        {
            LB_myInstanceNumber = instanceCnt++;
        }

        static int     kUp { get { return 1; } }
        static int     kDown { get { return 2; } }
        static int     kLeft { get { return 3; } }
        static int     kRight { get { return 4; } }

        public static MyBase findNested_up(string indent, MyBase _this_)
        {
            MyBase left, right, up, down;   //  get's written over a zillion times
            findNested(indent, _this_, kUp, out left, out right, out up, out down);
            return up;
        }

        public static MyBase findNested_down(string indent, MyBase _this_)
        {
            MyBase left, right, up, down;   //  get's written over a zillion times
            findNested(indent, _this_, kDown, out left, out right, out up, out down);
            return down;
        }

        public static MyBase findNested_left(string indent, MyBase _this_)
        {
            MyBase left, right, up, down;   //  get's written over a zillion times
            findNested(indent, _this_, kLeft, out left, out right, out up, out down);
            return left;
        }

        public static MyBase findNested_right(string indent, MyBase _this_)
        {
            MyBase left, right, up, down;   //  get's written over a zillion times
            findNested(indent, _this_, kRight, out left, out right, out up, out down);
            return right;
        }

        private static void findNested(string indent,
                                       MyBase _this_,
                                       int which,
                                       out MyBase left,
                                       out MyBase right,
                                       out MyBase up,
                                       out MyBase down)   //  walks up until it finds 1 or null, writes left, right etc when it find a cursor
        {
            MyBase next = null;

            down = null;
            left = right = up = next;    //  all 4 get written over a zillion times

            for (next = _this_; next != null; next = next._myParent)
            {
               
                if (next is MyFunction ) (next as MyFunction).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MySub      ) (next as MySub     ).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MySup      ) (next as MySup     ).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MySubSup   ) (next as MySubSup  ).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MyUnder    ) (next as MyUnder   ).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MyOver     ) (next as MyOver    ).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MyUnderOver) (next as MyUnderOver).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MyFrac     ) (next as MyFrac    ).getCursorOptions(indent, _this_, out left, out right, out up, out down);
                if (next is MyMroot    ) (next as MyMroot   ).getCursorOptions(indent, _this_, out left, out right, out up, out down);

                if ((which == kUp      ) && (up   != null)) break;
                if ((which == kDown    ) && (down != null)) break;
                if ((which == kLeft    ) && (left != null)) break;
                if ((which == kRight   ) && (right!= null)) break;

                if (next == next._myParent) break;
            }
        }

    #region "Equal Methods"
        public override bool isEqualTo(string indent, MyBase n)
        {
            return true;
        }
        #endregion
    }
}
