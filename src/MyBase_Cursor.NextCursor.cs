/*
 * Places the cursor on a node of the editing tree and finds neighbouring cursor positions.
 * FlatListForCursor walks a node's descendants depth-first into an ordered list of entries: a Left
 * entry, then the child's own descendants, then a Right entry. GetCursorFar, getPrevOrNextCell and
 * NextCursor_backSpace search these lists for targets. __setCursor clears page selection, then
 * calls ManageShiftTouchSel, which works with ManageShift_forKeyDown through shared static state
 * (doingShiftedKeys, LiveSelection_List, firstShiftTouchNode) to turn a first shifted touch into
 * an anchor and a later one into a rectangle selection.
 */
using DebugStuff;
using System;
using System.Windows.Forms;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        //-------------------------------------------------------------------

        public bool HasChildren() { return !(MyChildList == null || Count == 0); }

        /// <summary>
        /// Returns true if this node itself, or any descendant found depth-first, is editable or
        /// selectable. The search stops at the first match. A node with no child list and neither
        /// flag set gives false.
        /// </summary>
        public bool HasEditableChildren()
        {
            if (isEditable || isSelectable)
                return true;

            if (MyChildList == null)
                return false;

            foreach (var item in MyChildList)
            {
                if (item.HasEditableChildren())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gives the immediate parent, the parent's child list and this node's index in that list,
        /// whatever the parent's orientation or child count. With no parent it returns null, with
        /// my_index -1 and a null list.
        /// </summary>
        private MyBase Get_Parent_With_Children_Horz(out int my_index, out MyLL_MyBase list_branch_is_on)
        {
            my_index = -1;
            list_branch_is_on = null;
            MyBase retVal = this._myParent;
            if (retVal != null)
            {
                list_branch_is_on = retVal.MyChildList;
                my_index = list_branch_is_on.IndexOf(this);
                return retVal;
            }
            else
                return null;
        }

        /// <summary>
        /// Climbs ancestors until one is stacked vertically and has more than one child. The index
        /// returned is that of the ancestor-side child on the path, not of the starting node.
        /// Example: node A sits in horizontal stack H, which sits in vertical stack V with 3
        /// children. H is not vertical, so the call recurses on H; V qualifies, so it returns V
        /// with H's index in V. Reaching the root gives null and -1.
        /// </summary>
        private MyBase Get_Parent_With_Children_Vert(out int my_index, out MyLL_MyBase list_branch_is_on)
        {
            my_index = -1;
            list_branch_is_on = null;
            MyBase parent = this._myParent;
            if (parent != null)
            {
                // Either vertical direction qualifies. A vertical parent with only one child gives
                // no choice of branch, so the climb continues past it.
                if (parent.myOrientation.Equals(eStkDir.Vert_BotUp) || parent.myOrientation.Equals(eStkDir.Vert_TopDown))
                {
                    if (parent.Count > 1)
                    {
                        list_branch_is_on = parent.MyChildList;
                        my_index = list_branch_is_on.IndexOf(this);
                        return parent;
                    }
                }

                // The recursive call assigns both out values, so the -1 and null set above are
                // overwritten at every level.
                return parent.Get_Parent_With_Children_Vert(out my_index, out list_branch_is_on);       // recursive call
            }
            else
                return null;
        }
    }    // end of class MyBase


    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Shifted overload: the stack output is discarded.
        /// </summary>
        public bool setCursor(string indent, eCursorLoc cur, bool shifted)
        {
            MyStack tmp_useStack;
            return __setCursor(indent, cur, out tmp_useStack, shifted);
        }

        /// <summary>
        /// Unshifted overload with the stack output discarded.
        /// </summary>
        public bool setCursor(string indent, eCursorLoc cur)
        {
            MyStack tmp_useStack;
            return __setCursor(indent, cur, out tmp_useStack, false);
        }

        /// <summary>
        /// __setCursor sets useStack to null and never assigns it again, so callers receive null.
        /// </summary>
        public bool setCursor(string indent, eCursorLoc cur, out MyStack useStack)
        {
            return __setCursor(indent, cur, out useStack, false);
        }

        private bool __setCursor(string indent, eCursorLoc cur, out MyStack useStack, bool shifted)
        {
            useStack = null;

            // Selected nodes, cells and comments are refused before anything changes, so no
            // selection is cleared for them.
            if (this.isSelected || this is MyCell || this is MyComment)
                return false;

            bool allGood = true;
            MyBase mb = this;
            MyEqRowCmt myEqRowCmt = null;
            MyComment myComment = null;
            MyEqRow myEqRow = null;
            MyPage myPage = null;

            // Fills in the nearest enclosing row/comment and page through the out parameters. Any
            // of them may stay null.
            this.Get_Parents(indent, out myEqRowCmt, out myComment, out myEqRow, out myPage);

            // Priority when several are found: EqRowCmt over EqRow over Comment. The pick is
            // handed to the page's selection clear.
            object nodeOrCmt = null;
            if (myEqRowCmt != null) nodeOrCmt = myEqRowCmt;
            else if (myEqRow != null) nodeOrCmt = myEqRow;
            else if (myComment != null) nodeOrCmt = myComment;

            // A shifted call keeps the existing selection so that ManageShiftTouchSel can extend
            // it.
            if (!shifted)
            {
                myPage?.ForceClrIsSelected_recur(indent, nodeOrCmt);
                // Copied marks survive only while the op menu exists and is in cursor or
                // selection-replace-target mode.
                if (APP.DD__TT_OpMenu == null || (!APP.DD__TT_OpMenu.isTT_Cursor && !APP.DD__TT_OpMenu.isTT_SelReplaceTarget))
                    myPage?.ForceClrIsCopied_recur(indent);
            }

            // This runs before WhichCursor is changed below. On a first shifted touch, the
            // firstShiftTouchNode setter therefore records this node's previous cursor side as the
            // anchor side.
            mb.ManageShiftTouchSel(indent, shifted);

            // Box is always accepted. Left and Right are accepted only when that side is not
            // blocked.
            if (cur == eCursorLoc.Box)
            {
                mb.WhichCursor = eCursorLoc.Box;
            }
            else if (cur == eCursorLoc.Left && !mb.noCursor_Left)
            {
                mb.WhichCursor = eCursorLoc.Left;
            }
            else if (cur == eCursorLoc.Right && !mb.noCursor_Right)
            {
                mb.WhichCursor = eCursorLoc.Right;
            }
            else
            {
                // On refusal WhichCursor keeps its old value, but any selection clearing above has
                // already happened, and the method returns false.
                allGood = false;
                MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(mb)} cursor {cur} not allowed", false);
            }
            return allGood;
        }

        //------------------------------
        public static MyBase firstShiftTouchNode
        {
            // Static anchor of a shift selection, shared by every node.
            get { return ___firstShiftTouchNode; }
            // The setter copies the anchor's WhichCursor at the moment of assignment, so later
            // cursor changes on that node do not move the anchor side. Assigning null resets the
            // side to none.
            set
            {
                ___firstShiftTouchNode = value;
                if (value != null)
                    firstShiftTouchNode_Cursor = value.WhichCursor;
                else
                    firstShiftTouchNode_Cursor = eCursorLoc.none;
            }
        }

        /// <summary>
        /// The first shifted key starts a fresh live selection by clearing the list once. Later
        /// shifted keys keep adding to it. Any unshifted key ends shifted mode and drops both the
        /// list and the anchor.
        /// </summary>
        public static void ManageShift_forKeyDown(string indent, bool shifted)
        {
            if (shifted)
            {
                if (doingShiftedKeys == false)
                {
                    doingShiftedKeys = true;
                    LiveSelection_List.Clear();
                }
            }
            else
            {
                doingShiftedKeys = false;
                LiveSelection_List.Clear();
                firstShiftTouchNode = null;
            }
        }
        /// <summary>
        /// The first shifted touch only records the anchor. Each later shifted touch rebuilds the
        /// selection from scratch as the rectangle from the anchor, on its recorded side, to this
        /// node. An unshifted touch forgets the anchor.
        /// </summary>
        public void ManageShiftTouchSel(string indent, bool shifted)
        {
            if (shifted)
            {
                if (firstShiftTouchNode == null)
                {
                    firstShiftTouchNode = this;
                }
                else
                {
                    // Get_myLogDiagWin may give null; then nothing is cleared or selected, and the
                    // anchor stays set.
                    Get_myLogDiagWin(false)?.clrIsSelected_recur(indent);
                    Get_myLogDiagWin(false)?.SelectNodesInRect(indent, firstShiftTouchNode, firstShiftTouchNode_Cursor, this, false, false);
                }
            }
            else
            {
                firstShiftTouchNode = null;
            }

        }

        /// <summary>
        /// Appends entries for mb's descendants only, never for mb itself, and never clears the
        /// list first. Example: stack S has leaf a and node b, and b has leaf c. Walking S gives a
        /// Left, a Right (level 0), b Left (0), c Left, c Right (1), b Right (0). Each level value
        /// is the depth below mb.
        /// </summary>
        public static void FlatListForCursor(string indent, MyBase mb, ref MyArrayList<MB_CursorEntry> flatList, int level = 0, MyLinkedList<MyBase> toBeDeleted_list = null, bool all_toBeDeleted = false)
        {
            bool debugging = false;

            // A null node or an EqLabel at the top produces no entries.
            if (mb != null && !(mb is MyEqLabel))
            {

                if (mb.HasChildren())
                {
                    if (debugging)
                        MyDebug.DPrint($"{indent} get flat list for {mb.namedPtr}");

                    // Iterates over an array copy of the child list.
                    MyForEach<MyBase> mfe = new MyForEach<MyBase>(mb.ChildListToArray());

                    while (mfe.inRange)
                    {
                        MyBase lb = mfe.current;

                        bool addMe = true;

                        // row notes and row buttons don't go on the cursor list
                        if (lb is MyRowNote || lb is MyRowButton)
                            addMe = false;

                        // don't put MyEqLabel objects on the cursor list, Got there by traversing the child list...
                        if (lb as MyEqLabel != null)
                            addMe = false;

                        // A RowButton ends the scan of this child list, so siblings after it are
                        // not listed either.
                        if (lb is MyRowButton)
                            break;

                        if (debugging)
                            MyDebug.DPrint($"{indent}{lb.namedPtr}  check this mb");

                        if (addMe)
                        {
                            eCursorLoc Loc;

                            // Empty space and empty boxes add a single Box entry, and their
                            // children are not visited.
                            if (lb.isEmptySpace || lb.isEmptyBox)
                            {
                                if (lb.noCursor_Left == false && lb.noCursor_Right == false)
                                    Loc = eCursorLoc.Box;
                                else
                                    Loc = eCursorLoc.none;           // make sure all these things are false so they won't be selectable
                                flatList.Add(new MB_CursorEntry(lb, eCursorLoc.Box, level));
                            }
                            else
                            {
                                bool toBeDeleted = false;

                                // A child marked for deletion still gets its entries, but with
                                // location none, so list positions stay stable while the node
                                // cannot take the cursor.
                                if (APP.isValid(toBeDeleted_list, 1) && toBeDeleted_list.Contains(lb))
                                {
                                    if (debugging)
                                        MyDebug.DPrint($"{indent}{lb.namedPtr}  is being deleted, don't put it on the cursor list");
                                    toBeDeleted = true;
                                }

                                // all_toBeDeleted carries the deletion mark down to every
                                // descendant of a deleted node.
                                if (lb.noCursor_Left == false && !toBeDeleted && !all_toBeDeleted)
                                    Loc = eCursorLoc.Left;
                                else
                                    Loc = eCursorLoc.none;           // make sure all these things are false so they won't be selectable

                                if (debugging)
                                    MyDebug.DPrint($"{indent}{lb.namedPtr}   loc: {Loc}       lb.isEditable {lb.isEditable}      lb.noCursor_Left {lb.noCursor_Left}");

                                if (lb is MyStack)
                                    flatList.Add(new MB_CursorEntry(lb, Loc, level));
                                else
                                    flatList.Add(new MB_CursorEntry(lb, Loc, level));

                                // Recursion goes one level deeper and passes the combined deletion
                                // flag, so the child's descendants land between its Left and Right
                                // entries.
                                if (!(lb is MyRowNote))
                                    FlatListForCursor(indent + "    ", lb, ref flatList, level + 1, toBeDeleted_list, (toBeDeleted || all_toBeDeleted));          // recursive call...

                                // The Right entry follows the same rules as the Left one, checking
                                // the right-side block.
                                if (lb.noCursor_Right == false && !toBeDeleted && !all_toBeDeleted)
                                    Loc = eCursorLoc.Right;
                                else
                                    Loc = eCursorLoc.none;

                                if (lb is MyStack)
                                    flatList.Add(new MB_CursorEntry(lb, Loc, level));
                                else
                                    flatList.Add(new MB_CursorEntry(lb, Loc, level));
                            }
                        }
                        mfe.next();
                    }
                }

                // The dump runs only in the outermost call, after the whole list is built.
                if (APP.Debug_CursorNext && level == 0)
                {
                    MyDebug.DPrint($"{indent} Dump list of cursor locations ===================================================", false);
                    int idx = 0;
                    foreach (var item in flatList)
                    {
                        MyDebug.DPrint($"{indent}list[ {idx,3} ] {item.ToString()}", false);
                        ++idx;
                    }

                    MyDebug.DPrint($"{indent} End Dump list of cursor locations ===================================================", false);
                }
            }
        }

        /// <summary>
        /// Moves row-major through a table using 1-based indices. Example: with Rows 2 and Columns
        /// 3, (1,3) goes to (2,1), (2,1) goes to (2,2), and (2,3) wraps to (1,1). Without a matrix
        /// cell or table it falls back to a forward scan of the flat list.
        /// </summary>
        private static MyBase getNextCell(string indent, MatrixCell mCell, MyBase thisCell, MyArrayList<MB_CursorEntry> flatList)
        {

            if (mCell != null)
            {
                MyTable parentTable = mCell.Get_myTable(false);
                if (parentTable != null)
                {
                    int idx_rows = mCell.my_m_Row;
                    int idx_cols = mCell.my_m_Col;

                    // The last-cell test must come before the column test. Otherwise
                    // (Rows,Columns) would step to row Rows+1.
                    if (idx_rows == parentTable.Rows && idx_cols == parentTable.Columns)                // if this is the last cell in table then wrap back to the top.
                    {
                        idx_cols = 1;
                        idx_rows = 1;
                        MatrixCell retVal_ = parentTable.getTableMtxCell(idx_rows, idx_cols);
                        return retVal_;
                    }
                    else if (idx_cols >= parentTable.Columns)
                    {
                        idx_cols = 1;
                        ++idx_rows;
                        MatrixCell retVal_1 = parentTable.getTableMtxCell(idx_rows, idx_cols);
                        return retVal_1;
                    }
                    else
                    {
                        ++idx_cols;
                        MatrixCell retVal = parentTable.getTableMtxCell(idx_rows, idx_cols);
                        return retVal;
                    }
                }
            }
            return getPrevOrNextCell(indent, thisCell, flatList, 1);
        }

        /// <summary>
        /// Mirror of getNextCell. Example: with Rows 2 and Columns 3, (2,1) goes to (1,3), (1,2)
        /// goes to (1,1), and (1,1) wraps to (2,3). Without a table it scans the flat list
        /// backward.
        /// </summary>
        private static MyBase getPrevCell(string indent, MatrixCell mCell, MyBase thisCell, MyArrayList<MB_CursorEntry> flatList)
        {
            if (mCell != null)
            {
                MyTable parentTable = mCell.Get_myTable(false);
                if (parentTable != null)
                {
                    int idx_rows = mCell.my_m_Row;
                    int idx_cols = mCell.my_m_Col;

                    // The first-cell test comes first so that row 1 never steps to row 0.
                    if (idx_rows == 1 && idx_cols == 1)                // if this is the first cell in table then wrap back to the bottom.
                    {
                        idx_rows = parentTable.Rows;
                        idx_cols = parentTable.Columns;
                        MatrixCell retVal_ = parentTable.getTableMtxCell(idx_rows, idx_cols);
                        return retVal_;
                    }
                    else if (idx_cols == 1)
                    {
                        --idx_rows;
                        idx_cols = parentTable.Columns;
                        MatrixCell retVal_1 = parentTable.getTableMtxCell(idx_rows, idx_cols);
                        return retVal_1;
                    }
                    else
                    {
                        --idx_cols;
                        MatrixCell retVal = parentTable.getTableMtxCell(idx_rows, idx_cols);
                        return retVal;
                    }
                }
            }
            return getPrevOrNextCell(indent, thisCell, flatList, -1);
        }

        private static MyBase getNextCell(string indent, MyBase thisCell, MyArrayList<MB_CursorEntry> flatList)
        {
            return getPrevOrNextCell(indent, thisCell, flatList, 1);
        }

        private static MyBase getPrevCell(string indent, MyBase thisCell, MyArrayList<MB_CursorEntry> flatList)
        {
            return getPrevOrNextCell(indent, thisCell, flatList, -1);
        }

        /// <summary>
        /// Scans the flat list from the start when moving forward or from the end when moving
        /// backward. It first finds thisCell, then returns the next entry in scan direction that is
        /// a left, right or drawing MyCell, or any MyComment. A forward scan meets thisCell's Left
        /// entry first; a backward scan meets its Right entry first. If thisCell is missing or
        /// nothing qualifies, thisCell itself is returned.
        /// </summary>
        private static MyBase getPrevOrNextCell(string indent, MyBase thisCell, MyArrayList<MB_CursorEntry> flatList, int idx_inc)
        {

            int idx_;
            MyBase retVal = thisCell;

            if (idx_inc == -1)                                 // then we're going backward
                idx_ = flatList.Count - 1;
            else
                idx_ = 0;

            bool foundThisCell = false;
            while (idx_ >= 0 && idx_ < flatList.Count)
            {
                var item = flatList[idx_];

                if (!foundThisCell)
                {
                    if (thisCell == item._this)
                        foundThisCell = true;
                }
                else
                {
                    // looking for the next left, right or drawing cell after this one
                    // ... or a comment
                    if (thisCell != item._this)
                    {
                        if (item._this is MyCell)
                        {
                            // search for a left, right or drawing cell
                            var cellRetVal = item._this as MyCell;
                            if ( cellRetVal.isLeftCell || cellRetVal.isRightCell || cellRetVal.isDrawingCell)
                            {
                                retVal = item._this;
                                break;
                            }
                        }
                        else if (item._this is MyComment)
                        {
                            // search for a comment...
                            retVal = item._this;
                            break; 
                        }
                    }
                }
              
                idx_ += idx_inc;
            }

            // This print is not gated by the debug flag.
            MyDebug.DPrint($"{indent} next cell is: {retVal?.namedPtr} ===================================================", false);
            return retVal;
        }

        /// <summary>
        /// Both nodes must be MyCell, or neither. After that it returns true at the first shared
        /// non-null ancestor, checking RowNote, Cell, MultiLineTF and TextBox in that order. A
        /// container missing on mb1 never counts as shared, even if mb2 lacks it too.
        /// </summary>
        public bool areInSameContainer(string indent, MyBase mb1, MyBase mb2)
        {

            bool retVal = false;

            // they can either both be editable cells, or neither can be an editable cell
            if ((!(mb1 is MyCell) && mb2 is MyCell) || (mb1 is MyCell && !(mb2 is MyCell)))
                return false;


            if (retVal == false)
            {
                MyRowNote logBook1 = mb1.Get_myRowNote(false);
                MyRowNote logBook2 = mb2.Get_myRowNote(false);

                if (logBook1 != null)
                {
                    if (logBook1 == logBook2)
                        retVal = true;
                }
            }

            if (retVal == false)
            {
                MyCell cell1 = mb1.Get_myCell(false);
                MyCell cell2 = mb2.Get_myCell(false);

                if (cell1 != null)
                {
                    if (cell1 == cell2)
                        retVal = true;
                }
            }

            if (retVal == false)
            {
                MyMultiLineTF ml1 = mb1.Get_myMultiLineTF(false);
                MyMultiLineTF ml2 = mb2.Get_myMultiLineTF(false);

                if (ml1 != null)
                {
                    if (ml1 == ml2)
                        retVal = true;
                }
            }

            if (retVal == false)
            {
                MyTextBox tb1 = mb1.Get_myTextBox(false);
                MyTextBox tb2 = mb2.Get_myTextBox(false);

                if (tb1 != null)
                {
                    if (tb1 == tb2)
                        retVal = true;
                }
            }
            return retVal;
        }

        //-----------------------------------------
        public MyBase GetCursorFar_stk(string indent, eCursorLoc direction, bool notRowNote = false)
        {
            // A fresh list is used because entries already in the list would take part in the
            // search.
            MyArrayList<MB_CursorEntry> flatList_temp = new MyArrayList<MB_CursorEntry>();
            return GetCursorFar_stk(indent, direction, flatList_temp, notRowNote);
        }

        /// <summary>
        /// Flattens this node's descendants, then returns the last entry whose node allows a right
        /// cursor when moving Right, or the first that allows a left cursor otherwise. The node's
        /// noCursor flags are checked, not the entry's location. The chosen node's WhichCursor is
        /// set, and TouchedRightSide is set on the Right path. Any direction other than Right,
        /// including Box and none, takes the left path. An empty list or no allowed node gives
        /// null.
        /// </summary>
        public MyBase GetCursorFar_stk(string indent, eCursorLoc direction, MyArrayList<MB_CursorEntry> list, bool notRowNote = false)
        {
            // get the last one if eCursorLoc.right  else first one
            MyBase retVal = null;
            // FlatListForCursor only appends, so earlier contents of list stay in it.
            FlatListForCursor(indent, this, ref list, 0, null);
            if (list.Count > 0)
            {
                if (direction == eCursorLoc.Right)
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        var item = list.AtIndex(i);
                        if (item._this.noCursor_Right == false)
                        {
                            retVal = item._this;
                            item._this.WhichCursor = eCursorLoc.Right;
                            item._this.TouchedRightSide = true;
                            break;
                        }

                    }
                }
                else
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var item = list.AtIndex(i);
                        if (item._this.noCursor_Left == false)
                        {
                            retVal = item._this;
                            item._this.WhichCursor = eCursorLoc.Left;
                            break;
                        }
                    }
                }
            }

            if (APP.Debug_CursorNext)
                MyDebug.DPrint($"{indent} {direction}   returns {Dynamics.NamedPtr(retVal)}");

            return retVal;
        }

        public MyBase GetCursorFar(string indent, eCursorLoc direction, bool onlyNodes = false)
        {
            MyArrayList<MB_CursorEntry> flatList_temp = new MyArrayList<MB_CursorEntry>();
            return GetCursorFar(indent, direction, flatList_temp, onlyNodes);
        }

        /// <summary>
        /// Picks a scope, flattens it, and returns its first usable Left or last usable Right node.
        /// It marks the node's cursor side as GetCursorFar_stk does. When onlyNodes is true, only
        /// MyNode entries qualify.
        /// </summary>
        public MyBase GetCursorFar(string indent, eCursorLoc direction, MyArrayList<MB_CursorEntry> list, bool onlyNodes = false)
        {
            // get the last one if eCursorLoc.right  else first one
            MyBase retVal = null;
            MyBase _this = null;
            // When the active node shares a container with this node, the scope is the active
            // node's nearest container, tried as MultiLineTF, RowNote, Cell, then TextBox.
            if (APP.ActiveNode != null && areInSameContainer(indent, APP.ActiveNode, this) && !(this is MyMultiLineTF))
            {
                // get a container for this node and use it

                if (_this == null)
                {
                    MyMultiLineTF temp = APP.ActiveNode.Get_myMultiLineTF(false);
                    if (temp != null) _this = temp;
                }

                if (_this == null)
                {
                    MyRowNote temp = APP.ActiveNode.Get_myRowNote(false);
                    if (temp != null) _this = temp;
                }

                if (_this == null)
                {
                    MyCell temp = APP.ActiveNode.Get_myCell(false);
                    if (temp != null) _this = temp;
                }

                if (_this == null)
                {
                    MyTextBox temp = APP.ActiveNode.Get_myTextBox(false);
                    if (temp != null) _this = temp;
                }
            }
            else if (APP.ActiveNode != null && this is MyMultiLineTF)
            {
                // get a container for this node and use it
                _this = APP.ActiveNode.Get_myMultiLineTF(false);
            }

            if (_this == null)
                _this = this;


            if (APP.Debug_CursorNext)
                MyDebug.DPrint($"{indent} {direction}           {Dynamics.NamedPtr(this)}");

            // A MultiLineStk is flattened through its child MultiLineTF. A scope of any type not
            // listed here adds nothing, so with an empty list the method returns null.
            if (_this is MyRowNote)
                FlatListForCursor(indent, _this, ref list, 0, null);
            else if (_this is MyMultiLineStk)
                FlatListForCursor(indent, (_this as MyMultiLineStk).GetChild_myMultiLineTF(), ref list, 0, null);
            else if (_this is MyMultiLineTF)
                FlatListForCursor(indent, _this as MyMultiLineTF, ref list, 0, null);
            else if (_this is MyCell || _this is MyEqRow || _this is MyEqRowCmt || _this is MyComment || _this is MyDrawing)
                FlatListForCursor(indent, _this, ref list, 0, null);
            else if (_this is MyStack)
                FlatListForCursor(indent, _this, ref list, 0, null);

            if (list.Count > 0)
            {
                if (direction == eCursorLoc.Right)
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        var item = list.AtIndex(i);
                        if (item._this.noCursor_Right == false)
                        {
                            if ((onlyNodes && item._this is MyNode) || !onlyNodes)
                            {
                                retVal = item._this;
                                item._this.WhichCursor = eCursorLoc.Right;
                                item._this.TouchedRightSide = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var item = list.AtIndex(i);
                        if (item._this.noCursor_Left == false)
                        {
                            if ((onlyNodes && item._this is MyNode) || !onlyNodes)
                            {
                                retVal = item._this;
                                item._this.WhichCursor = eCursorLoc.Left;
                                break;
                            }
                        }
                    }
                }
            }

            if (APP.Debug_CursorNext)
                MyDebug.DPrint($"{indent} {direction}   returns {Dynamics.NamedPtr(retVal)}");

            return retVal;
        }

        //----------------------------------------
        public MyBase NextCursor(string indent, eCursorLoc direction = eCursorLoc.Right, MyLinkedList<MyBase> toBeDeleted_list = null, bool skipEqRow = false)
        {
            return NextCursor(indent, direction, false, toBeDeleted_list, skipEqRow);
        }

        /// <summary>
        /// Starts with a fresh list and a null last_this. Both are passed by reference, so the full
        /// overload can fill them.
        /// </summary>
        public MyBase NextCursor(string indent, eCursorLoc direction, bool shifted, MyLinkedList<MyBase> toBeDeleted_list = null, bool skipEqRow = false)
        {
            MyArrayList<MB_CursorEntry> list = new MyArrayList<MB_CursorEntry>();
            MyBase last_this = null;

            return NextCursor(indent, direction, ref list, ref last_this, shifted, toBeDeleted_list, skipEqRow);
        }

        /// <summary>
        /// Marks this node as about to be deleted, so the search does not land on it or its
        /// descendants.
        /// </summary>
        public MyBase NextCursor_backSpace(string indent)
        {
            MyLinkedList<MyBase> toBeDeleted_list_temp = new MyLinkedList<MyBase>("");
            toBeDeleted_list_temp.Add(this);

            MyBase retVal = NextCursor_backSpace(indent, toBeDeleted_list_temp);
            return retVal;
        }

        /// <summary>
        /// Steps left repeatedly through NextCursor, skipping equation rows. The same list and
        /// last_this are reused by reference across steps. It returns null when there is no move or
        /// the move leaves the current cell. When the step lands on a stack that contains the
        /// previous position, the search continues from that stack. Otherwise the landing node is
        /// returned.
        /// </summary>
        public MyBase NextCursor_backSpace(string indent, MyLinkedList<MyBase> toBeDeleted_list)
        {
            MyBase retVal;
            MyBase retVal_last_this = null;

            MyBase retVal_prev_this = this;
            MyBase retVal_this = this;
            MyArrayList<MB_CursorEntry> list = null;

            while (true)
            {
                bool skipEq0Row = true;

                if (APP.Debug_CursorNext)
                    MyDebug.DPrint($"{indent} call prev.NextCursor     cur: {Dynamics.NamedPtr(retVal_this)}", false);

                if (APP.Debug_CursorNext)
                    MyDebug.DPrint($"{indent} call prev.NextCursor    prev: {Dynamics.NamedPtr(retVal_prev_this)}", false);

                retVal_this = retVal_prev_this.NextCursor(indent, eCursorLoc.Left, ref list, ref retVal_last_this, false, toBeDeleted_list, skipEq0Row);
                // Getting the same node back means NextCursor found no position to move to.
                if (retVal_this == retVal_prev_this)
                {
                    if (APP.Debug_CursorNext)
                        MyDebug.DPrint($"{indent} not found, return null", false);
                    return null;                   // didn't find it...
                }
                // Cells are compared by reference, and two nodes outside any cell compare equal. A
                // null result from outside a cell passes this test and is returned as null through
                // the break below.
                if (retVal_this?.Get_myCell(false) != retVal_prev_this?.Get_myCell(false))
                {
                    if (APP.Debug_CursorNext)
                        MyDebug.DPrint($"{indent} not found in this cell, return null", false);
                    return null;                   // didn't find it in this cell...
                }
                else if (retVal_this as MyStack != null && (retVal_this as MyStack).Child_Contains_recur(retVal_prev_this))
                {
                    if (APP.Debug_CursorNext)
                        MyDebug.DPrint($"{indent} {Dynamics.NamedPtr(retVal_this)}   in a container, get the next one (if any) ", false);
                    retVal_prev_this = retVal_this;
                    continue;
                }
                else break;
            }

            retVal = retVal_this;

            if (APP.Debug_CursorNext)
                MyDebug.DPrint($"{indent} found:  {Dynamics.NamedPtr(retVal)} ", false);

            return retVal;
        }
    }    // end of class MyBase
}
