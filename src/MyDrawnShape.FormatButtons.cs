/*
 * Handles the per-shape format controls of a drawn shape: free-draw and line format pickers
 * (thickness, dash, colour, arrow ends), the pencil, eraser and brush buttons, the grid setting
 * buttons, and the equation boxes attached to a grid. Each static click handler casts the clicked
 * MyShapeButton's _myParent to the owning MyDrawnShape, changes one current setting, refreshes the
 * shape's icon, closes the picker and autosaves. The static OpenFormatButtons collection records
 * which picker lists are open, and ClearOpenFormatLists empties it before a new picker opens, so
 * only one set is shown at a time. Opening a picker pushes a drawing auto-resize and closing it
 * pops one, so the two calls must stay paired. The static currentFreeDrawShape names the one shape
 * that owns free draw or erase, and FreeDraw_Off clears it.
 */
using System;
using DebugStuff;
 
namespace FenvaTra
{
    public partial class MyDrawnShape : MyStack
    {
        /// <summary>
        /// Moves every freehand point one grid hash left, right, up or down, in the percent units
        /// the points are stored in. One hash is 100 divided by the number of hashes across (or
        /// down). For example, 4 hashes left and 6 right give one step of 10.0, so X 42.0 becomes
        /// 52.0 on left_right 1, and X 95.0 becomes 105.0, which is clamped to 99.9. left_right and
        /// up_down values other than -1 or 1 leave that axis as it is.
        /// </summary>
        public  void        moveFreeDraw(string indent, int left_right, int up_down)
        {
            if (gridPoint_FreeDraw_List != null && gridPoint_FreeDraw_List.Count > 0)
            {
                // Both steps are computed once, before the loop, so every point moves by the same
                // amount.
                float   one_left_right = 100.0f / (getGrid_hashes_right + getGrid_hashes_left),
                        one_up_down    = 100.0f / (getGrid_hashes_up    + getGrid_hashes_down);

                foreach (MyPoint_Rel p in gridPoint_FreeDraw_List)
                {
                    // A copy of the point before the move, used for the debug print below.
                    MyPoint_Rel p_orig = new MyPoint_Rel(p.X, p.Y);
                    // Negative coordinates are skipped, so stroke breaks stored as (-1,-1) keep
                    // that value and are not clamped into the 0 to 99.9 range.
                    if (p.X >= 0)
                    {
                        if (left_right == -1)
                            p.X = System.Math.Min(99.9f, System.Math.Max(0.0f, p.X - one_left_right));
                        else
                        if (left_right == 1)
                            p.X = System.Math.Min(99.9f, System.Math.Max(0.0f, p.X + one_left_right));
                    }
                    if (p.Y >= 0)
                    {
                        if (up_down == -1)
                            p.Y = System.Math.Min(99.9f, System.Math.Max(0.0f, p.Y - one_up_down  ));
                        else
                        if (up_down == 1)
                            p.Y = System.Math.Min(99.9f, System.Math.Max(0.0f, p.Y + one_up_down  ));
                    }

                    MyDebug.DPrint(Global.sprintf("orig: {0}   new {1}", p_orig.ToString(), p.ToString()));
                }
            }
        }
        /// <summary>
        /// Turns this shape's selection buttons on or off. For a grid, the buttons of each of its
        /// equation boxes follow the same setting. Turning off also closes both format pickers.
        /// When the parent drawing has more than one shape selected, the free-draw buttons of every
        /// selected shape are hidden.
        /// </summary>
        public  void        setupSelectedStuff(string indent, bool on_off)
        {
            setButtons(indent, on_off);
            // Only a grid shape with a non-empty equation list has equation boxes to update.
            if (myShape == MyBase.eDrawMode_Shape.eGrid && APP.isValid(graphEq_List))
            {
                MyForEach<MyGraphEq> foreach_graphEq_List = new MyForEach<MyGraphEq>(graphEq_List.ToArray(), false);
                while (foreach_graphEq_List.inRange)
                {
                    MyDrawnShape  eq_box = foreach_graphEq_List.current.eq_box;
                    eq_box.setButtons(indent, on_off);
                    foreach_graphEq_List.next();
                }
            }
            // Both pickers are closed only on deselect; selecting does not open them, because the
            // format buttons open them.
            if (on_off == false)
            {
                FD_turnFormatButtons (indent, on_off);
                Line_turnFormatButtons(indent, on_off);
            }

            MyDrawing    d = _myParent as MyDrawing;
            if (d != null)
            {
                // With several shapes selected, no shape shows its free-draw buttons, and any free
                // draw that one of them owns ends through shapeBut_FreeDraw_All_off.
                if (d.Selected_Shapes.Count > 1)
                {
                    MyForEach<MyBase> foreach_Selected_Shapes = new MyForEach<MyBase> (d.Selected_Shapes.ToArray());
                    while (foreach_Selected_Shapes.inRange)
                    {
                        (foreach_Selected_Shapes.current as MyDrawnShape).shapeBut_FreeDraw_All_off(indent);
                        foreach_Selected_Shapes.next();
                    }
                }
            }
        }
        /// <summary>
        /// Shows or hides this shape's free-draw thickness, dash and colour pickers. Opening
        /// registers the three lists in OpenFormatButtons so that ClearOpenFormatLists can find
        /// them later. Closing takes them out again.
        /// </summary>
        public  void        FD_turnFormatButtons(string indent, bool on_off)
        {
            if (on_off == true)
            {
                OpenFormatButtons.Add(FD_ThickList);
                OpenFormatButtons.Add(FD_DashList );
                OpenFormatButtons.Add(FD_ColorList);

                // Pushes a drawing auto-resize while the picker is open; the off branch pops it,
                // so each open needs exactly one matching close.
                MyView_Stk.doDrawingAutoResize_push(indent, Get_myDrawing());
            }
            else
            {
                OpenFormatButtons.Remove(FD_ThickList);
                OpenFormatButtons.Remove(FD_DashList );
                OpenFormatButtons.Remove(FD_ColorList);

                MyView_Stk.doDrawingAutoResize_pop(indent, Get_myDrawing());
            }
           
            // Visibility is set last, on every button of all three lists, in both branches.
            foreach (MyShapeButton b in FD_ThickList)
                b.MySetIsVisible(indent, on_off);
            foreach (MyShapeButton b in FD_DashList)
                b.MySetIsVisible(indent, on_off);
            foreach (MyShapeButton b in FD_ColorList)
                b.MySetIsVisible(indent, on_off);
        }
        /// <summary>
        /// Same as FD_turnFormatButtons, but for the line thickness, dash and colour pickers.
        /// </summary>
        public  void        Line_turnFormatButtons(string indent, bool on_off)
        {
            if (on_off == true)
            {
                OpenFormatButtons.Add(Line_ThickList);
                OpenFormatButtons.Add(Line_DashList );
                OpenFormatButtons.Add(Line_ColorList);

                // Paired with the pop in the off branch, as for the free-draw picker.
                MyView_Stk.doDrawingAutoResize_push(indent, Get_myDrawing());
            }
            else
            {
                OpenFormatButtons.Remove(Line_ThickList);
                OpenFormatButtons.Remove(Line_DashList );
                OpenFormatButtons.Remove(Line_ColorList);

                MyView_Stk.doDrawingAutoResize_pop(indent, Get_myDrawing());
            }
           
            foreach (MyShapeButton b in Line_ThickList)
                b.MySetIsVisible(indent, on_off);
            foreach (MyShapeButton b in Line_DashList)
                b.MySetIsVisible(indent, on_off);
            foreach (MyShapeButton b in Line_ColorList)
                b.MySetIsVisible(indent, on_off);
        }
        /// <summary>
        /// Hides every button of every open picker list and removes each list from
        /// OpenFormatButtons. This runs before a picker opens, so at most one picker's lists stay
        /// registered.
        /// </summary>
        public static void  ClearOpenFormatLists(String indent)
        {
            // The loop walks an array taken from OpenFormatButtons, because it removes entries
            // from that collection as it goes.
            MyForEach<MyLinkedList<MyShapeButton>> foreach_BtnList = new MyForEach<MyLinkedList<MyShapeButton>>(OpenFormatButtons.ToArray());
            while (foreach_BtnList.inRange)
            {
                MyLinkedList<MyShapeButton>  btnList = foreach_BtnList.current;
                foreach (MyShapeButton b in btnList)
                    b.MySetIsVisible(indent, false);

                OpenFormatButtons.Remove(btnList);
                foreach_BtnList.next();
            }
        }


        /// <summary>
        /// Click handler of the free-draw format button: closes whatever picker is open, then opens
        /// this shape's free-draw picker and queues a redraw of the clicked button's row.
        /// </summary>
        public static eKeyBehavior  myBut_FD_Format_(object o)
        {
            String indent = MyDebug.GetIndent("myBut_FD_Format_");
            MyDebug.DPrint(Global.sprintf(indent));
            // The clicked button's parent is the shape whose settings the picker changes.
            MyDrawnShape    b = (MyDrawnShape)((MyShapeButton)o)._myParent;

            // Clearing first keeps the line picker and the free-draw picker from being open
            // together.
            ClearOpenFormatLists(indent);
            b.FD_turnFormatButtons (indent, true);

            APP.addToDo_RedrawRow(indent, (MyBase)o);
            return eKeyBehavior.DoNothing;
        }
        /// <summary>
        /// Click handler of the line format button; it works like myBut_FD_Format_, but opens the
        /// line picker.
        /// </summary>
        public static eKeyBehavior  myBut_Line_Format_(object o)
        {
            String indent = MyDebug.GetIndent("myBut_Line_Format_");
            MyDebug.DPrint(Global.sprintf(indent));
            MyDrawnShape    b = (MyDrawnShape)((MyShapeButton)o)._myParent;

            ClearOpenFormatLists(indent);
            b.Line_turnFormatButtons(indent, true);

            APP.addToDo_RedrawRow(indent, (MyBase)o);
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Each picker button passes its own fixed index to the shared handler: thickness 1 to 4,
        /// colour 0 to 6, dash 0 to 2.
        /// </summary>
        public static eKeyBehavior  myBut_FD_Thick_1(object o) { do_FD_Thick(MyDebug.GetIndent("myBut_FD_Thick_1"), (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Thick_2(object o) { do_FD_Thick(MyDebug.GetIndent("myBut_FD_Thick_2"), (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Thick_3(object o) { do_FD_Thick(MyDebug.GetIndent("myBut_FD_Thick_3"), (MyShapeButton)o, 3); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Thick_4(object o) { do_FD_Thick(MyDebug.GetIndent("myBut_FD_Thick_4"), (MyShapeButton)o, 4); return eKeyBehavior.DoNothing; }

        public static eKeyBehavior  myBut_FD_Color_0(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_0"), (MyShapeButton)o, 0); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Color_1(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_1"), (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Color_2(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_2"), (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Color_3(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_3"), (MyShapeButton)o, 3); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Color_4(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_4"), (MyShapeButton)o, 4); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Color_5(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_5"), (MyShapeButton)o, 5); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Color_6(object o) { do_FD_Color(MyDebug.GetIndent("myBut_FD_Color_6"), (MyShapeButton)o, 6); return eKeyBehavior.DoNothing; }

        public static eKeyBehavior  myBut_FD_Dash_0(object o)  { do_FD_Dash (MyDebug.GetIndent("myBut_FD_Dash_0"),  (MyShapeButton)o, 0); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Dash_1(object o)  { do_FD_Dash (MyDebug.GetIndent("myBut_FD_Dash_1"),  (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_FD_Dash_2(object o)  { do_FD_Dash (MyDebug.GetIndent("myBut_FD_Dash_2"),  (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }

        /// <summary>
        /// Stores the chosen free-draw thickness, redraws the format button icon so that it shows
        /// the new pencil, closes the picker and autosaves.
        /// </summary>
        static void             do_FD_Thick(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            p.curFD_ThickNum          = which;
            p.do_FD_Icon(indent);
            // Closing here pops the auto-resize that opening the picker pushed.
            p.FD_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }
        /// <summary>
        /// Stores the chosen free-draw colour index, clamped to the last entry of ShapeColorList.
        /// For example, with 5 colours, index 6 becomes 4.
        /// </summary>
        static void             do_FD_Color(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            if (which >= ShapeColorList.Length)
                which = ShapeColorList.Length - 1;
            p.curFD_ColorNum          = which;
            p.do_FD_Icon(indent);
            p.FD_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }
        /// <summary>
        /// Stores the dash index without an icon refresh, because do_FD_Icon builds the icon only
        /// from thickness and colour.
        /// </summary>
        static void             do_FD_Dash(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            p.curFD_DashNum           = which;
            p.FD_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }
        /// <summary>
        /// Rebuilds the free-draw format button's icon as a pencil of the current thickness,
        /// recoloured to the current free-draw colour. Does nothing if the shape has no such
        /// button.
        /// </summary>
        void            do_FD_Icon(string indent)
        {
            if (myBut_FD_Format == null)
                return;
            MyColor     p = curFD_Color;
            ML.EntityPair e;
            switch (curFD_ThickNum)
            {
                // Any thickness outside 1 to 4 falls through to the same pencil as thickness 1.
                default: // should not happen
                case 1: e = Entity.Pencil_1; break;
                case 2: e = Entity.Pencil_2; break;
                case 3: e = Entity.Pencil_3; break;
                case 4: e = Entity.Pencil_4; break;
            }
            // The pencil entity is copied with the colour applied, so the shared Entity value
            // itself is not recoloured.
            ML.EntityPair     c = ML.EntityPair.makeEntityCopy(e, p);
            myBut_FD_Format.setEntity(indent, c);
        }

        /// <summary>
        /// Line picker buttons, mapped to indexes the same way as the free-draw buttons.
        /// </summary>
        public static eKeyBehavior  myBut_Line_Thick_1(object o) { do_Line_Thick(MyDebug.GetIndent("myBut_Line_Thick_1"), (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Thick_2(object o) { do_Line_Thick(MyDebug.GetIndent("myBut_Line_Thick_2"), (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Thick_3(object o) { do_Line_Thick(MyDebug.GetIndent("myBut_Line_Thick_3"), (MyShapeButton)o, 3); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Thick_4(object o) { do_Line_Thick(MyDebug.GetIndent("myBut_Line_Thick_4"), (MyShapeButton)o, 4); return eKeyBehavior.DoNothing; }

        public static eKeyBehavior  myBut_Line_Color_0(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_0"), (MyShapeButton)o, 0); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Color_1(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_1"), (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Color_2(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_2"), (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Color_3(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_3"), (MyShapeButton)o, 3); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Color_4(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_4"), (MyShapeButton)o, 4); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Color_5(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_5"), (MyShapeButton)o, 5); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Color_6(object o) { do_Line_Color(MyDebug.GetIndent("myBut_Line_Color_6"), (MyShapeButton)o, 6); return eKeyBehavior.DoNothing; }

        public static eKeyBehavior  myBut_Line_Dash_0(object o)  { do_Line_Dash (MyDebug.GetIndent("myBut_Line_Dash_0"),  (MyShapeButton)o, 0); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Dash_1(object o)  { do_Line_Dash (MyDebug.GetIndent("myBut_Line_Dash_1"),  (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Dash_2(object o)  { do_Line_Dash (MyDebug.GetIndent("myBut_Line_Dash_2"),  (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }

        /// <summary>
        /// Stores the chosen line thickness, refreshes the line format icon, closes the line picker
        /// and autosaves.
        /// </summary>
        private static void   do_Line_Thick(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            p.curLine_ThickNum        = which;
            p.do_Line_Icon(indent);
            p.Line_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }
        /// <summary>
        /// The four arrow buttons pass 0 to 3, which do_Line_Arrow turns into an end type.
        /// </summary>
        public static eKeyBehavior  myBut_Line_Arrow_0(object o) { do_Line_Arrow(MyDebug.GetIndent("myBut_Line_Arrow_0"), (MyShapeButton)o, 0); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Arrow_1(object o) { do_Line_Arrow(MyDebug.GetIndent("myBut_Line_Arrow_1"), (MyShapeButton)o, 1); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Arrow_2(object o) { do_Line_Arrow(MyDebug.GetIndent("myBut_Line_Arrow_2"), (MyShapeButton)o, 2); return eKeyBehavior.DoNothing; }
        public static eKeyBehavior  myBut_Line_Arrow_3(object o) { do_Line_Arrow(MyDebug.GetIndent("myBut_Line_Arrow_3"), (MyShapeButton)o, 3); return eKeyBehavior.DoNothing; }
        /// <summary>
        /// Maps 0 to no arrow, 1 to an end arrow, 2 to a start arrow and 3 to arrows at both ends.
        /// Any other index leaves the end type unchanged, but the icon is still refreshed, the
        /// picker closed and the drawing saved.
        /// </summary>
        private static void         do_Line_Arrow(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            switch (which)
            {
                case 0: p.                   setEndType(MyBase.eEndType.none); break;
                case 1: p.                   setEndType(MyBase.eEndType.end_arrow_0); break;
                case 2: p.                   setEndType(MyBase.eEndType.start_arrow_0); break;
                case 3: p.                   setEndType(MyBase.eEndType.both_arrow_0); break;
            }
            p.do_Line_Icon(indent);
            p.Line_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }

        /// <summary>
        /// Stores the line colour index, clamped to the last entry of ShapeColorList in the same
        /// way as do_FD_Color.
        /// </summary>
        private static void         do_Line_Color(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            if (which >= ShapeColorList.Length)
                which = ShapeColorList.Length - 1;
            p.curLine_ColorNum        = which;
            p.do_Line_Icon(indent);
            p.Line_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }
        /// <summary>
        /// Stores the line dash index; as with do_FD_Dash, the icon is not refreshed.
        /// </summary>
        private static void         do_Line_Dash(string indent, MyShapeButton button, int which)
        {
            MyDrawnShape    p = (MyDrawnShape)button._myParent;
            p.curLine_DashNum         = which;
            p.Line_turnFormatButtons("", false);

            APP.DoAutoSave_Local(indent);
        }

        /// <summary>
        /// Matches the four thickness buttons and the cases 1 to 4 in do_FD_Icon.
        /// </summary>
        static public int numberOfThickness { get { return 4; } }

        /// <summary>
        /// Builds the line format icon from the Settings entity recoloured to the current line
        /// colour. Thickness, dash and arrows do not change how it looks, even though their
        /// handlers call it.
        /// </summary>
        void            do_Line_Icon(string indent)
        {
            if (myBut_Line_Format == null)
                return;
            MyColor     p = curLine_Color;
            ML.EntityPair e = Entity.Settings;
            ML.EntityPair     c = ML.EntityPair.makeEntityCopy(e, p);
            myBut_Line_Format.setEntity(indent, c);
        }

        /// <summary>
        /// Adds one equation to this grid and returns it, or null if its box cannot be built.
        /// Builds the equation box from eq_xml, gives it delete and add buttons, applies the colour
        /// and thickness as its line settings, links it back to this grid and lays it out as a
        /// child of the grid.
        /// </summary>
        public MyGraphEq    graphEq_List__Add(string indent, string eq_xml, int color, int thickness)
        {
            // whichColor wraps back to 0 once it runs past the end of graphColorList.
            if (whichColor >= graphColorList.Length)
                whichColor = 0;

            // The equation list is created on the first add.
            if (graphEq_List == null)
                graphEq_List = new MyLinkedList<MyGraphEq>();
            MyGraphEq   r = new MyGraphEq(this, eq_xml, 1, 1);
            string    eq_box_xml = eq_xml;
            // The box needs a text field, so eq_xml is wrapped in one unless it already is one.
            if (!eq_xml.StartsWith("<my_textfield"))
                eq_box_xml = ML.my_textfield     (eq_box_xml);
            string  stk_xml = ML.makeShape_textField  (eq_box_xml, true);

            // b is passed by reference to MakeFromXml; its value is not read afterwards.
            bool    b = false;
            // Both buttons are squares whose sides equal the box height. Delete calls
            // do_eqBoxBut_del and add calls gridBut_Add, and each handler finds the grid through
            // the box's myGrid.
            MyShapeButton     myBut_DeleteEq = new MyShapeButton   (indent, new MyXml (ML.mrow (ML.mo (Entity.CloseSm,   "") ,"")), 
                                                                                           new MyRectangle(SysConst.kDef_Graph_EqBox_Size_H, SysConst.kDef_Graph_EqBox_Size_H),
                                                                                           new MyTouches(do_eqBoxBut_del, null, null));
                                  myBut_DeleteEq.Set_myBorder(indent, MyColors.DarkBlue, 1);
                                  myBut_DeleteEq.SetChildSingleNodeSize(indent);
            MyShapeButton     myBut_AddEq =    new MyShapeButton   (indent, new MyXml (ML.mrow (ML.mo (Entity.AddSm,   "") ,"")), 
                                                                                           new MyRectangle(SysConst.kDef_Graph_EqBox_Size_H, SysConst.kDef_Graph_EqBox_Size_H),
                                                                                           new MyTouches(gridBut_Add, null, null));
                                  myBut_AddEq.   Set_myBorder(indent, MyColors.DarkBlue, 1);
                                  myBut_AddEq.   SetChildSingleNodeSize(indent);
            r.eq_box  = (MyDrawnShape)ML.MakeFromXml(indent, stk_xml, false, null, ref b);
            // When parsing fails, the method returns null and nothing is added to the list or to
            // the grid; the two buttons just made are dropped.
            if (r.eq_box == null)
                r = null;
            else
            {
                // The equation is listed before the box is configured, so it is in graphEq_List
                // before the box is attached and laid out below.
                graphEq_List.Add(r);

                r.eq_box.myHorzAlign = eHorzAlign.Center;
                r.eq_box.isGraphEquationBox = true;
                r.eq_box.ChildFirst().Set_fixed_Size(indent, new MySize(SysConst.kDef_Graph_EqBox_Size_W, SysConst.kDef_Graph_EqBox_Size_H));
                r.eq_box.               myBut_DeleteEq = myBut_DeleteEq;
                r.eq_box.               myBut_AddEq    = myBut_AddEq   ;
                // The box keeps the equation's colour and thickness as its line settings.
                r.eq_box.curLine_ColorNum = color;
                r.eq_box.curLine_ThickNum = thickness;
                
                r.eq_box.               myAddChild(indent, r.eq_box.myBut_DeleteEq);
                r.eq_box.               myAddChild(indent, r.eq_box.myBut_AddEq);

                r.eq_box.setBorderType(eBorderType.Top | eBorderType.Bottom | eBorderType.Left | eBorderType.Right |
                                                                            eBorderType.Thick,
                                                                             eBorderType.none, eBorderType.none, eBorderType.none);

                r.eq_box.addShapeFormatButtons(indent);
                r.eq_box.Set_fixed_Size(indent, new MySize(SysConst.kDef_Graph_EqBox_Size_W, SysConst.kDef_Graph_EqBox_Size_H));
                
                // These back-links let the box's buttons reach the grid and the equation:
                // gridBut_Add reads myGrid, and do_eqBoxBut_del reads both.
                r.eq_box.myGrid        = this;
                r.eq_box.myGraphEq     = r;
                r.eq_box.setIsLeaveEmptyBox();
                r.eq_box._myBackgroundColor = SysConst.kDef_Drawing_BackColor;
                r.eq_box.setBorderType(eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
                myAddChild(indent, r.eq_box);
                // Size and location are computed right away, so the new box has a place before the
                // next redraw.
                MyView_Stk.calcSizeLoc_withTempVS(indent, r.eq_box);
                // An autosave happens only when a topmost page dialog exists.
                if (APP.getTopmostPageDiag() != null)
                    APP.DoAutoSave_Local(indent);
            }
            return r;
        }

        /// <summary>
        /// Converts each stored relative corner point into a point for the shape's current width
        /// and height, and returns a new list of new points. No entries are skipped and there is no
        /// check for (-1,-1). The list is empty when no corners are stored.
        /// </summary>
        public  MyArrayList<MyPoint>    getGridPoint_AdjCorners_List(string indent)
        {
            MyArrayList<MyPoint>    retList = new MyArrayList<MyPoint>();
            if (gridPoint_AdjCorners_List != null)
            {
                foreach (MyPoint_Rel p in gridPoint_AdjCorners_List) 
                {
                    MyPoint myPt = p.myPt(myRect.W, myRect.H);
                    retList.Add(new MyPoint(myPt));
                }
            }
            return retList;
        }
        /// <summary>
        /// Same conversion for the freehand points. The returned points are new objects, so
        /// changing them does not move the stored points; a stroke break stays (-1,-1), invalid.
        /// </summary>
        public  MyArrayList<MyPoint>    getGridPoint_FreeDraw_List(string indent)
        {
            MyArrayList<MyPoint>    retList = new MyArrayList<MyPoint>();
            if (gridPoint_FreeDraw_List != null)
            {
                foreach (MyPoint_Rel p in gridPoint_FreeDraw_List) 
                {
                    // A stroke break is passed through as (-1,-1) instead of being scaled by the
                    // shape size.
                    MyPoint myPt = (p.X == -1 || p.Y == -1) ? new MyPoint(-1, -1) : p.myPt(myRect.W, myRect.H);
                    retList.Add(new MyPoint(myPt));
                }
            }
            return retList;
        }
        #region Free-draw and grid buttons

        /// <summary>
        /// Shows this shape's pencil, eraser, brush and format buttons and its line format button,
        /// as they stand for the shape when it is selected.
        /// </summary>
        public  void        shapeBut_FreeDraw_state(string indent)
        {
            // Unlike setupSelectedStuff, this sets visibility only; the picker lists are left as
            // they are.
            foreach (MyShapeButton b in FD_ButtonList)
                b.MySetIsVisible(indent, true);
            myBut_Line_Format?.MySetIsVisible(indent, true);
        }
        /// <summary>
        /// Hides those buttons; a free draw or erase going on in this shape ends with them.
        /// </summary>
        public  void        shapeBut_FreeDraw_All_off(string indent)
        {
            foreach (MyShapeButton b in FD_ButtonList)
                b.MySetIsVisible(indent, false);
            myBut_Line_Format?.MySetIsVisible(indent, false);
            // Free draw ends only when this shape is the one that owns it, so hiding another
            // shape's buttons does not stop it.
            if (currentFreeDrawShape == this)
                FreeDraw_Off(indent);
        }
        /// <summary>
        /// Sets the drag state back to Idle only when it is free draw or erase, so other drags are
        /// left alone. The owner is cleared in every case.
        /// </summary>
        static void         FreeDraw_Off(string indent)
        {
            if (APP.DD__isStateDraggable(APP.eDD__StateDraggable.freeDraw) || APP.DD__isStateDraggable(APP.eDD__StateDraggable.freeDraw_erase))
            {
                APP.DD__setState(indent, APP.eDD__State.Idle);
            }
            currentFreeDrawShape = null;
        }
        /// <summary>
        /// The pencil and the eraser put the shape in free draw (or erase) until the pen is lifted
        /// off the shape; pressing the same button again ends it at once.
        /// </summary>
        static eKeyBehavior do_FreeDraw_mode(string indent, object o, APP.eDD__StateDraggable mode)
        {
            MyDrawnShape    p = (MyDrawnShape)((MyShapeButton)o)._myParent;
            // Pressing the button of the mode already running on this shape toggles it off.
            // Pressing the eraser while the pencil runs, or pressing either button on another
            // shape, switches to the new mode and owner.
            if (currentFreeDrawShape == p && APP.DD__isStateDraggable(mode))
            {
                FreeDraw_Off(indent);
            }
            else
            {
                // The state is set first: entering free draw clears currentFreeDrawShape.
                APP.DD__setState(indent, APP.eDD__State.Dragging);
                APP.DD__setStateDraggable(indent, mode);
                // Set after the state calls, so it is not cleared by them.
                currentFreeDrawShape = p;
            }
            APP.addToDo_RedrawRow(indent, p);
            return eKeyBehavior.DoNothing;
        }
        public static eKeyBehavior  myBut_FreeDraw(object o)       { return do_FreeDraw_mode(MyDebug.GetIndent("myBut_FreeDraw"), o, APP.eDD__StateDraggable.freeDraw); }
        public static eKeyBehavior  myBut_FreeDraw_erase(object o) { return do_FreeDraw_mode(MyDebug.GetIndent("myBut_FreeDraw_erase"), o, APP.eDD__StateDraggable.freeDraw_erase); }
        /// <summary>
        /// The brush wipes every free-draw stroke off the shape.
        /// </summary>
        public static eKeyBehavior  myBut_FreeDraw_Clr(object o)
        {
            String indent = MyDebug.GetIndent("myBut_FreeDraw_Clr");
            MyDrawnShape    p = (MyDrawnShape)((MyShapeButton)o)._myParent;
            // The page is recorded for undo before the strokes go, so the clear can be undone. A
            // shape with no page gets no undo entry.
            p.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            // The strokes are replaced with an empty list, not null; moveFreeDraw and
            // getGridPoint_FreeDraw_List treat both as having no points.
            p.gridPoint_FreeDraw_List = new MyArrayList<MyPoint_Rel>();
            if (currentFreeDrawShape == p)
                FreeDraw_Off(indent);
            APP.addToDo_RedrawRow(indent, p);
            APP.DoAutoSave_Local(indent);
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Each grid setting is recorded for undo, applied, and the grid's borders, lines, labels and
        /// graphs are rebuilt from it before the row is redrawn and saved.
        /// </summary>
        static eKeyBehavior do_gridSetting(string indent, object o, Action<MyDrawnShape> change)
        {
            // Every grid button's parent is the grid itself.
            MyDrawnShape    g = (MyDrawnShape)((MyShapeButton)o)._myParent;
            g.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            // The change runs before the extents below are worked out, so they use the new hash
            // counts and scalers.
            change(g);
            // The X extent is worked out from the fixed origin and the hash counts. For example,
            // fixed X 50, 4 hashes left, 6 right and 5 grids per hash give X from 30 to 80. Both Y
            // values are set to the fixed Y.
            int gph = MyDrawing._getGridsPerHash(g.majorHashSizeScaler);
            g.setGrid_X(g.getGrid_fixed_X - g.getGrid_hashes_left * gph);
            g.setGrid_Y(g.getGrid_fixed_Y);
            g.setGrid_end_X(g.getGrid_fixed_X + g.getGrid_hashes_right * gph);
            g.setGrid_end_Y(g.getGrid_fixed_Y);
            g.reAddLinesAndLabels(indent);
            g.reCalcGraph(indent);
            // The drawing's view stack is laid out again because the grid's content may have
            // changed size. Missing links are skipped.
            g.Get_myDrawing(false)?.Get_myView_Stk(false)?.CalcSizeLayout(indent);
            APP.addToDo_RedrawRow(indent, g);
            APP.DoAutoSave_Local(indent);
            return eKeyBehavior.DoNothing;
        }
        /// <summary>
        /// Zoom halves or doubles the units a hash stands for; the hash size halves or doubles the
        /// cells in a hash, down to one cell.
        /// </summary>
        public static eKeyBehavior  gridBut_ZoomIn(object o)      { return do_gridSetting(MyDebug.GetIndent("gridBut_ZoomIn"), o, g => g.gridZoomScaler = g.gridZoomScaler / 2); }
        /// <summary>
        /// Zooming out doubles gridZoomScaler, and hash zoom in doubles majorHashSizeScaler.
        /// </summary>
        public static eKeyBehavior  gridBut_ZoomOut(object o)     { return do_gridSetting(MyDebug.GetIndent("gridBut_ZoomOut"), o, g => g.gridZoomScaler = g.gridZoomScaler * 2); }
        public static eKeyBehavior  gridBut_HashZoomIn(object o)  { return do_gridSetting(MyDebug.GetIndent("gridBut_HashZoomIn"), o, g => g.majorHashSizeScaler = g.majorHashSizeScaler * 2); }
        public static eKeyBehavior  gridBut_HashZoomOut(object o)
        {
            return do_gridSetting(MyDebug.GetIndent("gridBut_HashZoomOut"), o, g =>
            {
                // Halving is refused when the smaller scaler would give less than one grid per
                // hash.
                if (MyDrawing._getGridsPerHash(g.majorHashSizeScaler / 2) >= 1)
                    g.majorHashSizeScaler = g.majorHashSizeScaler / 2;
            });
        }
        /// <summary>
        /// Each toggle passes the negation of the current hide flag, so the set call's argument is
        /// the new hide value.
        /// </summary>
        public static eKeyBehavior  gridBut_MinorGrid(object o)   { return do_gridSetting(MyDebug.GetIndent("gridBut_MinorGrid"), o, g => g.setMinor_HashLines(!g.hideMinor_HashLines)); }
        public static eKeyBehavior  gridBut_MajorGrid(object o)   { return do_gridSetting(MyDebug.GetIndent("gridBut_MajorGrid"), o, g => g.setMajor_HashLines(!g.hideMajor_HashLines)); }
        public static eKeyBehavior  gridBut_AxisX(object o)       { return do_gridSetting(MyDebug.GetIndent("gridBut_AxisX"), o, g => g.setAxis_X(!g.hideAxis_X)); }
        public static eKeyBehavior  gridBut_AxisY(object o)       { return do_gridSetting(MyDebug.GetIndent("gridBut_AxisY"), o, g => g.setAxis_Y(!g.hideAxis_Y)); }
        public static eKeyBehavior  gridBut_Labels(object o)      { return do_gridSetting(MyDebug.GetIndent("gridBut_Labels"), o, g => g.setHashLabels(!g.hideHashLabels)); }
        /// <summary>
        /// The arrows move the axes one hash inside the grid, which keeps its borders.
        /// </summary>
        public static eKeyBehavior  gridBut_Center_up(object o)
        {
            return do_gridSetting(MyDebug.GetIndent("gridBut_Center_up"), o, g =>
            {
                // With no hash above the axis, nothing moves. The origin moves one hash and a hash
                // changes sides, so up plus down stays the same. For example, up 5, down 5, 4
                // grids per hash and fixed Y 40 become up 4, down 6, fixed Y 36.
                if (g.getGrid_hashes_up <= 0) return;
                g.setGrid_fixed_Y(g.getGrid_fixed_Y - MyDrawing._getGridsPerHash(g.majorHashSizeScaler));
                g.setGrid_hashes_up(g.getGrid_hashes_up - 1);
                g.setGrid_hashes_down(g.getGrid_hashes_down + 1);
            });
        }
        public static eKeyBehavior  gridBut_Center_down(object o)
        {
            return do_gridSetting(MyDebug.GetIndent("gridBut_Center_down"), o, g =>
            {
                // The mirror of gridBut_Center_up: fixed Y grows by one hash and a hash moves from
                // down to up.
                if (g.getGrid_hashes_down <= 0) return;
                g.setGrid_fixed_Y(g.getGrid_fixed_Y + MyDrawing._getGridsPerHash(g.majorHashSizeScaler));
                g.setGrid_hashes_down(g.getGrid_hashes_down - 1);
                g.setGrid_hashes_up(g.getGrid_hashes_up + 1);
            });
        }
        public static eKeyBehavior  gridBut_Center_left(object o)
        {
            return do_gridSetting(MyDebug.GetIndent("gridBut_Center_left"), o, g =>
            {
                // Horizontal version: fixed X moves one hash lower and a hash moves from left to
                // right, so the total across is unchanged.
                if (g.getGrid_hashes_left <= 0) return;
                g.setGrid_fixed_X(g.getGrid_fixed_X - MyDrawing._getGridsPerHash(g.majorHashSizeScaler));
                g.setGrid_hashes_left(g.getGrid_hashes_left - 1);
                g.setGrid_hashes_right(g.getGrid_hashes_right + 1);
            });
        }
        public static eKeyBehavior  gridBut_Center_right(object o)
        {
            return do_gridSetting(MyDebug.GetIndent("gridBut_Center_right"), o, g =>
            {
                // Fixed X grows by one hash and a hash moves from right to left. Nothing changes
                // when no hash is left on the right.
                if (g.getGrid_hashes_right <= 0) return;
                g.setGrid_fixed_X(g.getGrid_fixed_X + MyDrawing._getGridsPerHash(g.majorHashSizeScaler));
                g.setGrid_hashes_right(g.getGrid_hashes_right - 1);
                g.setGrid_hashes_left(g.getGrid_hashes_left + 1);
            });
        }
        /// <summary>
        /// Back to unit zoom and hash size with every line, axis and label shown.
        /// </summary>
        public static eKeyBehavior  gridBut_Reset(object o)
        {
            return do_gridSetting(MyDebug.GetIndent("gridBut_Reset"), o, g =>
            {
                // The hide setters get false, so lines, axes and labels are all shown again, in
                // keeping with the toggles above.
                g.gridZoomScaler = 1;
                g.majorHashSizeScaler = 1;
                g.setMinor_HashLines(false);
                g.setMajor_HashLines(false);
                g.setAxis_X(false);
                g.setAxis_Y(false);
                g.setHashLabels(false);
            });
        }

        /// <summary>
        /// The first colour number (1 up) no equation of the grid uses; when all are taken they are
        /// handed out again in turn.
        /// </summary>
        public static int   getNexGridEqColorNum(string indent, MyDrawnShape grid)
        {
            // Counts the grid's equations; the count is used only when every colour is taken.
            int count = (grid != null && grid.graphEq_List != null) ? grid.graphEq_List.Count : 0;
            // Index 0 of ShapeColorList is never handed out; the search starts at 1. A null grid
            // or an empty list gives 1.
            for (int c = 1; c < ShapeColorList.Length; c++)
            {
                bool used = false;
                if (grid != null && grid.graphEq_List != null)
                {
                    foreach (MyGraphEq eq in grid.graphEq_List)
                        if (eq.color == c) used = true;
                }
                if (!used)
                    return c;
            }
            // Once all are taken, the colours cycle through 1 to Length-1. With 7 colours, 6
            // equations give 1 + 6 % 6 = 1, and 7 equations give 2.
            return 1 + count % (ShapeColorList.Length - 1);
        }
        /// <summary>
        /// Adds an empty equation box to the grid, in the grid's next colour.
        /// </summary>
        public static MyGraphEq do_gridBut_Add(MyDrawnShape grid)
        {
            if (grid == null)
                return null;
            String indent = MyDebug.GetIndent("do_gridBut_Add");
            // Recorded for undo before the add, so the new box can be undone.
            grid.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            // The new box starts empty, in the next free colour, with thickness 2. Whether it is
            // autosaved depends on the check at the end of graphEq_List__Add.
            MyGraphEq   r = grid.graphEq_List__Add(indent, "", getNexGridEqColorNum(indent, grid), 2);
            APP.addToDo_RedrawRow(indent, grid);
            return r;
        }
        /// <summary>
        /// The add button of an equation box adds another equation to its grid.
        /// </summary>
        public static eKeyBehavior  gridBut_Add(object o)
        {
            MyDrawnShape    eq_box = (MyDrawnShape)((MyShapeButton)o)._myParent;
            // A box with no grid link reaches do_gridBut_Add with null, which returns null at
            // once.
            do_gridBut_Add(eq_box.myGrid);
            return eKeyBehavior.DoNothing;
        }
        /// <summary>
        /// The delete button of an equation box takes the box and its graph off the grid.
        /// </summary>
        public static eKeyBehavior  do_eqBoxBut_del(object o)
        {
            String indent = MyDebug.GetIndent("do_eqBoxBut_del");
            MyDrawnShape    eq_box = (MyDrawnShape)((MyShapeButton)o)._myParent;
            MyDrawnShape    grid = eq_box.myGrid;
            if (grid == null)
                return eKeyBehavior.DoNothing;
            // The page is recorded for undo before anything is removed.
            grid.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            // The equation leaves the list only if the box still links to it. The box itself is
            // detached either way.
            if (eq_box.myGraphEq != null)
                grid.graphEq_List.Remove(eq_box.myGraphEq);
            eq_box.RemoveMe(indent);
            APP.addToDo_RedrawRow(indent, grid);
            APP.DoAutoSave_Local(indent);
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Recomputes the curves of every equation on this grid.
        /// </summary>
        public  void        reCalcGraph(string indent)
        {
            if (graphEq_List == null)
                return;
            // The equation spacing is refreshed from the grid spacing before any curve is
            // recalculated.
            graphEq_Spacing = Grid_Spacing;
            foreach (MyGraphEq eq in graphEq_List.ToArray())
                eq.CalcGraph(indent);
        }
        #endregion Free-draw and grid buttons

        /// <summary>
        /// Turns "1" to "7" into that number. Any other string, an invalid one, or an exception
        /// (which is logged) gives 1. For example, "8" and "12" both give 1.
        /// </summary>
        int             getInteger     (string indent, string int_str)
        {
            try
            {
                if (APP.isValid(int_str))
                {
                    switch (int_str)
                    {
                        case "1": return 1;
                        case "2": return 2;
                        case "3": return 3;
                        case "4": return 4;
                        case "5": return 5;
                        case "6": return 6;
                        case "7": return 7;
                        default : return 1;
                    }
                }
            }
            catch (Exception e) { Global.DumpException_no_Assert(e); }
            return 1;
        }
    }
}
