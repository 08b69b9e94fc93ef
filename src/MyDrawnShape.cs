/*
 * Holds the state and grid behaviour of one drawn shape: its kind (myShape), its stroke overrides,
 * its side-menu buttons and, for a grid, its hash lines and value labels. setButtons and
 * Is_In_Button show and hit-test the side-menu buttons, with text boxes handled apart from the
 * other shapes. getShapeStr and get_eShape map shape kinds to and from their string names, and
 * getXml_Shape uses the first to write the shape as markup: a body of equations, points, text and
 * image, plus an attribute string that leaves out unset values. reAddLinesAndLabels, helped by
 * makeHashLine, makeHashLabel and clearLabelsLinesFor, rebuilds a grid's marks from its fixed
 * point and hash counts, and adjustShape_SizeLoc refits the rectangle. The Pt_Grid_* properties
 * and getPixelsFrom_rem turn grid cells plus hundredth-of-a-cell remainders into drawing points.
 */
using System;
using System.Drawing.Drawing2D;

namespace FenvaTra
{
    public partial class MyDrawnShape : MyStack
    {
        /// <summary>
        /// Side-menu buttons. The text-box ones (line format, delete and add equation) are switched
        /// by setButtons and hit-tested directly by Is_In_Button, and both places check them for
        /// null first.
        /// </summary>
        public MyShapeButton myBut_FD;
        public MyShapeButton myBut_FD_Eraser;
        public MyShapeButton myBut_FD_Clr;
        public MyShapeButton myBut_FD_Format;
        public MyShapeButton myBut_Line_Format;
        public MyShapeButton myBut_DeleteEq;
        public MyShapeButton myBut_AddEq;

        public bool isGraphEquationBox = false;
        public bool NeedLogin = false;
        /// <summary>
        /// The grid this shape belongs to. makeHashLine and makeHashLabel set it. setButtons only
        /// shows the equation buttons on a text box when this is set and the box is not a hash
        /// label. adjustShape_SizeLoc falls back to this grid's drawing.
        /// </summary>
        public MyDrawnShape myGrid;
        public MyPoint savedOffset_pt = null;
        public MyGraphEq myGraphEq = null;

        //-------------------
        public bool isHashMark = false;
        /// <summary>
        /// makeHashLine sets isHashMark on major lines of constant grid y and isHashMarkVert on
        /// major lines of constant grid x. makeHashLabel sets isHashMark on x-axis labels and
        /// isHashMarkVert on y-axis labels.
        /// </summary>
        public bool isHashMarkVert = false;
        /// <summary>
        /// Set on every minor hash line. On a minor line, isHashMark and isHashMarkVert are both
        /// false.
        /// </summary>
        public bool isHashMark_Minor = false;
        public bool isFlipped = false;

        /// <summary>
        /// Backing wrapper, created on first use by the ___myOwner getter. Reads of myOwner
        /// therefore never meet a null wrapper, even before setmyOwner has been called.
        /// </summary>
        private get_set<MyBase> this___myOwner;
        private get_set<MyBase> ___myOwner
        {
            get
            {
                if (this___myOwner == null)
                {
                    this___myOwner = new get_set<MyBase>(false);
                }
                return this___myOwner;
            }
        }
        public MyBase myOwner { get { return ___myOwner.@get; } }
        /// <summary>
        /// Stores through the wrapper's set, passing the indent, this setter's name and a source
        /// location, and returns whatever that set returns.
        /// </summary>
        public MyBase setmyOwner(string indent, MyBase t)
        {
            return ___myOwner.@set(indent, t, false, "setmyOwner", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs", 471);
        }
        //-------------------
        /// <summary>
        /// -1 means no override, so StrokeWidth follows the line thickness choice.
        /// </summary>
        public int StrokeWidth_override = -1;
        /// <summary>
        /// Null means no override, so StrokeColor follows curLine_Color.
        /// </summary>
        public MyColor StrokeColor_override = null;

        public bool isVisible = false;


        /// <summary>
        /// Dash numbers: 1 is dashed and 2 is dotted. Any other number, 0 included, is neither, so
        /// both flags can be false together.
        /// </summary>
        public bool isFD_Dashed { get { return curFD_DashNum == 1; } }
        public bool isLine_Dashed { get { return curLine_DashNum == 1; } }

        public bool isFD_Dotted { get { return curFD_DashNum == 2; } }
        public bool isLine_Dotted { get { return curLine_DashNum == 2; } }

        /// <summary>
        /// Same lazy wrapper pattern as myOwner. getXml_Shape writes numSides as the misc-int
        /// attribute, and only when it is not 0.
        /// </summary>
        private get_set<int> this___numSides;
        private get_set<int> ___numSides
        {
            get
            {
                if (this___numSides == null)
                {
                    this___numSides = new get_set<int>(false);
                }
                return this___numSides;
            }
        }
        public int numSides { get { return ___numSides.@get; } }
        public int set_numSides(string indent, int t)
        {
            return ___numSides.@set(indent, t, false, "set_numSides", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs", 500);
        }
        //-------------------
        private get_set<ShapeCursor> this___cursorTouched;
        private get_set<ShapeCursor> ___cursorTouched
        {
            get
            {
                if (this___cursorTouched == null)
                {
                    this___cursorTouched = new get_set<ShapeCursor>(false);
                }
                return this___cursorTouched;
            }
        }
        public ShapeCursor cursorTouched { get { return ___cursorTouched.@get; } }
        public ShapeCursor setcursorTouched(string indent, ShapeCursor t)
        {
            return ___cursorTouched.@set(indent, t, false, "setcursorTouched", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs", 505);
        }

        //-------------------
        public MyPoint_Rel PtPct_Start = new MyPoint_Rel(0, 0);
        public MyPoint_Rel PtPct_End = new MyPoint_Rel(0, 0);
        public MyBase myStart = null;
        public MyBase myEnd = null;

        public int number = 0;
        /// <summary>
        /// The shape kind. It picks the branch taken in setButtons, Is_In_Button, getXml_Shape,
        /// reAddLinesAndLabels and adjustShape_SizeLoc.
        /// </summary>
        public MyBase.eDrawMode_Shape myShape = MyBase.eDrawMode_Shape.none;
        /// <summary>
        /// Free-draw points. A point with X or Y equal to -1 is a break between strokes, and
        /// getXml_Shape collapses runs of such breaks into one when saving.
        /// </summary>
        public MyArrayList<MyPoint_Rel> gridPoint_FreeDraw_List = new MyArrayList<MyPoint_Rel>();
        /// <summary>
        /// Graph equations. getXml_Shape writes each one as an obj element inside an eq_list.
        /// </summary>
        public MyLinkedList<MyGraphEq> graphEq_List = new MyLinkedList<MyGraphEq>();
        // The grid spacing its graphs were last calculated at (reCalcGraph).
        public int graphEq_Spacing = 0;

        /// <summary>
        /// Corner points of the adjustable shapes. getXml_Shape writes them as integer "x,y"
        /// entries, ahead of the free-draw points, in the same list.
        /// </summary>
        public MyArrayList<MyPoint_Rel> gridPoint_AdjCorners_List = new MyArrayList<MyPoint_Rel>();

        /// <summary>
        /// Handles drawn around the shape, built by addCursorPts.
        /// </summary>
        public MyArrayList<ShapeCursor> cursorPts = new MyArrayList<ShapeCursor>();

        /// <summary>
        /// Side-menu button rows. The builders replace these lists; shapes without such a row keep
        /// the empty list, so the layout and visibility loops can always walk them.
        /// </summary>
        public MyLinkedList<MyShapeButton> FD_ButtonList = new MyLinkedList<MyShapeButton>(""), FD_ThickList = new MyLinkedList<MyShapeButton>(""),
                                           FD_DashList = new MyLinkedList<MyShapeButton>(""), FD_ColorList = new MyLinkedList<MyShapeButton>("");
        public MyLinkedList<MyShapeButton> Line_ThickList = new MyLinkedList<MyShapeButton>(""), Line_DashList = new MyLinkedList<MyShapeButton>(""),
                                           Line_ColorList = new MyLinkedList<MyShapeButton>("");
        public MyLinkedList<MyShapeButton> GridSettingsButtonList = new MyLinkedList<MyShapeButton>("");

        /// <summary>
        /// A grid's hash-mark labels (children of the grid) and its hash lines (owned by the grid, drawn
        /// with it), rebuilt by reAddLinesAndLabels.
        /// </summary>
        public MyLinkedList<MyDrawnShape> myLabels_horz = new MyLinkedList<MyDrawnShape>(""), myLabels_vert = new MyLinkedList<MyDrawnShape>("");
        public MyLinkedList<MyDrawnShape> myLines_horz = new MyLinkedList<MyDrawnShape>(""), myLines_vert = new MyLinkedList<MyDrawnShape>("");

        //============================================
        public int StrokeWidth
        {
            // Any override other than -1, including 0, is returned as it stands. For example, an
            // override of 4 gives 4 whatever curLine_Thick holds.
            get
            {
                if (StrokeWidth_override == -1)
                {
                    return curLine_Thick;
                }
                return StrokeWidth_override;
            }
        }
        public MyColor StrokeColor
        {
            get
            {
                if (StrokeColor_override == null)
                {
                    return curLine_Color;
                }
                return StrokeColor_override;
            }
        }



        //========================================
        //========<<<<  SIDE MENU  >>>>================

        public void setButtons(string indent, bool on_off)
        {
            // on_off true restores the saved free-draw button states through
            // shapeBut_FreeDraw_state, and false turns all of them off. Lines, points and the
            // default branch do exactly this. A grid also toggles its settings row, a text box
            // only toggles its three equation buttons, and none does nothing.
            switch (myShape)
            {
                case MyBase.eDrawMode_Shape.none:
                    {
                        break;
                    }
                case MyBase.eDrawMode_Shape.eLine:      // single line
                case MyBase.eDrawMode_Shape.ePoint:
                    {
                        if (on_off)
                        {
                            shapeBut_FreeDraw_state(indent);    // restore state
                        }
                        else
                        {
                            shapeBut_FreeDraw_All_off(indent);
                        }
                        break;
                    }
                case MyBase.eDrawMode_Shape.eTextBox:
                    {
                        // Hash labels are text boxes with myGrid set, so the hash-mark checks keep
                        // the equation buttons off them.
                        if (myGrid != null && !isHashMark && !isHashMarkVert)
                        {
                            myBut_DeleteEq?.MySetIsVisible(indent, on_off);
                            myBut_AddEq?.MySetIsVisible(indent, on_off);
                            myBut_Line_Format?.MySetIsVisible(indent, on_off);
                        }
                        break;
                    }
                case MyBase.eDrawMode_Shape.eGrid:
                    {
                        if (on_off)
                        {
                            shapeBut_FreeDraw_state(indent);    // restore state
                        }
                        else
                        {
                            shapeBut_FreeDraw_All_off(indent);
                        }
                        // GridSettingsButtonList stays an empty list unless a builder replaces it,
                        // so this loop can run without a null check.
                        foreach (var b in GridSettingsButtonList)
                        {
                            b.MySetIsVisible(indent, on_off);
                        }
                        break;
                    }

                default:
                    {
                        if (on_off)
                        {
                            shapeBut_FreeDraw_state(indent);    // restore state
                        }
                        else
                        {
                            shapeBut_FreeDraw_All_off(indent);
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Finds the visible button under rel_pt. Child buttons are tested first, then, for a text
        /// box, its three direct buttons. The result is true on a hit, with but set to that button.
        /// On a miss, but can still hold the last button examined or be null, so callers must go by
        /// the return value.
        /// </summary>
        public bool Is_In_Button(string indent, MyPoint rel_pt, out MyButton but, bool debug_this)
        {
            bool is_in = false;

            but = null;

            if (debug_this)
            {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}     rel_pt: {2}"
                    , indent, namedPtr, rel_pt.ToString())
                    , false
                    , "Is_In_Button"
                    , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                    , 142
                );
            }

            // Child button rectangles are compared in a frame shifted down by
            // SysConst.kDef_Grid_Start_Y. For example, rel_pt (10, 5) is tested as (10, 5 +
            // kDef_Grid_Start_Y).
            MyPoint use_rel_pt = new MyPoint(rel_pt.X, rel_pt.Y + SysConst.kDef_Grid_Start_Y);
            if (debug_this)
            {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} use_rel_pt: {2}"
                    , indent, namedPtr, use_rel_pt.ToString())
                    , false
                    , "Is_In_Button"
                    , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                    , 144
                );
            }
            // A text box also takes away its own X position, so the test point becomes relative to
            // the box horizontally.
            if (this != null && isTextBox)
            {
                use_rel_pt = use_rel_pt - new MyPoint(myLoc_X, 0);
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} use_rel_pt: {2}"
                        , indent, namedPtr, use_rel_pt.ToString())
                        , false
                        , "Is_In_Button"
                        , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                        , 151
                    );
                }
            }
            // Walks the children from ChildListToArray, and only MyShapeButton children are
            // considered.
            MyForEach<MyBase> theForEach = new MyForEach<MyBase>(ChildListToArray());
            while (theForEach.inRange)
            {
                if (theForEach.current is MyShapeButton)
                {
                    but = theForEach.current as MyShapeButton;

                    if (debug_this)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} check button: {2}"
                            , indent, namedPtr, but.namedPtr_rect)
                            , false
                            , "Is_In_Button"
                            , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                            , 160
                        );
                    }
                    // Hidden buttons are skipped. The first visible button whose rectangle holds
                    // the point ends the loop.
                    if (but.Get_MyIsVisible())
                    {
                        is_in = but.myRect.Is_In(use_rel_pt);
                        if (is_in)
                        {
                            if (debug_this)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} is in button: {2}"
                                , indent, namedPtr, but.namedPtr)
                                , false
                                , "Is_In_Button"
                                , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                                , 167
                                );
                            }
                            break;
                        }
                    }
                    else
                    {
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} button is NOT visible: {2}"
                                , indent, namedPtr, but.namedPtr)
                                , false
                                , "Is_In_Button"
                                , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                                , 173
                            );
                        }
                    }
                }
                theForEach.next();
            }

            // Text boxes get a second pass over their own buttons when no child button was hit.
            switch (myShape)
            {
                case MyBase.eDrawMode_Shape.eTextBox:
                    {
                        // if not shape butttons
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} check text box buttons: "
                                , indent, namedPtr)
                                , false
                                , "Is_In_Button"
                                , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                                , 182
                            );
                        }
                        // This point takes away myLoc_X but has no kDef_Grid_Start_Y shift, unlike
                        // the point used for child buttons.
                        use_rel_pt = new MyPoint(rel_pt.X - myLoc_X, rel_pt.Y);
                        // Order of the test is line format, then delete, then add. The first
                        // visible hit wins, and a null or hidden button is passed over.
                        if (!is_in)
                        {
                            but = myBut_Line_Format;
                            if (but != null && but.Get_MyIsVisible())
                            {
                                is_in = but.myRect.Is_In(use_rel_pt);
                            }
                            // if not, check for text box is_delete_button
                            if (!is_in)// check for text box is_delete_button
                            {
                                but = myBut_DeleteEq;
                                if (but != null && but.Get_MyIsVisible())
                                {
                                    is_in = but.myRect.Is_In(use_rel_pt);
                                }

                                if (!is_in)
                                {
                                    but = myBut_AddEq;
                                    if (but != null && but.Get_MyIsVisible())
                                    {
                                        is_in = but.myRect.Is_In(use_rel_pt);
                                    }

                                }
                            }

                        }
                        break;
                    }
            }
            return is_in;
        }

        //==============================
        //====<<<<<< IS MARKED >>>>>>===

        public static string getShapeStr(MyBase.eDrawMode_Shape eShape)
        {
            // Maps each listed shape kind to its name constant. Any kind not listed, none
            // included, goes to DoAssert and returns the initial empty string.
            string shape = "";
            switch (eShape)
            {
                case MyBase.eDrawMode_Shape.eArc: shape = DrawMode_Shape__Arc; break;
                case MyBase.eDrawMode_Shape.eArcCircle: shape = DrawMode_Shape__ArcCircle; break;
                case MyBase.eDrawMode_Shape.eLine: shape = DrawMode_Shape__Line; break;
                case MyBase.eDrawMode_Shape.eRect: shape = DrawMode_Shape__Rect; break;
                case MyBase.eDrawMode_Shape.eCircle: shape = DrawMode_Shape__Circle; break;
                case MyBase.eDrawMode_Shape.eUnitCircle: shape = DrawMode_Shape__UnitCircle; break;
                case MyBase.eDrawMode_Shape.eEllipse: shape = DrawMode_Shape__Ellipse; break;
                case MyBase.eDrawMode_Shape.ePoint: shape = DrawMode_Shape__Point; break;
                case MyBase.eDrawMode_Shape.eSquare: shape = DrawMode_Shape__Square; break;
                case MyBase.eDrawMode_Shape.eFreeDraw: shape = DrawMode_Shape__FreeDraw; break;

                case MyBase.eDrawMode_Shape.eGrid: shape = DrawMode_Shape__Grid; break;
                case MyBase.eDrawMode_Shape.eTri_R: shape = DrawMode_Shape__Tri_R; break;
                case MyBase.eDrawMode_Shape.eTri_R3060: shape = DrawMode_Shape__Tri_R3060; break;
                case MyBase.eDrawMode_Shape.eTri_Eq: shape = DrawMode_Shape__Tri_Eq; break;
                case MyBase.eDrawMode_Shape.eTri_Adj: shape = DrawMode_Shape__Tri_Adj; break;
                case MyBase.eDrawMode_Shape.eAngle_Adj: shape = DrawMode_Shape__Angle_Adj; break;
                case MyBase.eDrawMode_Shape.eRect_Adj: shape = DrawMode_Shape__Rect_Adj; break;
                case MyBase.eDrawMode_Shape.ePoly_Hex: shape = DrawMode_Shape__Poly_Hex; break;
                case MyBase.eDrawMode_Shape.ePoly_Pent: shape = DrawMode_Shape__Poly_Pent; break;
                case MyBase.eDrawMode_Shape.ePoly_Oct: shape = DrawMode_Shape__Poly_Oct; break;

                case MyBase.eDrawMode_Shape.eImage: shape = DrawMode_Shape__Image; break;
                case MyBase.eDrawMode_Shape.eProtractor: shape = DrawMode_Shape__Protractor; break;
                case MyBase.eDrawMode_Shape.eTextBox: shape = DrawMode_Shape__TextBox; break;
                default:
                    {
                        DebugStuff.MyDebug.DoAssert(false, "handle all shapes: " + eShape.ToString()
                            , "getShapeStr"
                            , "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreDraw\\MyDrawnStuff.cs"
                            , 230);
                        break;
                    }
            }
            return shape;
        }
        public static MyBase.eDrawMode_Shape get_eShape(string shape)
        {
            MyBase.eDrawMode_Shape theShape = MyBase.eDrawMode_Shape.none;
            // Inverse of getShapeStr. An unrecognised name falls back to eLine rather than none,
            // so a bad or missing name loads as a line.
            switch (shape)
            {
                case DrawMode_Shape__Arc: theShape = MyBase.eDrawMode_Shape.eArc; break;
                case DrawMode_Shape__ArcCircle: theShape = MyBase.eDrawMode_Shape.eArcCircle; break;
                case DrawMode_Shape__Line: theShape = MyBase.eDrawMode_Shape.eLine; break;
                case DrawMode_Shape__Rect: theShape = MyBase.eDrawMode_Shape.eRect; break;
                case DrawMode_Shape__Circle: theShape = MyBase.eDrawMode_Shape.eCircle; break;
                case DrawMode_Shape__UnitCircle: theShape = MyBase.eDrawMode_Shape.eUnitCircle; break;
                case DrawMode_Shape__Ellipse: theShape = MyBase.eDrawMode_Shape.eEllipse; break;
                case DrawMode_Shape__Point: theShape = MyBase.eDrawMode_Shape.ePoint; break;
                case DrawMode_Shape__Square: theShape = MyBase.eDrawMode_Shape.eSquare; break;
                case DrawMode_Shape__Poly_Hex: theShape = MyBase.eDrawMode_Shape.ePoly_Hex; break;
                case DrawMode_Shape__Poly_Pent: theShape = MyBase.eDrawMode_Shape.ePoly_Pent; break;
                case DrawMode_Shape__Poly_Oct: theShape = MyBase.eDrawMode_Shape.ePoly_Oct; break;

                case DrawMode_Shape__Image: theShape = MyBase.eDrawMode_Shape.eImage; break;
                case DrawMode_Shape__Protractor: theShape = MyBase.eDrawMode_Shape.eProtractor; break;

                case DrawMode_Shape__FreeDraw: theShape = MyBase.eDrawMode_Shape.eFreeDraw; break;

                case DrawMode_Shape__Grid: theShape = MyBase.eDrawMode_Shape.eGrid; break;
                case DrawMode_Shape__Tri_R: theShape = MyBase.eDrawMode_Shape.eTri_R; break;
                case DrawMode_Shape__Tri_R3060: theShape = MyBase.eDrawMode_Shape.eTri_R3060; break;
                case DrawMode_Shape__Tri_Eq: theShape = MyBase.eDrawMode_Shape.eTri_Eq; break;
                case DrawMode_Shape__Tri_Adj: theShape = MyBase.eDrawMode_Shape.eTri_Adj; break;
                case DrawMode_Shape__Angle_Adj: theShape = MyBase.eDrawMode_Shape.eAngle_Adj; break;
                case DrawMode_Shape__Rect_Adj: theShape = MyBase.eDrawMode_Shape.eRect_Adj; break;

                case DrawMode_Shape__TextBox: theShape = MyBase.eDrawMode_Shape.eTextBox; break;
                default:
                    theShape = MyBase.eDrawMode_Shape.eLine;
                    break;
            }
            return theShape;
        }

        //===============================
        //====<<<<<<  GET XML STR >>>>>>==
        public string getXml_Shape(string indent
            , bool no_color_pos = false
            , bool innerOnly = false
            , bool no_shapes = false)
        {
            // Builds two parts. eq_str is the body: equations, points, the text box's child markup
            // and the image. attr_str holds the attributes. Most attributes are written only when
            // their value is non-zero or true, so a 0 coordinate is never saved. Some helpers are
            // appended with +=, and others take the string so far and return the combined one.
            // ML.my_shape wraps both parts. no_shapes leaves out the note-shape attribute.
            string attr_str = "";
            string eq_str = "";

            string shape = MyDrawnShape.getShapeStr(myShape);

            // Each equation is wrapped in ML.obj. The whole list is wrapped in ML.eq_list only
            // when the joined text passes APP.isValid.
            if (graphEq_List != null)
            {
                string temp_eq = "";
                foreach (var eq in graphEq_List)
                {
                    var temp_eq_one = ML.obj(eq.getXml());
                    temp_eq += temp_eq_one;
                }
                if (APP.isValid(temp_eq))
                {
                    eq_str = ML.eq_list(temp_eq);
                }
            }

            // Coordinates are cast to int, which truncates toward zero. For example, (3.7, 2.0) is
            // written as "3,2".
            string temp_adj = "";
            if (gridPoint_AdjCorners_List != null)
            {
                foreach (MyPoint_Rel p in gridPoint_AdjCorners_List)
                {
                    temp_adj += ML.obj(((int)p.X).ToString() + "," + ((int)p.Y).ToString());
                }
            }
            if (gridPoint_FreeDraw_List != null)
            {
                bool prev_NL = false;
                foreach (MyPoint_Rel p in gridPoint_FreeDraw_List)
                {
                    // A break is any point with X or Y equal to -1. For example, A, break, break,
                    // B is written as A, break, B. A single break, even a leading one, is kept.
                    bool is_NL = p.X == -1 || p.Y == -1;
                    // skip repetitive nl
                    if (!(prev_NL && is_NL))
                    {
                        temp_adj += ML.obj(((int)p.X).ToString() + "," + ((int)p.Y).ToString());
                    }
                    prev_NL = is_NL;
                }
            }
            if (APP.isValid(temp_adj))
            {
                eq_str += ML.list(temp_adj);
            }


            // A text box writes its first child's markup into the body. Its colour, font-colour
            // and highlight flags are written as attributes of this node. Both happen only when it
            // has at least one child.
            if (myShape == MyBase.eDrawMode_Shape.eTextBox)
            {
                if (Count > 0)
                {
                    var txtBox = ChildFirst();
                    eq_str += txtBox.getXml(indent);

                    // push colors and highlight attributes onto tran node
                    if (_myAttr.isColor_1)
                    {
                        attr_str += MyAttrs.attr___my_color_1(true);
                    }
                    if (_myAttr.isColor_2)
                    {
                        attr_str += MyAttrs.attr___my_color_2(true);
                    }
                    if (_myAttr.isColor_3)
                    {
                        attr_str += MyAttrs.attr___my_color_3(true);
                    }
                    if (_myAttr.isColor_4)
                    {
                        attr_str += MyAttrs.attr___my_color_4(true);
                    }
                    if (_myAttr.isColor_5)
                    {
                        attr_str += MyAttrs.attr___my_color_5(true);
                    }
                    if (_myAttr.fontColor1)
                    {
                        attr_str += MyAttrs.attr___my_font_color1(true);
                    }
                    if (_myAttr.fontColor2)
                    {
                        attr_str += MyAttrs.attr___my_font_color2(true);
                    }
                    if (_myAttr.fontColor3)
                    {
                        attr_str += MyAttrs.attr___my_font_color3(true);
                    }
                    if (_myAttr.isHighlightAttr)
                    {
                        attr_str += MyAttrs.attr___my_highlight(true);
                    }
                }
            }
            // The image is written from theImage_str, but only when theImage is set.
            if (myShape == MyBase.eDrawMode_Shape.eImage && theImage != null)
            {
                eq_str += TMA_Cloud.CloudML.image(theImage_str);
            }


            if (noCursors)
            {
                attr_str += MyAttrs.attr___my_no_cursor();
            }
            // Start cell, remainders, size, end cell, angle, flip, sides, fixed point and hash
            // counts follow. Each is written only when not 0 or false.
            if (getGrid_X != 0)
            {
                attr_str = MyAttrs.attr___my_grid_x(getGrid_X, attr_str);
            }
            if (getGrid_Y != 0)
            {
                attr_str = MyAttrs.attr___my_grid_y(getGrid_Y, attr_str);
            }

            if (getGrid_X_rem != 0)
            {
                attr_str = MyAttrs.attr___my_grid_x_rem(getGrid_X_rem, attr_str);
            }
            if (getGrid_Y_rem != 0)
            {
                attr_str = MyAttrs.attr___my_grid_y_rem(getGrid_Y_rem, attr_str);
            }

            if (getGrid_W != 0)
            {
                attr_str = MyAttrs.attr___my_grid_w(getGrid_W, attr_str);
            }
            if (getGrid_H != 0)
            {
                attr_str = MyAttrs.attr___my_grid_h(getGrid_H, attr_str);
            }
            if (getGrid_end_X != 0)
            {
                attr_str = MyAttrs.attr___my_grid_end_x(getGrid_end_X, attr_str);
            }
            if (getGrid_end_Y != 0)
            {
                attr_str = MyAttrs.attr___my_grid_end_y(getGrid_end_Y, attr_str);
            }

            if (getGrid_end_X_rem != 0)
            {
                attr_str = MyAttrs.attr___my_grid_end_x_rem(getGrid_end_X_rem, attr_str);
            }
            if (getGrid_end_Y_rem != 0)
            {
                attr_str = MyAttrs.attr___my_grid_end_y_rem(getGrid_end_Y_rem, attr_str);
            }
            if (angleDegrees != 0)
            {
                attr_str = MyAttrs.attr___my_angle(angleDegrees, attr_str);
            }
            if (isFlipped)
            {
                attr_str = MyAttrs.attr___my_flipped(isFlipped, attr_str);
            }
            if (numSides != 0)
            {
                attr_str = MyAttrs.attr___my_misc_int(numSides, attr_str);
            }
            if (getGrid_fixed_X != 0)
            {
                attr_str = MyAttrs.attr___my_grid_fixed_x(getGrid_fixed_X, attr_str);
            }
            if (getGrid_fixed_Y != 0)
            {
                attr_str = MyAttrs.attr___my_grid_fixed_y(getGrid_fixed_Y, attr_str);
            }
            if (getGrid_hashes_left != 0)
            {
                attr_str = MyAttrs.attr___my_grid_hashes_left(getGrid_hashes_left, attr_str);
            }
            if (getGrid_hashes_right != 0)
            {
                attr_str = MyAttrs.attr___my_grid_hashes_right(getGrid_hashes_right, attr_str);
            }
            if (getGrid_hashes_up != 0)
            {
                attr_str = MyAttrs.attr___my_grid_hashes_up(getGrid_hashes_up, attr_str);
            }
            if (getGrid_hashes_down != 0)
            {
                attr_str = MyAttrs.attr___my_grid_hashes_down(getGrid_hashes_down, attr_str);
            }

            // Grid-only settings. A scaler is written only when it is neither 1 nor 0, because the
            // getters read an unset 0 as 1 anyway. The hide flags are written only when true.
            if (myShape == MyBase.eDrawMode_Shape.eGrid)
            {
                // scalers only used in MyDrawing->draw; not normal drawing!
                if (gridZoomScaler != 1.0f && gridZoomScaler != 0)
                {
                    attr_str = MyAttrs.attr___ZoomScaler(gridZoomScaler, attr_str);
                }
                if (majorHashSizeScaler != 1 && majorHashSizeScaler != 0)
                {
                    attr_str = MyAttrs.attr___HashScaler(majorHashSizeScaler, attr_str);
                }

                if (hideMinor_HashLines)
                {
                    attr_str = MyAttrs.attr___Minor_HashLines(hideMinor_HashLines, attr_str);
                }
                if (hideMajor_HashLines)
                {
                    attr_str = MyAttrs.attr___Major_HashLines(hideMajor_HashLines, attr_str);
                }
                if (hideHashLabels)
                {
                    attr_str = MyAttrs.attr___HashLabels(hideHashLabels, attr_str);
                }

                if (hideAxis_X)
                {
                    attr_str = MyAttrs.attr___Axis_X(hideAxis_X, attr_str);
                }
                if (hideAxis_Y)
                {
                    attr_str = MyAttrs.attr___Axis_Y(hideAxis_Y, attr_str);
                }

            }

            // Shape stroke colour, thickness, dash and end type, each written only when not 0.
            if (getShape_color != 0)
            {
                attr_str = MyAttrs.attr___my_shape_color(getShape_color, attr_str);
            }
            if (getShape_thick != 0)
            {
                attr_str = MyAttrs.attr___my_shape_thick(getShape_thick, attr_str);
            }
            if (getShape_dash != 0)
            {
                attr_str = MyAttrs.attr___my_shape_dash(getShape_dash, attr_str);
            }
            if (getEndType != 0)
            {
                attr_str = MyAttrs.attr___my_end_type((int)getEndType, attr_str);
            }

            // The note-shape string is appended with an empty second argument, and only when it
            // passes APP.isValid.
            if (!no_shapes)
            {
                var note_shape_str = getAttr_noteShape(indent);
                if (APP.isValid(note_shape_str))
                {
                    attr_str += MyAttrs.attr___my_note_shape(note_shape_str, "");
                }
            }

            // Free-draw colour, thickness and dash, then the shape name when _myAttr exists and
            // the name passes APP.isValid.
            if (getFree_draw_color != 0)
            {
                attr_str = MyAttrs.attr___my_free_draw_color(getFree_draw_color, attr_str);
            }
            if (getFree_draw_thick != 0)
            {
                attr_str = MyAttrs.attr___my_free_draw_thick(getFree_draw_thick, attr_str);
            }
            if (getFree_draw_dash != 0)
            {
                attr_str = MyAttrs.attr___my_free_draw_dash(getFree_draw_dash, attr_str);
            }
            if (_myAttr != null && APP.isValid(_myAttr.shape_name))
            {
                attr_str = MyAttrs.attr___my_shape_name(_myAttr.shape_name, attr_str);
            }

            return ML.my_shape(eq_str, attr_str);
        }

        //========================================
        /// <summary>
        /// Rebuilds a grid's hash lines and labels from its fixed point, hash counts and settings: a
        /// major line at every hash and a minor line at every other grid cell, across the whole grid,
        /// and a label at every hash of each axis giving its value (hash number times the zoom).
        /// Hidden kinds are left out. Other shapes just lose any they had.
        /// </summary>
        public void reAddLinesAndLabels(string indent)
        {
            // Clearing comes first, so a shape that is not a grid, or a grid whose grids-per-hash
            // is not positive, ends with every list empty.
            clearLabelsLinesFor(indent);
            int gph = MyDrawing._getGridsPerHash(majorHashSizeScaler);
            if (myShape != MyBase.eDrawMode_Shape.eGrid || gph <= 0)
            {
                return;
            }
            // Worked example: fixed point (10, 10), grids per hash 2, 3 hashes left and 2 right.
            // That gives x0 = 10 - 6 = 4 and x1 = 10 + 4 = 14, so vertical lines are placed at
            // cells 4 through 14, skipping 10.
            int fx = getGrid_fixed_X, fy = getGrid_fixed_Y;
            int x0 = fx - getGrid_hashes_left * gph, x1 = fx + getGrid_hashes_right * gph;
            int y0 = fy - getGrid_hashes_up * gph, y1 = fy + getGrid_hashes_down * gph;

            // The axes themselves are drawn by the grid, so no line goes on them.
            for (int gx = x0; gx <= x1; gx++)
            {
                // A line is major when its offset from the axis is a whole number of hashes. C#'s
                // % can return a negative remainder, but only == 0 is tested, so the sign does not
                // matter: -6 % 2 is 0 (major) and -5 % 2 is -1 (minor).
                bool major = (gx - fx) % gph == 0;
                if (gx != fx && !(major ? hideMajor_HashLines : hideMinor_HashLines))
                    myLines_vert.Add(makeHashLine(indent, gx, y0, gx, y1, major, true));
            }
            // Horizontal lines run from x0 to x1 at each row between y0 and y1, with the same
            // major, minor and hide rules as the vertical lines.
            for (int gy = y0; gy <= y1; gy++)
            {
                bool major = (gy - fy) % gph == 0;
                if (gy != fy && !(major ? hideMajor_HashLines : hideMinor_HashLines))
                    myLines_horz.Add(makeHashLine(indent, x0, gy, x1, gy, major, false));
            }

            // Labels are placed one per hash, not per cell, at i * gph cells from the axis. The
            // origin (index 0) gets no label. A null from makeHashLabel is skipped.
            if (!hideHashLabels)
            {
                for (int i = -getGrid_hashes_left; i <= getGrid_hashes_right; i++)
                {
                    // The label value is the hash index times the zoom. For example, zoom 0.5 and
                    // i = -3 give a label of -1.5.
                    MyDrawnShape lab = (i != 0) ? makeHashLabel(indent, fx + i * gph, fy, i * gridZoomScaler, false) : null;
                    if (lab != null) myLabels_horz.Add(lab);
                }
                // Screen y grows downward, so the hashes above the x axis are the positive ones.
                for (int j = -getGrid_hashes_up; j <= getGrid_hashes_down; j++)
                {
                    // With zoom 1, j = -2 (two hashes above the axis) gives a label of 2, and j =
                    // 2 gives -2.
                    MyDrawnShape lab = (j != 0) ? makeHashLabel(indent, fx, fy + j * gph, -j * gridZoomScaler, true) : null;
                    if (lab != null) myLabels_vert.Add(lab);
                }
            }
        }

        /// <summary>
        /// One hash line of this grid, in drawing grid cells. It is owned by the grid but not its
        /// child: the grid draws its line lists itself.
        /// </summary>
        MyDrawnShape makeHashLine(string indent, int gx, int gy, int gx_end, int gy_end, bool major, bool vert)
        {
            // The start and end points passed here are zero. The real position is the grid start
            // and end cells set below. Width and colour come from the major or minor constants.
            MyDrawnShape line = new MyDrawnShape(indent, this, new MyPoint_Rel(0, 0), new MyPoint_Rel(0, 0),
                major ? SysConst.kDef_MajorHash_LineWidth : SysConst.kDef_MinorHash_LineWidth,
                major ? SysConst.kDef_MajorHash_Color : SysConst.kDef_MinorHash_Color);
            line.myGrid = this;
            line.isHashMark_Minor = !major;
            // For a major line, vert decides which flag is set. A minor line gets neither flag.
            line.isHashMark = major && !vert;
            line.isHashMarkVert = major && vert;
            line.setGrid_X(gx);
            line.setGrid_Y(gy);
            line.setGrid_end_X(gx_end);
            line.setGrid_end_Y(gy_end);
            return line;
        }

        /// <summary>
        /// One value label of this grid, a text box child placed at its hash (drawing grid cells),
        /// without handles of its own.
        /// </summary>
        MyDrawnShape makeHashLabel(string indent, int gx, int gy, float value, bool vert)
        {
            bool isNew = false;
            // Formatted with the invariant culture and at most three decimals. For example,
            // 1.23456 gives "1.235", 2 gives "2" and -0.5 gives "-0.5".
            string txt = value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            // The number is wrapped in mn inside an mrow inside a text field, and built by
            // ML.MakeFromXml. If that does not yield a MyDrawnShape, no label is made and the
            // caller skips it.
            MyDrawnShape lab = ML.MakeFromXml(indent, ML.makeShape_textField(ML.mrow(ML.mn(txt, ""), ""), true), false, null, ref isNew) as MyDrawnShape;
            if (lab == null)
                return null;
            lab.myGrid = this;
            lab.isHashMark = !vert;
            lab.isHashMarkVert = vert;
            // Start and end are the same cell, so the label is anchored at one point.
            lab.setGrid_X(gx);
            lab.setGrid_Y(gy);
            lab.setGrid_end_X(gx);
            lab.setGrid_end_Y(gy);
            myAddChild(indent, lab);
            return lab;
        }

        /// <summary>
        /// Refits the shape's rectangle to what it holds, the way the drawing lays shapes out: a text
        /// box to its text (and its grid size to match), a grid to its hashes, any other shape to its
        /// grid size. pt, when given, is where it is put; the drawing's next layout places it on its
        /// grid cells again. The handles follow the new rectangle.
        /// </summary>
        public void adjustShape_SizeLoc(string indent, MyPoint pt = null)
        {
            // The drawing is looked up in this order: the shape's own, then its grid's, then
            // APP.Selected_Drawing. With none of these, default_grid_spacing is used.
            MyDrawing drawing = Get_myDrawing(false) ?? myGrid?.Get_myDrawing(false) ?? APP.Selected_Drawing;
            int spacing = drawing != null ? drawing.grid_Spacing : default_grid_spacing;
            int w, h;
            switch (myShape)
            {
                case MyBase.eDrawMode_Shape.eTextBox:
                    // Without a child, a text box keeps its grid width and a height of 35.
                    w = getGrid_W * spacing;
                    h = 35;
                    if (ChildFirst() != null)
                    {
                        // With a child, its size is taken from the text and rounded up to whole
                        // cells. For example, w = 50 at spacing 20 gives (50 + 19) / 20 = 3 cells.
                        // The spacing > 0 test keeps the division safe.
                        w = ChildFirst().myW;
                        h = ChildFirst().myH;
                        if (spacing > 0)
                        {
                            setGrid_W((w + spacing - 1) / spacing);
                            setGrid_H((h + spacing - 1) / spacing);
                        }
                    }
                    break;
                case MyBase.eDrawMode_Shape.eGrid:
                    {
                        // A grid's size is its hashes times cells per hash times spacing. For
                        // example, 3 left and 2 right, gph 2 and spacing 20 give a width of 5 * 2
                        // * 20 = 200.
                        int gph = MyDrawing._getGridsPerHash(majorHashSizeScaler);
                        w = (getGrid_hashes_left + getGrid_hashes_right) * spacing * gph;
                        h = (getGrid_hashes_up + getGrid_hashes_down) * spacing * gph;
                    }
                    break;
                default:
                    w = getGrid_W * spacing;
                    h = getGrid_H * spacing;
                    break;
            }
            // A zero width or height becomes 13, so an empty shape still has an area on screen.
            if (w == 0) w = 13;
            if (h == 0) h = 13;
            // The rectangle keeps the current location unless pt is given. The handles are then
            // moved to fit it through moveCursorPts_Resize.
            myRect = new MyRectangle(pt ?? myLoc_Copy, w, h);
            moveCursorPts_Resize(indent, drawing);
        }

        public void clearLabelsLinesFor(string indent)
        {
            // Every label and line is removed with RemoveMe, and then all four lists are emptied,
            // so reAddLinesAndLabels starts from nothing.
            foreach (var lab in myLabels_horz)
            {
                lab.RemoveMe(indent, false);
            }
            foreach (var lab in myLabels_vert)
            {
                lab.RemoveMe(indent, false);
            }
            foreach (var lab in myLines_horz)
            {
                lab.RemoveMe(indent, false);
            }
            foreach (var lab in myLines_vert)
            {
                lab.RemoveMe(indent, false);
            }
            myLabels_horz.Clear();
            myLabels_vert.Clear();
            myLines_horz.Clear();
            myLines_vert.Clear();
        }


        public MyPoint Pt_Grid_FixedMoveMe(MyDrawing drawing)
        {
            // Converts the grid's fixed cell (the origin) to a point. With no drawing, the static
            // getPtFromGrid is used with default_grid_spacing. Otherwise the drawing's own
            // getPtFromGrid is used.
            MyPoint ret = new MyPoint();

            int tempX = getGrid_fixed_X;
            int tempY = getGrid_fixed_Y;
            if (drawing == null)
            {
                ret = MyDrawing.getPtFromGrid(drawing, tempX, tempY, default_grid_spacing);
            }
            else
            {
                ret = drawing.getPtFromGrid(tempX, tempY, 0);
            }
            return ret;
        }



        //-------------------
        /// <summary>
        /// A grid's zoom (units per hash on its labels and graphs) and major hash size, kept in the
        /// ZoomScaler and HashScaler attributes. An unset attribute (0) reads as 1.
        /// </summary>
        public float gridZoomScaler
        {
            get { return (_myAttr == null || _myAttr.ZoomScaler == 0) ? 1.0f : _myAttr.ZoomScaler; }
            // With no _myAttr, a set is dropped and the getter keeps returning 1.
            set { if (_myAttr != null) _myAttr.ZoomScaler = value; }
        }
        public float majorHashSizeScaler
        {
            get { return (_myAttr == null || _myAttr.HashScaler == 0) ? 1.0f : _myAttr.HashScaler; }
            set { if (_myAttr != null) _myAttr.HashScaler = value; }
        }

        public int Grid_Spacing
        {
            get
            {
                // Falls back to a spacing of 1 when the shape has no drawing.
                var gridZoom = Get_myDrawing(false);
                if (gridZoom != null)
                {
                    return gridZoom.grid_Spacing;
                }
                return 1;
            }
        }
        public static int getPixelsFrom_rem(int grid_rem, int grid_spacing)
        {
            // The remainder is in hundredths of a cell, so a remainder of 100 is one full spacing.
            // The result is rounded and exactly half rounds down: 25 at spacing 22 gives 550, so
            // 5, while 30 gives 660, so 7. A negative product never rounds, because its remainder
            // is never above 50.
            int total_size = grid_rem * grid_spacing;
            int remainder = total_size % 100;
            total_size = total_size / 100;
            if (remainder > 50)
            {
                total_size++;
            }
            return total_size;
        }
        public static MyPoint getPixelsFrom_rem(MyPoint grid_pt, int grid_x_rem, int grid_y_rem, int grid_spacing)
        {
            // Adds the rounded remainder pixels to each axis of a point already converted from
            // grid cells.
            return new MyPoint(
                    grid_pt.X + getPixelsFrom_rem(grid_x_rem, grid_spacing),
                    grid_pt.Y + getPixelsFrom_rem(grid_y_rem, grid_spacing)
                );
        }
        public MyPoint Pt_Grid_Start
        {
            get
            {
                var gridZoom = Get_myDrawing(false);
                if (gridZoom != null)
                {
                    // The start cell is converted to a point and its remainders are added in
                    // pixels. With no drawing, an empty MyPoint is returned.
                    MyPoint grid_pt = gridZoom.getPtFromGrid(getGrid_X, getGrid_Y, 0);
                    grid_pt = getPixelsFrom_rem(grid_pt, getGrid_X_rem, getGrid_Y_rem, gridZoom.grid_Spacing);
                    return grid_pt;
                }
                return new MyPoint();
            }
        }
        public MyPoint Pt_Grid_End
        {
            get
            {
                var gridZoom = Get_myDrawing(false);
                if (gridZoom != null)
                {
                    // Same as Pt_Grid_Start, but for the end cell and its remainders.
                    MyPoint grid_pt = gridZoom.getPtFromGrid(getGrid_end_X, getGrid_end_Y, 0);
                    grid_pt = getPixelsFrom_rem(grid_pt, getGrid_end_X_rem, getGrid_end_Y_rem, gridZoom.grid_Spacing);
                    return grid_pt;
                }
                return new MyPoint();
            }
        }

        public MyPoint Pt_Grid_vertLineTop
        {
            get
            {
                var gridZoom = Get_myDrawing(false);
                if (gridZoom != null)
                {
                    // Top of the grid's vertical axis, with no remainder added, and an empty point
                    // when there is no drawing.
                    MyPoint grid_pt = gridZoom.getPtFromGrid(getGrid_vertLineTop_X, getGrid_vertLineTop_Y, 0);
                    return grid_pt;
                }
                return new MyPoint();
            }
        }

        public MyPoint Pt_Grid_vertLineBot
        {
            get
            {
                var gridZoom = Get_myDrawing(false);
                if (gridZoom != null)
                {
                    MyPoint grid_pt = gridZoom.getPtFromGrid(getGrid_vertLineBot_X, getGrid_vertLineBot_Y, 0);
                    return grid_pt;
                }
                return new MyPoint();
            }
        }

        /// <summary>
        /// The vertical axis sits on the fixed column and spans the hashes above and below. For
        /// example, fixed Y 10, 3 hashes up and gph 2 give a top row of 4, the same as y0 in
        /// reAddLinesAndLabels.
        /// </summary>
        public int getGrid_vertLineTop_X { get { return getGrid_fixed_X; } }
        public int getGrid_vertLineTop_Y
        {
            get
            {
                return getGrid_fixed_Y - (getGrid_hashes_up * MyDrawing._getGridsPerHash(majorHashSizeScaler));
            }
        }

        public int getGrid_vertLineBot_X { get { return getGrid_fixed_X; } }
        public int getGrid_vertLineBot_Y
        {
            get
            {
                // Bottom row of the vertical axis: the fixed Y plus the hashes below times cells
                // per hash.
                return getGrid_fixed_Y + (getGrid_hashes_down * MyDrawing._getGridsPerHash(majorHashSizeScaler));
            }
        }

        //========================================
        public bool isTextBox { get { return myShape == MyBase.eDrawMode_Shape.eTextBox; } }
        public bool isGrid { get { return myShape == MyBase.eDrawMode_Shape.eGrid; } }
        public bool isFreeDraw { get { return myShape == MyBase.eDrawMode_Shape.eFreeDraw; } }

        public double angleRadians
        {
            get
            {
                // Converts the stored degrees. For example, 90 gives π/2.
                return MyDrawnShape.deg2Radians(angleDegrees);
            }
        }
        public int angleDegrees
        {
            get
            {
                // Degrees are stored in _myAttr.angle. With no _myAttr the angle reads as 0, and
                // getXml_Shape then writes no angle attribute.
                if (_myAttr != null)
                {
                    return _myAttr.angle;
                }
                return 0;
            }
        }

        public int set_angleDegrees(string indent, int t)
        {
            // With no _myAttr nothing is stored, yet t is still returned, so the return value does
            // not show that the angle was kept.
            if (_myAttr != null)
            {
                _myAttr.angle = t;
            }
            return t;
        }
        public static double rad2Degrees(double rad)
        {
            // For example, π gives 180. deg2Radians below is the inverse.
            return rad * 180 / Math.PI;
        }
        public static double deg2Radians(double deg)
        {
            return Math.PI * deg / 180.0;
        }
    }
}
