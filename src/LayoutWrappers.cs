/*
 * Windows Forms wrappers that give a view two rectangles: a software rectangle used for hit
 * testing and the physical Location and Size of a control. SoftLayout keeps the software
 * rectangle. MyScrollWrapper's MyLayoutPhysical writes the panel bounds and its SoftLayout from
 * one rectangle, so the two stay in step. MyView holds static clip stacks shared by all views:
 * clipGraphics pushes a rectangle and narrows the Graphics clip, clearClip pops it and rebuilds
 * the clip, and push/pop_clipGraphics set the whole stack aside for a nested pass. Every MyDevice
 * chooser returns its Windows argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DebugStuff;

namespace FenvaTra
{
    public interface iSoftLayout
    {
        MyPoint myLoc_Copy { get; set; }
        bool Is_In(double x, double y);
        bool Is_In(int x, int y);
        bool IsX_In(double x);
        bool IsY_In(double y);
    } // interface iSoftLayout

    /// <summary>
    /// Keeps a rectangle in a MyRect_LocAndSize with no control behind it; the Is_In tests check
    /// against its edges.
    /// </summary>
    public class SoftLayout : iSoftLayout
    {
        MyRect_LocAndSize _myRectSize;
        public SoftLayout()
        {
            _myRectSize = new MyRect_LocAndSize();
        }
        public MyRectangle myRect
        {
            get
            {
                return _myRectSize.GetCopyOf_myRect();
            }
        }
        
        /// <summary>
        /// Copies the four values one by one, so later changes to the caller's rectangle do not
        /// reach this layout.
        /// </summary>
        public void Set_Soft_myRect(MyRectangle rect)
        {
            _myRectSize.X = rect.X;
            _myRectSize.Y = rect.Y;
            _myRectSize.Width = rect.Width;
            _myRectSize.Height = rect.Height;
        }
        public MySize mySize
        {
            get
            {
                return _myRectSize.mySize;
            }
            set
            {
                // A negative size is reported through the debug log and assertion; the assignment
                // below still runs afterwards.
                if (value.Width < 0 || value.Height < 0)
                {
                    MyDebug.DPrint(Global.sprintf("invalid: {0}", value.ToString()));
                    MyDebug.DoAssert(false, "can't have negative size");
                }
                _myRectSize.Width = value.Width;
                _myRectSize.Height = value.Height;
            }
        }
        public int Radius
        {
            get
            {
                return _myRectSize.myRadius;
            }
            set
            {
                _myRectSize.myRadius = value;
            }
        }
        public MyPoint myLoc_Copy
        {
            get
            {
                return _myRectSize.myLoc;
            }
            set
            {
                _myRectSize.X = value.X;
                _myRectSize.Y = value.Y;
            }
        }
        /// <summary>
        /// A point is inside only when both axis tests pass; the int overload reaches the same
        /// double tests through implicit conversion.
        /// </summary>
        public bool Is_In(double x, double y)
        {
            return (IsX_In(x) && IsY_In(y));
        }
        public bool Is_In(int x, int y)
        {
            return (IsX_In(x) && IsY_In(y));
        }
        /// <summary>
        /// Both edges are inclusive: with X = 10 and Width = 5, every x from 10 through 15 passes,
        /// so a point on the shared edge of two touching rectangles is inside both.
        /// </summary>
        public bool IsX_In(double x)
        {
            return((x >= _myRectSize.X) &&
                    (x <= (_myRectSize.X + _myRectSize.Width)));
        }
        public bool IsY_In(double y)
        {
            return ((y >= _myRectSize.Y) &&
                    (y <= (_myRectSize.Y + _myRectSize.Height)));
        }
        public void Soft_MyLayout(string indent, MyRectangle rect, MyBase obj = null)
        {
            MyDebug.DPrint(Global.sprintf("{0}{1}   -------{2}---{3}---", indent, Dynamics.NamedPtr(obj), rect.ToString(), this.GetHashCode()));
            {
            _myRectSize.X = rect.X; _myRectSize.Y = rect.Y;
            _myRectSize.Width = rect.Width; _myRectSize.Height = rect.Height;
            }
        }
    } // class SoftLayout

    public class MyView : System.Windows.Forms.Panel
    {
        /// <summary>
        /// These stacks are static, so every MyView shares one set. ClipStack and ClipMB_Stack run
        /// in parallel: the rectangle at each index belongs to the owner at the same index.
        /// </summary>
        private static MyLinkedList<MyRectangle> ClipStack = new MyLinkedList<MyRectangle>("");
        private static MyLinkedList<MyBase> ClipMB_Stack = new MyLinkedList<MyBase>("");
        private static MyLinkedList<MyRectangle> saved_ClipStack = new MyLinkedList<MyRectangle>("");
        private static MyLinkedList<MyBase> saved_ClipMB_Stack = new MyLinkedList<MyBase>("");

        /// <summary>
        /// Inside MyView, these private new members hide Control.Width and Height and read as 0.
        /// Code outside still reaches the Control properties, and EditorBrowsable keeps these
        /// members out of editor member lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private new double Width { get { return 0; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        private new double Height { get { return 0; } }
        public MyView()
        {
            HScroll = false;
            VScroll = false; ;
        }

        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            MyDebug.DPrint_Output(Global.sprintf("PreProcessMessage"));
            return base.PreProcessMessage(ref msg);
        }
        
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            MyDebug.DPrint_Output(Global.sprintf("OnKeyPress"));
            base.OnKeyPress(e);
            Text = base.Text;
        }

        /// <summary>
        /// Multiplies a scale onto the Graphics transform only when a factor differs from 1. If g
        /// is not a Graphics, the null dereference is caught and logged, and drawing goes on
        /// unscaled.
        /// </summary>
        public static void scaleGraphics(object g, float scale_factor_x, float scale_factor_y)
        {
            try
            {
                if (scale_factor_x != 1.0f || scale_factor_y != 1.0f) 
                {
                    System.Drawing.Graphics g1 = g as System.Drawing.Graphics;
                    g1.ScaleTransform(scale_factor_x, scale_factor_y);
                }
            }
            catch (Exception ex)
            {
                Global.DumpException(ex, "");
                MyDebug.DPrint(Global.sprintf("unknown reason"));
            }
        }
        /// <summary>
        /// ResetTransform restores the identity transform, which drops any translation as well as
        /// the scale. Pass the same factors given to scaleGraphics, because factors of 1 skip the
        /// reset. There is no try here, so a g that is not a Graphics throws InvalidCastException.
        /// </summary>
        public static void clearScaleGraphics(object g, float scale_factor_x, float scale_factor_y)
        {
            if (scale_factor_x != 1.0f || scale_factor_y != 1.0f) 
            {
                MyDebug.DPrint(Global.sprintf("scale_factor_x:y  {0}:{1}", scale_factor_x, scale_factor_y));
                System.Drawing.Graphics g1 = (System.Drawing.Graphics)g;
                g1.ResetTransform();
            }
        }
        /// <summary>
        /// Moves the live stacks into the saved slots and starts empty ones for a nested pass. Only
        /// one level is held, so a second push before pop replaces the saved stacks.
        /// </summary>
        public static void push_clipGraphics(string indent, object g)
        {
            saved_ClipStack = ClipStack;
            ClipStack = new MyLinkedList<MyRectangle>("");
            saved_ClipMB_Stack = ClipMB_Stack;
            ClipMB_Stack= new MyLinkedList<MyBase>("");
        }
        /// <summary>
        /// Puts back the stacks that push_clipGraphics moved to the saved slots.
        /// </summary>
        public static void pop_clipGraphics(string indent, object g)
        {
            ClipStack = saved_ClipStack;
            saved_ClipStack = new MyLinkedList<MyRectangle>("");
            ClipMB_Stack = saved_ClipMB_Stack;
            saved_ClipMB_Stack = new MyLinkedList<MyBase>("");
        }
        /// <summary>
        /// Returns false without touching the clip when rect is null or default-sized. Otherwise it
        /// records rect with its owner and intersects the current clip with it, so nested calls
        /// narrow the clip step by step. Each successful call pairs with one clearClip, made in
        /// reverse order.
        /// </summary>
        public static bool clipGraphics(string indent, object g, MyRectangle rect, MyBase ldb)
        {
            bool ret = true;
            if (rect == null || rect.isDefaultSize()) 
            {
                MyDebug.DPrint_Output(Global.sprintf("Must have valid rectangle here: " + ldb.ToString()));
                return false;
            }
            System.Drawing.Graphics g1 = (System.Drawing.Graphics)g;
            try
            {
                ClipStack.Add(rect);
                ClipMB_Stack.Add(ldb);
            }
            catch (Exception ex)
            {
                // An exception while recording is swallowed, so the clip is still applied and the
                // redraw goes on.
                MyDebug.DPrint_eyeCatcher("don't kill the whole redraw for one screwed up piece");
                APP.DoNothing(ex);
            }
            g1.SetClip(new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width, rect.Height), System.Drawing.Drawing2D.CombineMode.Intersect);
            return ret;
        }
        /// <summary>
        /// Undoes the latest clipGraphics: the clip is reset to unbounded, the top rectangle and
        /// owner are popped, and the remaining rectangles are intersected again from the bottom up.
        /// With A, B, C stacked, the clip ends as A ∩ B; with one entry it ends unbounded. Any clip
        /// not on the stack is lost, and an exception leaves the clip as far as it got.
        /// </summary>
        public static void clearClip(string indent, object g, MyRectangle rect_org, MyBase ldb)
        {
            try
            {
                System.Drawing.Graphics g1 = (System.Drawing.Graphics)g;
                g1.ResetClip();
                MyRectangle rect = ClipStack.Last();
                MyBase ldb1 = ClipMB_Stack.Last();
                ClipStack.Remove(rect);
                ClipMB_Stack.Remove(ldb1);
                int count = ClipStack.Count;
                for (int ii = 0; ii < count; ii++)
                {
                    rect = ClipStack.AtIndex(ii);
                    ldb1 = ClipMB_Stack.AtIndex(ii);
                    g1.SetClip(rect.Platform_rect(), System.Drawing.Drawing2D.CombineMode.Intersect);
                }
            }
            catch (Exception ex)
            {
                APP.DoNothing(ex);
            }
        }
    } // class MyView

    public class MyPhysViewWrapper : MyView
    {
        public int _viewInstanceNumber; public static int GlobalViewCount;
        public MyPhysViewWrapper(string name, MySize size)
        {
            // Post-increment numbers views from 0 in creation order, and the static count holds
            // how many have been created.
            _viewInstanceNumber = GlobalViewCount++;
        }
        public void MyLayoutPhysical(string indent, MyRectangle rect)
        {
            // A width of exactly 1 fails the assertion as not an actual size; the control is still
            // moved and sized afterwards.
            MyDebug.DoAssert(!(rect.ToSize().Width == 1), "Must have actual size here");
            MyDebug.DPrint(Global.sprintf("{0}{1}   {2}", indent, Dynamics.NamedPtr_rect(this), rect.ToString()));
            {
                this.Location = new System.Drawing.Point(rect.X, rect.Y);
                this.Size = new System.Drawing.Size(rect.Width, rect.Height);
            }
        }
    } // class MyPhysView

    /// <summary>
    /// Panel that answers iSoftLayout by forwarding to its private SoftLayout, so hit tests use the
    /// software rectangle rather than the control bounds.
    /// </summary>
    public class MyScrollWrapper : System.Windows.Forms.Panel, iSoftLayout 
    {
        public static int GlobalInstanceCount;
        public int _myInstanceNumber;
        private SoftLayout phys = new SoftLayout();
        public MyScrollWrapper()
        {
            this.MouseDown += TestMouseDown;
            this.Enabled = true;
        }

        private void TestMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MyDebug.DPrint(Global.sprintf("here::::::::::::::::::::::::::::::::::::::::::"));
        }
        /// <summary>
        /// Returns without calling base.OnMouseClick, so MouseClick handlers on this panel are not
        /// raised; MouseDown still reaches TestMouseDown.
        /// </summary>
        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            MyDebug.DPrint(Global.sprintf("here::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::"));
            return;
        }

        //iSoftLayout
        public MyRectangle myRect { get { return phys.myRect; } }

        public MySize mySize { get { return phys.mySize; } set { phys.mySize.SetWidth(value.Width, "SM: ", this); phys.mySize.SetHeight(value.Height, "SM: ", this); } }
        public MyPoint myLoc_Copy { get { return phys.myLoc_Copy; } set { phys.myLoc_Copy.X = value.X; phys.myLoc_Copy.Y = value.Y; } }
        public bool Is_In(double x, double y) { return phys.Is_In(x, y); }
        public bool Is_In(int x, int y) { return phys.Is_In(x, y); }
        public bool IsX_In(double x) { return phys.IsX_In(x); ; }
        public bool IsY_In(double y) { return phys.IsY_In(y); ; }
        /// <summary>
        /// Sets the control bounds first and then the software rectangle, both from one rect, so
        /// position and hit tests agree. Setting Location or Size alone leaves the software
        /// rectangle behind.
        /// </summary>
        public void MyLayoutPhysical(string indent, MyRectangle rect, MyBase obj = null)
        {
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}SetLayoutBounds: {1}   {2}", indent, Dynamics.NamedPtr_rect(this), rect.ToString()));
            {
                this.Location = new System.Drawing.Point(rect.X, rect.Y);
                this.Size = new System.Drawing.Size(rect.Width, rect.Height);
            }
            phys.Soft_MyLayout(indent, rect, obj);
        }
    } // class MyScrollView

    /// <summary>
    /// Holds the release, press and pan callbacks of a touchable item; each callback takes the
    /// touched object and returns eKeyBehavior flags.
    /// </summary>
    public class MyTouches
    {
        public Func<object, eKeyBehavior> onUp;
        public Func<object, eKeyBehavior> onDown;
        public Func<object, eKeyBehavior> onPanning;
        public bool Repeatable;
        public MyTouches(Func<object, eKeyBehavior> up, Func<object, eKeyBehavior> down, bool repeatable)
        {
            // A missing release handler becomes APP.DoNothing and a missing press handler becomes
            // MyButton.Button_Down, so in both constructors onUp and onDown are set.
            if (up == null) { up = APP.DoNothing; }
            if (down == null) { down = MyButton.Button_Down; }
            if (onPanning == null) { onPanning = APP.DoNothing; }
            onUp = up;
            onDown = down;
            Repeatable = repeatable;
        }
        public MyTouches(Func<object, eKeyBehavior> up = null, Func<object, eKeyBehavior> down = null, Func<object, eKeyBehavior> pan = null)
        {
            if (down == null) { down = MyButton.Button_Down; }
            if (up == null) { up = APP.DoNothing; }
            if (onPanning == null) { onPanning = APP.DoNothing; }
            onUp = up;
            onDown = down;
            onPanning = pan;
        }
        public string ToString()
        {
            if (onUp != null) return onUp.ToString();
            else return "no-OnUp-Method";
        }
    } // class MyTouches

    public class Misc_Veneer
    {
        public static void test(string filename)
        {
            
        }
    } // class Misc_veneer

    public static class MyDevice
    {
        /// <summary>
        /// Each OnPlatform overload returns its _Win argument and does not read the other platform
        /// values.
        /// </summary>
        public static T OnPlatform<T>(T _IOS, T _IOSt, T _Drd, T _Mac, T _Win, T _Lnx)
        {
            T _ret = _Win;

            return _ret;
        }
        public static T OnPlatform<T>(T _IOS, T _Drd, T _Mac, T _Win)
        {
            T _ret = _Win;

            return _ret;
        }
        public static int OnPlatform_tab(int _IOS, int _IOS_tab, int _Drd, int _Mac, int _Win)
        {
            int _ret;
            _ret = _Win;
            _ret = SysConst.SystemScaler(_ret);
            return _ret;
        }
        /// <summary>
        /// Scales the Windows value and keeps it no smaller than _Win_min. If _Win = 10 scales to 8
        /// and _Win_min = 12, the result is 12.
        /// </summary>
        public static int OnPlatform_min(int _IOS, int _IOS_tab, int _Drd, int _Mac, int _Win, int _Win_min)
        {
            int _ret;
            _ret = _Win;
            _ret = Math.Max(_Win_min, SysConst.SystemScaler(_ret));
            return _ret;
        }
        public static int OnPlatform_noScale(int _IOS, int _IOS_tab, int _Drd, int _Mac, int _Win)
        {
            int _ret;
            _ret = _Win;
            return _ret;
        }

        public static float OnPlatform_float(float _IOS, float _IOS_tab, float _Drd, float _Mac, float _Win)
        {
            float _ret;
            _ret = _Win;
            _ret = SysConst.SystemScaler(_ret);
            return _ret;
        }
        /// <summary>
        /// A call with exactly five ints binds to the five-parameter OnPlatform_tab above, because
        /// C# prefers the overload that needs no default argument. This overload is reached only
        /// when _Drd_tab is passed.
        /// </summary>
        public static int OnPlatform_tab(int _IOS, int _IOS_tab, int _Drd, int _Mac, int _Win, int _Drd_tab = -1)
        {
            int _ret;
            _ret = _Win;
            _ret = SysConst.SystemScaler(_ret);
            return _ret;
        }
    } // class MyDevice
} // namespace
