/*
 * Defines the panel, label and button controls used by the forms. A panel can lay out an optional
 * label panel above a list view and hide a keypad group. It also routes left mouse-ups that miss
 * its children to MyForms.Panel_Clicked, closes its form on Escape, and queues dropped files as a
 * to-do. When painting, a panel on a Form_Waiting draws an icon in place of normal drawing, and a
 * spinner panel draws a rotating red line. A button shows its content through a view stack (myVS)
 * built from an icon, text, or a check box plus text. A label is a button built with isFormsLabel
 * set. Check boxes are redrawn by flipping the stored state and rebuilding the stack, so callers
 * set the opposite value first and then call toggleCheckState to end on the state they want.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Diagnostics.Eventing.Reader;
using static FenvaTra.MyForms;
using DebugStuff;






namespace FenvaTra
{
    public partial class MyForms
    {


       









        public partial class MyControl_Panel : MyControl_BitMap
        {
            /// <summary>
            /// Clears this panel's view controls and adds the optional label panel at the top. It
            /// then adds a new list view for myLogicalListView that fills the rest of the height.
            /// The list view is returned so the caller can fill and track it.
            /// </summary>
            public MyControl_ListView putList_etc_InPanel(string indent, MyControl_Panel label_pnl = null)
            {
                DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1}   {2}",
                    indent,
                    NamedPtr,
                    this.myRect?.ToString()));

                // With no label panel this default rectangle is used, so the list's top comes from
                // its Bottom alone.
                MyRectangle myRect2 = new MyRectangle();
                if (label_pnl != null)
                {
                    // Only the label panel's size is used; its position is taken as the panel's
                    // top-left corner.
                    myRect2 = new MyRectangle(0, 0, label_pnl.mySize);
                    DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} label_pnl: {1}  rect: {2}",
                    indent,
                    label_pnl.NamedPtr,
                    myRect2.ToString()));

                 
                }

                // Clearing happens before anything is added, so the label panel and list are the
                // children this call places.
                clearViewControls(indent, this);
                int x = 0;
                // The list starts one pixel below the label area.
                int y = myRect2.Bottom + 1;
                int w = myW;
                // The list takes whatever height is left. For example, if myRect2.Bottom is 40 and
                // myH is 500, then y is 41 and h is 459.
                int h = myH - y;

                // Add the Logical List to its own Panel, then outside the View.

                MyControl_ListView mylist = new MyControl_ListView(indent, myLogicalListView);
                mylist.myRect = new MyRectangle(x, y, w, h);

                // The panel and the list share the list background color so the gap row under the
                // label matches.
                this.myBackColor = SysConst.kList_BackColor;
                mylist.myBackColor = SysConst.kList_BackColor;

                if (label_pnl != null)
                {
                    addControl(indent, this, label_pnl);
                }

                addControl(indent, this, mylist);

                // The order matters: the panel is raised and shown first, then the list, then the
                // label panel last, so the label ends above the list in z-order. Each bringToFront
                // also makes its control visible.
                this.bringToFront(indent, "");
                mylist.bringToFront(indent, "");
                label_pnl?.bringToFront(indent, "");

                return mylist;
            }


            /// <summary>
            /// Gives the label panel and label the full panel width and lbl_H height at the top,
            /// then paints both with the list background. It hides the keypad group only when a
            /// keypad panel is passed. Each control argument may be null and is then skipped.
            /// </summary>
            public void calcLabelAndKeypad(string indent,
                int lbl_H,
                MyControl_Panel _ListLblPnl = null,
                MyControl_Label _ListLbl = null,
                MyControl_Panel _KeypadPnl = null,
                MyControl_Button _UpBut = null,
                MyControl_Button _DownBut = null,
                MyControl_Button _BackspaceBut = null,
                MyControl_Button _EnterBut = null)
            {
                if (_ListLblPnl != null)
                {
                    int x = 0;
                    int y = 0;
                    int w = myW;
                    int h = lbl_H;
                    _ListLblPnl.myRect = new MyRectangle(x, y, w, h);
                    // The label gets a rectangle only when its panel is also given, and it
                    // receives the same rectangle as that panel.
                    if (_ListLbl != null)
                    {
                        _ListLbl.myRect = new MyRectangle(x, y, w, h);
                    }
                }

                if (_ListLblPnl != null)
                {
                    _ListLblPnl.myBackColor = SysConst.kList_BackColor;
                }
                if (_ListLbl != null)
                {
                    _ListLbl.myBackColor = SysConst.kList_BackColor;
                }

                // The four buttons are hidden only inside this branch, so passing buttons without
                // a keypad panel leaves them untouched.
                if (_KeypadPnl != null)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} Turn Off keypad", indent));

                    _KeypadPnl?.setVisible(indent, false);
                    _BackspaceBut?.setVisible(indent, false);
                    _UpBut?.setVisible(indent, false);
                    _DownBut?.setVisible(indent, false);
                    _EnterBut?.setVisible(indent, false);
                    return;
                }
            }

            public void setNamedPtr_extra(string name)
            {
                this.___NamedPtr_extra = name;
            }

            /// <summary>
            /// A plain panel starts with an empty rectangle owned by itself. AllowDrop must be true
            /// for the panel to receive DragDrop events.
            /// </summary>
            public MyControl_Panel(string indent) : base(indent)
            {
                myRect = new MyRectangle();
                myRect.owner = this;
                this.MouseUp += new MouseEventHandler(this.Panel_MouseUp);

                this.AllowDrop = true;
                this.DragDrop += new DragEventHandler(this.MyControl_Panel_DragDrop);
                return;
            }

            /// <summary>
            /// Reacts only to the left button. A release over a child control is ignored. Otherwise
            /// the original sender and event args are forwarded to MyForms.Panel_Clicked.
            /// Exceptions are logged and not rethrown, so a failure does not leave the event
            /// handler.
            /// </summary>
            private void Panel_MouseUp(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return; // only left button
                }

                string indent = "Pn->>>: ";
                try
                {
                    // MouseEventArgs.Location is relative to this panel's client area, which is
                    // the frame isOverChild is given.
                    MyPoint pt = new MyPoint(e.Location.X, e.Location.Y);
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}   {1}", indent, pt.ToString()));

                    if (isOverChild(indent, pt, this))
                    {
                        DebugStuff.MyDebug.DPrint(Global.sprintf("{0} {1}     {2}  ignore touch", indent, NamedPtr, pt.ToString()));
                        return;
                    }


                    MyForms.Panel_Clicked(sender, e);
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);

                }
            }

            /// <summary>
            /// On a Form_Waiting the panel draws only the icon, sized to the panel. On a Form_Home
            /// it raises the back button on every paint. A spinner panel advances and draws its
            /// rotated line. base.OnPaint runs afterwards even if an exception was logged, except
            /// on the Form_Waiting path, which returns first.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                string indent = ">>>>>>: ";
                try
                {
                    if (myForm is Form_Waiting)
                    {
                        if (APP.Debug_Paint)
                        {
                            DebugStuff.MyDebug.DPrint_Output(Global.sprintf("{0} this: {1} {2}:{3} ",
                               indent,
                               NamedPtr,
                               myW, myH));
                        }
                        // The first debug line reports the panel size and this one reports the
                        // clip rectangle, so partial repaints can be told apart from full ones.
                        if (APP.Debug_Paint)
                        {
                            DebugStuff.MyDebug.DPrint_Output(Global.sprintf("{0} this: {1} {2}:{3} ",
                              indent,
                              NamedPtr,
                              e.ClipRectangle.Width, e.ClipRectangle.Height));
                        }
                        MyBase.Renderer_DrawTMA_icon(indent, e.Graphics, myW, myH);
                        // Returning here skips base.OnPaint for waiting forms.
                        return;
                    }
                    else if (this.myForm is Form_Home)
                    {
                        ((Form_Home)this.myForm)._myBackBut.BringToFront();
                    }
                    if (this.isSpinner)
                    {
                        DebugStuff.MyDebug.DPrint(Global.sprintf("OnPaint Spinner: {0} ",
                            rotateAngle));
                        this.rotateAngle = this.rotateAngle + 10;
                        // The origin is moved to the panel centre before rotating, so the line
                        // pivots about the centre. A 200 by 100 panel pivots at (100, 50).
                        e.Graphics.TranslateTransform((float)(this.Width / 2), (float)(this.Height / 2));
                        e.Graphics.RotateTransform((float)this.rotateAngle);
                        Pen p4 = new Pen(Color.Red, 10);
                        // The line is drawn from the centre toward (400, 400) in the rotated
                        // frame, with a pen 10 pixels wide.
                        e.Graphics.DrawLine(p4, new Point(0, 0), new Point(400, 400));
                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
                base.OnPaint(e);
            }

            /// <summary>
            /// Stores the starting angle for spinner painting. A non-zero angle turns on user
            /// painting, redraw on resize and double buffering. Zero leaves the current styles as
            /// they are and does not turn them off.
            /// </summary>
            public void setRotateTo(int angle)
            {
                rotateAngle = angle;
                if (angle != 0)
                {
                    this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                }
            }
            /// <summary>
            /// Key-down events reach base.OnKeyDown, and so the KeyDown subscribers, only while the
            /// panel has a form.
            /// </summary>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                string indent = "PnKd->>>: ";
                try
                {
                    if (this.myForm != null)
                    {
                        DebugStuff.MyDebug.DPrint_Output(Global.sprintf("{0}got keyDown: {1}   {2}",
                            indent,
                            e.KeyCode, this.myForm?.GetHashCode().ToString() ?? "null-form"));

                        base.OnKeyDown(e);
                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
            }
            /// <summary>
            /// Escape closes the panel's form through CloseForm_DoPop with the form's type and is
            /// not passed to base.OnKeyUp, so KeyUp subscribers never see it. Other keys go to base
            /// only while a form is set.
            /// </summary>
            protected override void OnKeyUp(KeyEventArgs e)
            {
                string indent = "PnKu->>>: ";
                try
                {
                    if (this.myForm != null)
                    {
                        DebugStuff.MyDebug.DPrint_Output(Global.sprintf("{0}got keyup: {1}   {2}",
                          indent,
                          e.KeyCode, this.myForm?.GetHashCode().ToString() ?? "null-form"));
                        if (e.KeyCode == Keys.Escape)
                        {
                            MyForms.CloseForm_DoPop("keyup: ", this.myForm.theType);
                        }
                        else
                        {
                            base.OnKeyUp(e);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
            }

            private void MyControl_Panel_DragDrop(object sender, DragEventArgs e)
            {

                // The drop payload is read as the FileDrop format, which holds an array of path
                // strings.
                string[] array = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                object[] filesAndFoldersDropped = array;
                if (APP.isValid(filesAndFoldersDropped))
                {
                    do_DragDrop(array);
                }
            }

            /// <summary>
            /// Copies each dropped path into a new list and queues one eFileDrop to-do with them.
            /// Nothing is opened here; the to-do queue handles the files later. Being static, it
            /// can be called without a panel.
            /// </summary>
            public static void do_DragDrop(string[] fileList)
            {
                if (APP.isValid(fileList))
                {
                    MyArrayList<string> args = new MyArrayList<string>();
                    foreach (var file in fileList)
                    {
                        DebugStuff.MyDebug.DPrint_Output(Global.sprintf("File: {0}", file));
                        args.Add(file);
                      
                    }

                    APP.addMyToDo("Drop: ", APP.eToDo.eFileDrop, args);

                }
            }

            /// <summary>
            /// Builds the main panel of a form. kSkip_AddInstance is passed to the base
            /// constructor, and registration with InstanceName happens at the end, after the name
            /// and settings are in place.
            /// </summary>
            public MyControl_Panel(string indent,
               eForms which,
               Forms_Attribute attr, MyFormType theForm) : base(indent, which, attr.name, attr.img, theForm, MyControl_BitMap.kSkip_AddInstance)
            {
                this.AllowDrop = true;
                this.DragDrop += new DragEventHandler(this.MyControl_Panel_DragDrop);

                this.DoubleBuffered = true;
                this.myForm = theForm;
                // With AutoSize off, the panel keeps the rectangle set below instead of sizing to
                // its image.
                this.AutoSize = false; // We do not want to auto-size to Image Dims. 
                whichEForm = which;

                this.Name = attr.name;
                this.Text = attr.text;

                myRect = SysConst.kDef_Form_Rect;
                myRect.owner = this;
                myBackColor = SysConst.kMainPnl_BackColor;
                myTextColor = SysConst.kDef_Form_Text_FontColor;

                this.MouseUp += new MouseEventHandler(this.Panel_MouseUp);

                this.Enabled = true;

                // User painting with double buffering makes OnPaint draw every frame into a
                // buffer, which is what the spinner and icon drawing rely on.
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

                this.BorderStyle = BorderStyle.None;
                InstanceName.Add_InstanceName(attr.name, this, which, theForm);
            }

            /// <summary>
            /// Sets both _myVisible and the control's Visible, and returns the visibility read
            /// before the change so a caller can restore it. The caller arguments are filled in by
            /// the compiler for the debug output.
            /// </summary>
            public bool setVisible(string indent, bool visible = true,
                string msg = "",
                [CallerMemberName] string m = "",
                [CallerFilePath] string s = "",
                [CallerLineNumber] int n = 0)
            {
                bool old = Visible;

                _myVisible = visible;
                this.Visible = visible;

                if (APP.Debug_Visibles)
                {
                    // Reading Visible back can differ from the requested value: WinForms reports
                    // false while a parent is hidden, even after setting true. That case is logged
                    // as a mismatch.
                    if ((!this.Visible & visible) || (this.Visible && !visible))
                    {
                        DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}setting  {1}   this.Visible is {2}  visible {3} Does not match ??????????????????",
                        indent, NamedPtr, this.Visible, visible));
                    }
                    // This logs only real changes, by comparing against the value read before the
                    // set.
                    if ((old && !visible) || (!old & visible))
                    {
                        DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}setting  {1}   this.Visible to {2}",
                        indent, NamedPtr, visible));
                    }
                }

                return old;
            }

            /// <summary>
            /// Makes the panel visible first, then moves it to the top of its parent's z-order.
            /// </summary>
            public void bringToFront(string indent = "", string msg = "")
            {
                setVisible(indent, true, msg);
                BringToFront();
            }

            public bool hasChildren()
            {
                return this.Controls.Count > 0;
            }

            /// <summary>
            /// Returns null when there are no child controls. In WinForms, index 0 is the
            /// front-most child, so a child just raised with BringToFront is the one returned.
            /// </summary>
            public Object firstChild()
            {
                if (!hasChildren())
                {
                    return null;
                }
                return (this.myChildren()[0]);
            }

            public int numChildren()
            {
                return this.Controls.Count;
            }

            public Control.ControlCollection myChildren()
            {
                return this.Controls;
            }

        }



        // MyControl_Label

        public class MyControl_Label : MyControl_Button
        {
            /// <summary>
            /// This angle is separate from the panel's spinner angle and starts at 0.
            /// </summary>
            public int rotateAngle;
            /// <summary>
            /// The button base does the content building with isFormsLabel true, so it sets myLabel
            /// and builds a text stack. This constructor then replaces the font size, rectangle,
            /// text color and back color; the back color goes through transparentOr.
            /// InstanceName.Add_InstanceName runs in both this constructor and the base one with
            /// the same name.
            /// </summary>
            public MyControl_Label(string indent,
                eForms which,
                Forms_Attribute attr, MyFormType theForm) : base(indent, which, attr, theForm, isFormsLabel: true)
            {
                this.myForm = theForm;
                whichEForm = which;
                this.Name = attr.name;
                fontSize = SysConst.kDef_Label_FontSize;
                myRect = SysConst.kDef_Form_Rect;
                myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                myTextColor = SysConst.kDef_Form_Text_FontColor;
                rotateAngle = 0;

                InstanceName.Add_InstanceName(attr.name, this, which, theForm);
            }
        }



        /// <summary>
        /// A bitmap control whose visible content is the view stack myVS. That content is built in
        /// one of three ways: icon with optional text, check box with text, or plain text.
        /// </summary>
        public class MyControl_Button : MyControl_BitMap
        {
            public bool leaveHighlighted = false;
            public bool isHeaderButton = false;
            /// <summary>
            /// Backing field for onToolTip_state_func. The property only passes the delegate
            /// through.
            /// </summary>
            private Func<string, MyControl_Button, MyColor, string[], bool, MyButtonTip.ToolTip_Contents> __onToolTip_state_func;

            public Func<string, MyControl_Button, MyColor, string[], bool, MyButtonTip.ToolTip_Contents> onToolTip_state_func
            {
                get
                {
                    return __onToolTip_state_func;
                }

                set
                {
                    this.__onToolTip_state_func = value;
                }
            }



            public bool IsBold = false;
            public bool IsUnderline = false;
            public bool IsStrikeThrough = false;
            public Func<string, bool> onClk = null;
            public bool isCheckBox;
            public string checkBoxText = "";
            /// <summary>
            /// Field initializers run before the base constructor, so each button takes the next
            /// value of the shared counter as soon as it is created, numbering buttons in creation
            /// order.
            /// </summary>
            public int myInstNum = MyForms.ControlInstNum++;
            public int DrdKludge_Width_Multiplier = 1;

            private string ___myText;
            get_set<eHorzAlign> this___myAlign;

            public string myIcon;
            private bool ___checkState;

            public bool isExpand;
            public MyMenuItem myMenuItem;
            /// <summary>
            /// Chooses the content from the attributes. A valid icon name gives an icon stack, plus
            /// a left-aligned text stack when there is text. A check box gives a box and text built
            /// by toggleCheckState. Otherwise there is a text stack in the current alignment.
            /// Exceptions are logged and swallowed, so a failed button is left partly set up rather
            /// than thrown.
            /// </summary>
            public MyControl_Button(string indent,
                eForms which,
                Forms_Attribute attr, MyFormType theForm, bool isFormsLabel = false) : base(indent, which, attr.name, attr.img, theForm, false)
            {
                bool debug = false;
                try
                {

                    IsStrikeThrough = false;

                    myForm = theForm;
                    whichEForm = which;
                    this.Name = attr.name;
                    this.myRect.owner = this;

                    if (isFormsLabel)
                    {
                        fontSize = SysConst.kDef_Label_FontSize;
                        this.isFormsLabel = true;
                        // The cast relies on isFormsLabel being passed true only by
                        // MyControl_Label.
                        myLabel = (MyControl_Label)this;
                    }
                    else
                    {
                        fontSize = SysConst.kDef_Button_FontSize;
                        this.isFormsButton = true;
                        myButton = this;
                    }
                    hasBorder = false;

                    
                    myBackColor = SysConst.kButton_BackColor;

                    // The new stack matches its sibling's width and stretches horizontally to fill
                    // the button.
                    MyView_Stk mySt = MyForms.makeViewStack(indent);
                    mySt.setMatchedSib_Width();
                    mySt.setIsStretched_h();
                    MyStack myStk_icon = null;
                    MyStack myStk_txt = null;

                    bool doesCheckBox = false;

                    // myVS may not exist yet here; setmyAlign skips the stack in that case and
                    // still stores the alignment.
                    setmyAlign(indent, eHorzAlign.Center);

                    myIcon = attr.icon;
                    if (APP.isValid(myIcon))
                    {
                        DebugStuff.MyDebug.DoAssert(APP.isValid(myIcon), "must have valid icon file here, got: " + myIcon);
                        // *** myIcon refers to large icon file names, not SysImage. ***
                        myStk_icon = MyForms.makeStackforIcon(indent, myIcon);

                        // "if there is icon, there may be a label too
                        if (APP.isValid(attr.text))
                        {
                            myStk_txt = MyForms.makeStackfromString(indent, attr.text, eHorzAlign.Left);
                        }
                    }
                    else
                    {
                        isCheckBox = attr.chk_box;
                        if (isCheckBox)
                        {
                            fontSize = SysConst.kDef_CheckBox_FontSize; // Match larger box size. 

                            this.checkBoxText = attr.text;
                            // The state is preset to true so the toggle below flips it to false. A
                            // new check box therefore starts unchecked with an empty box, and
                            // toggleCheckState installs its own myVS.
                            ___checkState = true;
                            toggleCheckState(indent);
                            doesCheckBox = true;
                            setmyAlign(indent, eHorzAlign.Left);
                        }
                        else
                        {
                            mySt.myHorzAlign = this.myAlign;
                            if (APP.isValid(attr.text))
                            {
                                // For a plain-text button the text goes into myStk_icon, leaving
                                // myStk_txt null.
                                myStk_icon = MyForms.makeStackfromString(indent, attr.text, myAlign);
                            }
                        }

                        // No icon yet, perhaps there is easier way

                        mySt._myBackgroundColor = SysConst.kButton_BackColor;
                        mySt.isClearBackground = false;
                    }

                    if (!doesCheckBox)
                    {
                        if (myStk_icon != null)
                        {
                            mySt.myAddChild(indent, myStk_icon);
                        }

                        if (myStk_txt != null)
                        {
                            mySt.myAddChild(indent, myStk_txt);
                        }
                        else
                        {
                            // With no separate text stack, the content is centred. This covers
                            // icon-only buttons and plain-text buttons.
                            mySt.setMyHorzAlign(eHorzAlign.Center);
                        }

                        mySt.SetChildren_FontSize(indent, fontSize);
                        this.setMyVS(indent, mySt, theForm);
                    }
                    else
                    {
                        // Check boxes already have myVS from toggleCheckState, so only the font
                        // size is applied to its children.
                        this.myVS.SetChildren_FontSize(indent, fontSize);
                    }

                    if (debug)
                    {
                        DebugStuff.MyDebug.DPrint(Global.sprintf("{0}  set vs in button: {1}",
                            indent, myVS?.namedPtr));
                    }

                    if (debug)
                    {
                        myVS?.DumpAll(indent, 0);
                    }

                    MyForms.InstanceName.Add_InstanceName(attr.name, this, which, theForm);

                    return;
                }
                catch (Exception ex)
                {
                    // Cannot throw or recover from this.
                    DebugStuff.MyDebug.DPrint_Output(Global.sprintf("{0}  {1}",
                      indent, NamedPtr));
                    Global.DumpException_no_Assert(ex, "");
                }
            }

            internal void mySelect()
            {
                ;
            }

            /// <summary>
            /// Runs the three-argument moveResize, then for check boxes flips the state and toggles
            /// it back. The state ends where it started, but the box and text are rebuilt at the
            /// new myW and myH. For example, a checked box goes true to false and back to true,
            /// redrawn at the new size.
            /// </summary>
            public void moveResize(string indent = "", bool noCalc = false)
            {
                indent += "moveResize:[2] ";
                moveResize(indent, noCalc, false);
                if (this.isCheckBox)
                {
                    this.___checkState = !this.checkState;
                    toggleCheckState(indent);
                }
            }

            /// <summary>
            /// Returns a new stack holding str wrapped to maxW at the button's font size and
            /// background. The stack is laid out but not installed. It returns null when str is
            /// invalid, or for check boxes and icon buttons.
            /// </summary>
            public MyView_Stk myText_wrapped(string indent, int maxW, string str, eHorzAlign horz = eHorzAlign.Left)
            {
                MyView_Stk _ret = null;

                if (APP.isValid(str))
                {
                    if (this.isFormsLabel || (this.isFormsButton && !this.isCheckBox && !APP.isValid(this.myIcon)))
                    {
                        MyMultiLineStk stk_txt = MyMultiLineStk.wrapString(indent, str, maxW, fontSize, this.myBackColor, horz);

                        _ret = MyForms.makeViewStack(indent);
                        _ret.setMatchedSib_Width();
                        _ret.setMatchedSib_Height();

                        _ret._myBackgroundColor = myBackColor;
                        _ret.isClearBackground = false;
                        _ret.myAddChild(indent, stk_txt);

                        _ret.CalcSizeLayout_NoThreadChk(indent);
                    }
                }
                return _ret;
            }

            // Accessors and Mutators

            public void setMyText(string str)
            {
                this.myText = str;
            }

            public string myText
            {
                get
                {
                    return ___myText;
                }
                // For labels and plain-text buttons, the text replaces the children of the
                // existing myVS, sized to its current size, and the stack is laid out again. For
                // check boxes, the text becomes the box label. Icon buttons only store the value.
                set
                {
                    string indent = "myText: ";
                    ___myText = value;

                    if (this.isFormsLabel || (this.isFormsButton && !this.isCheckBox && !APP.isValid(this.myIcon)))
                    {
                        MyStack stack = MyForms.makeStackfromString(indent, ___myText, myAlign);
                        // This reads ___myVS, so the text path needs the view stack the
                        // constructor built.
                        stack.myRect = new MyRectangle(0, 0, this.___myVS.mySize_RO);

                        this.___myVS.ClearList(indent);
                        if (stack != null)
                        {
                            this.___myVS.myAddChild(indent, stack);
                        }

                        this.___myVS.CalcSizeLayout("");
                    }
                    else if (this.isCheckBox)
                    {
                        checkBoxText = ___myText;
                        // Presetting true and toggling leaves the box unchecked, so changing a
                        // check box's text also clears it.
                        ___checkState = true;
                        toggleCheckState(indent);
                        return;
                    }
                }
            }

            /// <summary>
            /// Builds a fresh stack in which text and icons alternate in the order given: msg,
            /// ent1, msg1, ent2, msg2, ent3, msg3. Missing parts are skipped. For example, msg "Go"
            /// with ent1 set and the rest null gives two children: the text, then the icon.
            /// </summary>
            public void set_Text_Icon(string indent, string msg,
                ML.EntityPair ent1 = null, string msg1 = null,
                ML.EntityPair ent2 = null, string msg2 = null,
                ML.EntityPair ent3 = null, string msg3 = null)
            {
                MyView_Stk mySt = MyForms.makeViewStack(indent);
                mySt.ClearList(indent);
                mySt.setMatchedSib_Width();
                mySt.setMatchedSib_Height();
                mySt.myHorzAlign = myAlign;

                // Text and icons alternate, in the order given.
                MyStack[] parts = new MyStack[]
                {
                    APP.isValid(msg) ? MyForms.makeStackfromString(indent, msg, myAlign) : null,
                    ent1 != null ? MyForms.makeStackforIcon(indent, ent1) : null,
                    APP.isValid(msg1) ? MyForms.makeStackfromString(indent, msg1, myAlign) : null,
                    ent2 != null ? MyForms.makeStackforIcon(indent, ent2) : null,
                    APP.isValid(msg2) ? MyForms.makeStackfromString(indent, msg2, myAlign) : null,
                    ent3 != null ? MyForms.makeStackforIcon(indent, ent3) : null,
                    APP.isValid(msg3) ? MyForms.makeStackfromString(indent, msg3, myAlign) : null,
                };

                mySt._myBackgroundColor = myBackColor;
                mySt.isClearBackground = false;

                foreach (MyStack part in parts)
                {
                    if (part != null)
                    {
                        mySt.myAddChild(indent, part);
                    }
                }

                // The current myVS size is read before the stack is replaced, so the new content
                // keeps the button's old size; this needs myVS to exist.
                mySt.Set_fixed_Size(indent, myVS.mySize_RO);
                setMyVS(indent, mySt, myForm);
            }

            // myAlign
            get_set<eHorzAlign> ___myAlign
            {
                // The holder is created on first use, so myAlign can be read before any alignment
                // has been set.
                get
                {
                    if (this.this___myAlign == null) this.this___myAlign = new get_set<eHorzAlign>(get_set<bool>.kDontDebugThis);
                    return this.this___myAlign;
                }
            }
            public eHorzAlign myAlign
            {
                get
                {
                    return this.___myAlign.get;
                }
            }

            /// <summary>
            /// Applies the alignment to myVS and, when myVS has exactly one child that is a
            /// MyStack, to that child too. It then stores the value through set_w_this and returns
            /// that call's result.
            /// </summary>
            public eHorzAlign setmyAlign(string indent, eHorzAlign t)
            {
                if (this.myVS != null) // avoid npe
                {
                    this.myVS.setMyHorzAlign(t);
                    if ((this.myVS.Count == 1) && this.myVS.ChildFirst() is MyStack)
                    {
                        (this.myVS.ChildFirst() as MyStack).setMyHorzAlign(t);
                    }
                }
                return this.___myAlign.set_w_this(indent, t, this);
            }

            // Accessor
            public bool checkState { get { return ___checkState; } }

            /// <summary>
            /// For check boxes the state is preset to the opposite of setToo, then toggled, so it
            /// ends equal to setToo with the matching box drawn and the bitmap refreshed. For
            /// example, setToo true goes to false, then toggles to true with a filled box. Other
            /// buttons only store the flag.
            /// </summary>
            public void setState(string indent, bool setToo)
            {
                if (this.isCheckBox)
                {
                    ___checkState = !setToo;
                    toggleCheckState(indent);
                    this.refreshMe_BM(indent);
                    return;

                }

                ___checkState = setToo;
            }

            /// <summary>
            /// Flips the state and rebuilds the check box content in a new stack: box icon first,
            /// then text, sized to the button. It does nothing for buttons that are not check
            /// boxes.
            /// </summary>
            public void toggleCheckState(string indent)
            {
                if (this.isCheckBox)
                {
                    MyView_Stk mySt = MyForms.makeViewStack(indent);
                    mySt.myHorzAlign = myAlign;
                    MyStack myStk_txt = MyForms.makeStackfromString(indent, checkBoxText, eHorzAlign.Left);

                    // The flip happens before the icon is chosen, so the box drawn shows the new
                    // state: filled for true, empty for false.
                    ___checkState = !checkState;
                    MyStack myStk_box;
                    if (checkState)
                    {
                        myStk_box = MyForms.makeStackforIcon(indent, Entity.But_FilledBox);
                    }
                    else
                    {
                        myStk_box = MyForms.makeStackforIcon(indent, Entity.But_EmptyBox);
                    }
                    mySt.myAddChild(indent, myStk_box);
                    mySt.myAddChild(indent, myStk_txt);
                    mySt.Set_fixed_Size(indent, new MySize(this.myW, this.myH));
                    MyNode mySt_Child_node = myStk_box.GetChild_myNode();
                    // The box is square, with sides no larger than the header-button height. If
                    // myH is 30 and kHeaderButton_H is larger, the box is 30 by 30.
                    int side = Math.Min(this.myH, SysConst.kHeaderButton_H);
                    mySt_Child_node.Set_fixed_Size(indent, new MySize(side, side));

                    setMyVS(indent, mySt, myForm);

                }
            }
        }

        /// <summary>
        /// Holds a name with a background color and a font color.
        /// </summary>
        class nameColorPairs
        {
            public string _name;
            public MyColor _back;
            public MyColor _font;
            public nameColorPairs(string name, MyColor back, MyColor font)
            {
                _name = name;
                _back = back;
                _font = font;
            }
        }

        /// <summary>
        /// Holds a short tooltip text and a long one.
        /// </summary>
        public class myToolTips
        {
            public string TT;
            public string LongTT;

            public myToolTips(string _TT, string _LongTT)
            {
                TT = _TT;
                LongTT = _LongTT;
            }
        }



    }
}
