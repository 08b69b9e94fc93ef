/*
 * Abstract dialog over a list of row stacks (rowStk_List) that the user moves through with arrow
 * keys or touches. Arrow keys follow each row stack's rowNav links, falling back to firstRow or
 * lastRow when nothing is current. Every selection ends in the subclass's newButtonSelected. The
 * current row stack is kept in one of two slots, one for equation rows and one for everything
 * else. Scrolling moves a three-line window and rebuilds through the abstract BuildRowStkFlds.
 * tip_selected copies the chosen text field's content through XML, inserts the copy at the
 * application cursor and closes the dialog.
 */
using DebugStuff;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenvaTra {
    public abstract class MyToolTip : MyLogicalDiagBase {
        public int                  MyFontSize;
        /// <summary>
        /// Height of the visible window in distinct rows. ScrollContentsUp stops once no more than
        /// this many rows remain from Display_FirstLine onward.
        /// </summary>
        private int                 Display_Lines = 3;
        private int                 Display_FirstLine;
        private int                 Display_TotalLines;
        public MyStack              _myHorzStk;
        public MyStack              CurrentTextField;
        bool                        noMargins;

        /// <summary>
        /// Read-only outside the class. It changes only through setCurrentRS, which also logs the
        /// new value's operator kind.
        /// </summary>
        MyRowStk                    ___CurrentRS;   public MyRowStk CurrentRS { get { return ___CurrentRS; } }
        public void setCurrentRS(string indent, MyRowStk t = null) {
             ___CurrentRS = t;
             MyDebug.DPrint_whereFrom(Global.sprintf("{0} set: {1} ", indent,MyOp.Get_eOp_for(t)));
        }
        MyRowStk ________CurrentRS_eq_or_row;
        /// <summary>
        /// Every assignment, including through setCurrentRS_eq_or_row, is logged with the value's
        /// operator kind.
        /// </summary>
        MyRowStk ___CurrentRS_eq_or_row { 
            get { return ________CurrentRS_eq_or_row; } 
            set { MyDebug.DPrint_whereFrom(Global.sprintf("set: {0} ", MyOp.Get_eOp_for(value))); ________CurrentRS_eq_or_row = value; } }
        public MyRowStk CurrentRS_eq_or_row { get { return ___CurrentRS_eq_or_row; } }
        public void setCurrentRS_eq_or_row(string indent, MyRowStk t = null) {
             ___CurrentRS_eq_or_row = t;
             MyDebug.DPrint_whereFrom(Global.sprintf("{0} set: {1} ", indent, MyOp.Get_eOp_for(t)));
        }

        /// <summary>
        /// Equation and Equation_row stacks go to the CurrentRS_eq_or_row slot and everything else
        /// goes to CurrentRS. A null t therefore clears only CurrentRS and leaves the equation slot
        /// as it was.
        /// </summary>
        public void Do_setCurrentRS(string indent, MyRowStk t = null) {
            if (t != null && ((MyOp.Get_eOp_for(t) == MyOp.eOp.Equation)
                           || (MyOp.Get_eOp_for(t) == MyOp.eOp.Equation_row)))
            {
                setCurrentRS_eq_or_row(indent, t);
            }
            else {
               setCurrentRS(indent, t);
            }
        }
        public void         clearCurrentRows(string indent) { setCurrentRS(indent); }
        /// <summary>
        /// Passing null routes to CurrentRS, so only that slot is cleared.
        /// </summary>
        public void         clrCurrentRowStack() {
            Do_setCurrentRS("",  null);
            MyDebug.DPrint_whereFrom(Global.sprintf("Clear CurrentRowStack"));
        }

        /// <summary>
        /// A null rowStk is ignored. Otherwise the subclass's newButtonSelected decides what
        /// selecting the row means.
        /// </summary>
        public void         setup_CurrentButton(string indent, MyRowStk rowStk, MyOp.eTouchType touchType) {
            if (rowStk != null) {

                MyDebug.DPrint_whereFrom (Global.sprintf("{0}call new row selected:  {1}:{2}  {3}   touchType: {4}",
                        indent, rowStk.myRow, rowStk.myCol, MyOp.Get_eOp_for(rowStk).ToString(), touchType.ToString()
                        ));

                MyDebug.DPrint_whereFrom(Global.sprintf("{0}this:  {1}", indent, this.namedPtr));

                newButtonSelected(indent, rowStk, touchType);
            }
        }
        /// <summary>
        /// Starting points when nothing is current: Up and Left begin at firstRow, Down and Right
        /// at lastRow.
        /// </summary>
        public MyRowStk                     firstRow;
        public MyRowStk                     lastRow;
        public List<MyRowStk>               rowStk_List;

        public MyToolTip(string indent, string name, List<MyRowStk> list, bool no_margins = false) : base ("Dialog__",name,null, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top) {
            // The appended prefix only changes this local copy used for logging. Any exception is
            // dumped and swallowed, so the object can be left partly set up.
            try {
                                indent                      += "ToolTip: ";
                noMargins                    = no_margins;
                Set_fixed_MinSize(indent, null);
                doNotAlign                  = true;
                rowStk_List                 = list;
                MyDebug.DPrint(Global.sprintf("{0}MyToolTip:  {1}        '{2}'", indent, this.NamedPtr_rect(), name));
                _myBackgroundColor          = SysConst.kDef_Dialog_BackColor;
            }
            catch (Exception e) {
                Global.DumpException(e);
            }
        }

        public override bool isEqualTo(string indent, MyBase n) {
               // Exact runtime types must match, so a subclass instance never equals its base,
               // before the recursive comparison runs.
               if (this.GetType() != n.GetType()) {
                   return false;
               }
               return isEqualTo_recurse(indent + "    ", n);
        }
        public override bool        Init_Dialog(string indent) {
            MyDebug.DPrint(Global.sprintf("{0}{1}",
                indent, this.NamedPtr_rect()
                ));
            // Success depends entirely on the subclass's BuildRowStkFlds.
            bool bRetVal = BuildRowStkFlds(indent);
            MyDebug.DPrint(Global.sprintf("{0}{1}   returns {2}",
                indent, this.NamedPtr_rect(), bRetVal
                ));
            return bRetVal;
        }

        /// <summary>
        /// Wraps mb in a new selectable horizontal stack with the tooltip background and a side
        /// margin of the dialog border width. The stack has no rectangle, so its size comes from
        /// its content.
        /// </summary>
        public MyBase               GetContainerForTT (string indent, MyBase mb, MyTouches act = null) {
            MyRectangle             rect = null;
            MyStack                 tf = new MyStack(indent, "_TF", rect,
                                                    true,
                                                    eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
            tf.myAddChild       (indent, mb);
            tf._myBackgroundColor    = SysConst.kDef_TTDiag_BackColor;
            tf.isSelectable              = true;
            tf.setMatchedSib_Width();
            tf.myMargins        = new MySize(MyMenuDialog.kBorderWidth, 0);
            MyDebug.DPrint(Global.sprintf("{0} tf: {1}", indent, Dynamics.NamedPtr(tf)));

            return tf;
        }

        public string               GetString() {
            string                  result = string.Empty;
            if (CurrentTextField != null) {
                // CurrentTextField must really be a MyTextField, or the cast throws
                // InvalidCastException. An empty string is returned when no field is current.
                result = ((MyTextField)CurrentTextField).GetMyString("GetString");
            }
            return result;
        }
        public void                 ScrollContentsDown(string indent, int lines = 1) {
            // Moves the window up one row, whatever lines holds, then rebuilds and refreshes. At
            // row zero nothing happens.
            if (Display_FirstLine > 0) {
                Display_FirstLine--;
                BuildRowStkFlds(indent);
                APP.RefreshMe(indent, this);
            }
        }
        public void                 ScrollContentsUp(string indent, int lines = 1) {
            Display_TotalLines = (rowStk_List == null) ? 0 : rowStk_List.Select(r => r.myRow).Distinct().Count();
            if (Display_TotalLines - Display_FirstLine > Display_Lines) {
                Display_FirstLine++;
                BuildRowStkFlds(indent);
                APP.RefreshMe(indent, this);
            }
        }

        public abstract void        newButtonSelected(string indent, MyRowStk rowStk, MyOp.eTouchType touchType);
        public abstract void        handleTouchUp    (string indent, MyRowStk rowStk);
        public abstract void        handleEnter      (string indent, MyRowStk rowStk);
        public abstract bool        BuildRowStkFlds  (string indent);

        int                         __inRow;
        /// <summary>
        /// Each set is logged.
        /// </summary>
        public int                  inRow {
            get { return __inRow;  }
            set { __inRow = value; MyDebug.DPrint_whereFrom(Global.sprintf("set: {0}", value)); }
        }
        public MyRowStk             getRowStk_forRawCol(int idx) {
              // Indexes by position in the list, not by row or column, so idx must lie within 0 to
              // Count-1 or the array access throws.
              return rowStk_List.ToArray()[idx];
        }
        
        public void                 setWidth_TT(string indent, int w) {
            // Resizes this, then walks down the first-child chain while each child still has this
            // dialog's old width. With an old width of 200 and a chain of 200, 200 and 150, the
            // first two get w and the walk stops at 150.
            int                     w0 = myW;
            Set_Width(indent, w);
            for (MyBase mb = ChildFirst(); mb != null && mb.myW == w0; mb = mb.ChildFirst()) {
                mb.Set_Width(indent, w);
            }
        }


        public  void                createStacks(string indent, int numCols = 1) {
            // Any earlier horizontal stack is removed first, so repeated calls replace the layout
            // instead of stacking copies.
            if (_myHorzStk != null) {
                Soft_RemoveLayoutChild(indent, _myHorzStk);
            }
            MyRectangle             rect = new MyRectangle(0, 0, this.mySize_RO);
            MyStack                 horzStk = new MyStack(indent, "myHorzStk", rect,
                                                    false,
                                                    eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
            horzStk._myBackgroundColor = MyColors.Black;
            horzStk.setMatchedSib_Width();
            horzStk.SetChildren_Font          (indent, eFontType.Default);
            horzStk.SetChildren_FontSize      (indent, SysConst.kDef_Generic_FontSize);
            myAddChild                  (indent, horzStk);
            // One vertical column stack per column. Every column shares rect sized to this dialog.
            // With numCols 0 the horizontal stack stays empty.
            for (int col = 0; col < numCols; col++) {
                MyStack            curr_stk = new MyStack (indent, "col_stk", rect,
                                                    false,
                                        eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Center);
                curr_stk.setMatchedSib_Height();
                curr_stk.SetChildren_Font        (indent, eFontType.Default);
                curr_stk.SetChildren_FontSize    (indent, SysConst.kDef_Generic_FontSize);
                horzStk.myAddChild       (indent, curr_stk);
            }
            _myHorzStk = horzStk;
        }

        public void processKey_Enter(string indent) {
            MyBase node = (MyTextField)CurrentTextField;
            // Enter is forwarded only when the current field has no click action of its own. Then
            // the field's child's onUp result is handed to APP.ProcessKeyBehaviorRet.
            if (node != null && node.ButtonClick_Action == null) {
                MyBase child = node.GetChild_myNode();
                if (child != null && child.ButtonClick_Action != null) {
                    APP.ProcessKeyBehaviorRet(indent, child.ButtonClick_Action.onUp(null));
                }
            }
        }

        public eKeyBehavior         tip_selected(object node) {
            bool                    dbg = false;
            string                  indent = "got_tip: ";
            MyTextField             tf = null;
            // A null node means the keyboard path, using the current text field. Otherwise the
            // text field is taken from the touched node.
            if (node == null) {
                tf = (MyTextField)CurrentTextField;
            }
            else {
                tf = ((MyBase)node).Get_myTextField();
            }

            if (tf != null) {
                if (dbg) { MyDebug.DPrint(Global.sprintf("{0} clicked  '{1}' ", tf.NamedPtr(), tf.GetMyString(indent))); }
                MyDebug.DoAssert(tf.Count == 1, "expect only one child here", "tip_selected");

                bool incLayout = true;
                // The XML round trip yields a fresh node, so the inserted copy is separate from
                // the tooltip's own child.
                string xml = ML.getXml(indent, tf.ChildFirst(), incLayout, false, false, false, false);
                bool isMMLXmlLayout = false;
                MyBase mb = ML.MakeFromXml(indent, xml, false, null, ref isMMLXmlLayout);
                if (dbg) { MyDebug.DPrint(Global.sprintf("{0}{1}     xml: '{2}'", indent, tf.NamedPtr(), xml.ToString())); }
                if (dbg) { MyDebug.DPrint(Global.sprintf("{0}{1}    new", indent, mb.NamedPtr())); }

                if (APP.ActiveNode != null) {
                    MyBase selecting                = APP.ActiveNode;
                    MyBase par                      = selecting._myParent;

                    APP.InsertAtCursor(indent, mb);
                    if (dbg) { MyDebug.DPrint(Global.sprintf("{0}inserted  {1}", indent, mb.NamedPtr())); }
                    if (dbg) { MyDebug.DPrint(Global.sprintf("{0} get the cursor after {1}", indent, mb.NamedPtr())); }
                    // The cursor goes to the right of the inserted node so editing continues after
                    // it.
                    MyBase newCursor                = mb.NextCursor(indent, eCursorLoc.Right);
                    if (dbg) { MyDebug.DPrint(Global.sprintf("{0} set the new cursor {1}", indent, newCursor.NamedPtr())); }
                    APP.Set_NewActiveNode         (indent, newCursor);
                }
            }
            // The dialog closes even when no text field or active node was found.
            Close(this);
            return eKeyBehavior.LeaveMenus_On;
        }


        /// <summary>
        /// The four arrow keys map onto two helpers through a direction flag.
        /// </summary>
        public eKeyBehavior         UpArrow() { bool up = true; return doUpDown(up); }
        public eKeyBehavior         DownArrow() { bool up = false; return doUpDown(up); }
        public eKeyBehavior         LeftArrow() { bool left = true; return doLeftRight(left); }
        public eKeyBehavior         RightArrow() { bool left = false; return doLeftRight(left); }

        private eKeyBehavior        doUpDown(bool up) {
            string                  indent = (up) ? "Up: " : "Down: ";
            MyRowStk                newRS = null;
            MyDebug.DPrint(Global.sprintf("{0}  CurrentRS: {1}", indent, CurrentRS?.namedPtr));
            
            if (CurrentRS != null) {
                // Vertical moves follow the current row's prevRow and nextRow links. At an edge
                // the link is null and the selection stays.
                if (up) newRS = CurrentRS.rowNav.prevRow;
                else newRS = CurrentRS.rowNav.nextRow;
            }
            else {
                if (up) newRS = firstRow;
                else newRS = lastRow;
            }
            if (newRS != null) {
                MyDebug.DPrint(Global.sprintf("{0} newRS: {1}", indent, MyOp.Get_eOp_for(newRS)));
                // The row's onArrow callback runs before it becomes the selected button.
                newRS.onArrow?.Invoke(indent, newRS, this);
                setup_CurrentButton(indent, newRS, MyOp.eTouchType.arrow);
            }
            return eKeyBehavior.LeaveMenus_On;
        }
        public MyRowStk             getRowStk_at(int row, int col) {
            // Linear scan returning the first stack at that row and column, or null.
            foreach(MyRowStk rowStk in rowStk_List) {
                if (rowStk.myRow == row && rowStk.myCol == col) {
                    return rowStk;
                }
            }
            return null;
        }
        /// <summary>
        /// Counts the list entries whose row matches. An unknown row gives 0.
        /// </summary>
        public int                  getCols_InRow(int row) {
            int                     cols = 0;
            foreach (MyRowStk rowStk in rowStk_List) {
                if (rowStk.myRow == row) cols++;
            }
            return cols;
        }

        private eKeyBehavior doLeftRight(bool left) {
            string indent = (left) ? "Left: " : "Right: ";
            MyRowStk newRS = null;
            MyDebug.DPrint(Global.sprintf("{0}  CurrentRS: {1}", indent, CurrentRS?.namedPtr));
            if (CurrentRS != null) {
                // Horizontal moves use the prevCol and nextCol links. Otherwise this mirrors
                // doUpDown.
                if (left) newRS = CurrentRS.rowNav.prevCol;
                else newRS = CurrentRS.rowNav.nextCol;
            }
            else {
                if (left) newRS = firstRow;
                else newRS = lastRow;
            }

            if (newRS != null) {
                MyDebug.DPrint(Global.sprintf("{0} newRS: {1}", indent, MyOp.Get_eOp_for(newRS)));
                newRS.onArrow?.Invoke(indent, newRS, this);
                setup_CurrentButton(indent, newRS, MyOp.eTouchType.arrow);
            }
            return eKeyBehavior.LeaveMenus_On;
        }

        public static      void     setCurrentRow(string indent, MyRowStk rs, MyOp.eTouchType touchType) {
            if (APP.Current_Menu != null) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}APP.Current_Menu:  {1}", indent, APP.Current_Menu.namedPtr));
                List<MyRowStk> list = APP.Current_Menu.rowStk_List;
                // Acts only when rs belongs to the current menu's list, so rows from other dialogs
                // never move its selection.
                if (list != null && list.Contains(rs)) {
                    APP.Current_Menu.setup_CurrentButton(indent, rs, touchType);
                }
            }
        }

        static bool              doMsg(string msg) {
            // Shows an OK message box and always reports true.
            bool bRetVal = true;
            MyForms.OpenMsgBox_OKBut("", msg, null);
            return bRetVal;
        }

        public event EventHandler   TT_EventClicked_Ok;
        public eKeyBehavior         TT_Button_OK(object NA) {
            string                  indent = MyDebug.GetIndent();
            MyDebug.DPrint(Global.sprintf("{0}",indent));

            if (TT_EventClicked_Ok != null) {
                TT_EventClicked_Ok(this, null);
            }
            // Listeners run first. The combined flags then turn off both menus and keyboard.
            return (eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off);
        }
        public static void          Close(MyLogicalDiagBase _this_) {
            string                  indent = MyDebug.GetIndent();
            MyBase                  lastParent = _this_._myParent;
            // A dialog without a parent is already detached and nothing happens. Otherwise the
            // dialog is removed, the current menu cleared and the former parent redrawn.
            if (lastParent != null) {
                _this_.RemoveMe(indent);
                APP.setCurrent_Menu(indent, null);
                APP.RefreshMe(indent, lastParent);
            }
        }
    }
}
