/*
 * A window that keeps one other form sized to itself: on each size change, when APP.isWin is set,
 * it resizes the form returned by MyForms.getTopInstance, its panels and its layout to the main
 * window's padded size. MyWidth and MyHeight derive that size from APP._myMainWindow, so they
 * depend on that field being set.
 */
using System;

using System.Windows.Forms;
using System.Windows;

using Microsoft.VisualBasic.ApplicationServices;


using DebugStuff;   ///?? no other dependencies

using FenvaTra;




namespace FenvaTra {
    public class MyMainWindow : Form
    {
        public MyMainWindow()
        {
            // All three handlers are attached here, so subclasses and callers get them without
            // further setup.
            this.SizeChanged += new System.EventHandler(MyMainWindow_SzChanged);
            this.FormClosing += new FormClosingEventHandler(MyMainWindow_FormClosing);
            this.Load += new System.EventHandler(MyMainWindow_Load);
        }

        public static int MyWidth
            /// Applied decorator 20 px to each side to hide side window boarders to MyMainWindow initialisation. 
        {
            get
            {
                // If APP._myMainWindow is null, w is null and w.Value throws
                // InvalidOperationException. Example: width 800 gives 820.
                int? w = APP._myMainWindow?.Width;
                return w.Value + 20;
            }
        }

        public static int MyHeight
            /** Applied decorator 40 px to bottom of window to hide window boarder at MyMainWindow initialization.
            */
        {
            get
            {
                // Same null behaviour as MyWidth; a height of 600 gives 640.
                int? h = APP._myMainWindow?.Height;
                return h.Value + 40;
            }
        }

        internal void myKeyUp(KeyEventArgs e)
        {
            // Raises this form's KeyUp event from outside the class, using the key data the caller
            // supplies.
            base.OnKeyUp(e);
        }

        private void MyMainWindow_Load(object sender, EventArgs e)
        {
        }

        private void MyMainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyDebug.DPrint(Global.sprintf("here"));
        }

        private void MyMainWindow_SzChanged(object sender, EventArgs e)
        {
            var whereAt = "Sz: ";

            MyDebug.DPrint(Global.sprintf("changed to  {0}:{1}", MyMainWindow.MyWidth, MyMainWindow.MyHeight));


            if (APP.isWin)
            {
                var myForm = MyForms.getTopInstance("");

                if (myForm != null)
                {
                    // Resizing goes ahead only when the form is initialized and is the same
                    // instance as Form_Waiting._this_.
                    if (myForm.this_IsInitialized && object.ReferenceEquals(myForm, MyForms.Form_Waiting._this_))
                    {
                        if (MyForms.Form_Waiting._this_ != null)
                        {
                            myForm.set_W(MyWidth);
                            myForm.set_H(MyHeight);

                            myForm._myMainPnl?.set_WH(MyWidth, MyHeight);

                            if (myForm.theType != MyForms.eForms.eForm_Waiting)
                            {
                                myForm._myContentPnlBrdr?.set_WH(MyWidth, MyHeight);
                                myForm._myContentPnl?.set_WH(MyWidth, MyHeight);
                            }

                            // Runs after all sizes are set, so the recalculation sees the new
                            // width and height.
                            myForm.CalcFormSizes(whereAt, 0);
                        }
                    }
                }
            }
        }

        public MySize MyMargins = new MySize(10, 0);
    }

}
