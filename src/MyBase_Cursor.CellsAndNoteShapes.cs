/*
 * Moves the editing cursor through a flat list of (node, side) entries that FlatListForCursor
 * builds for the field around a node, and keeps each node's note-shape corner list. NextCursor
 * finds the field with Get_Parents, finds this node's entry in the list, then steps left or right
 * until setCursor accepts an entry. Shift moves use the shared firstShiftTouchNode and
 * org_direction fields: the first shifted press only flips the side on the current node, and later
 * presses extend the selection. The static methods resolve the page, cell or row around
 * APP.ActiveNode, pick a target node and make it active.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DebugStuff;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        #region CURSOR Class, Data and Methods

        /// <summary>
        /// Returns the node that now holds the cursor. It returns this when this has no matching
        /// entry or an entry is null, and null when the walk runs off both ends, or off the right
        /// end or onto a cell or comment while shifted. list and thisField are ref so a caller can
        /// reuse them across repeated calls. A non-empty list is used as it is, so it must describe
        /// thisField. toBeDeleted_list is passed to FlatListForCursor and lets a node that is being
        /// deleted be found by its side-less entry.
        /// </summary>
        public MyBase NextCursor(string indent, eCursorLoc direction, ref MyArrayList<MB_CursorEntry> list, ref MyBase thisField, bool shifted
            ,   MyLinkedList<MyBase> toBeDeleted_list = null
            ,  bool skipEqRow = false
            ) {
            {   //local scope
                // The direction name is added to the debug prefix only, so nested debug output
                // shows which move produced it.
                indent = indent + direction.ToString() + ": ";
            }
            // curr_side is the side the search looks for in the list. A Box cursor is remapped
            // below, but WhichCursor on the node itself is not changed here.
            eCursorLoc curr_side = this.WhichCursor;
            if (APP.Debug_CursorNext) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1} ==================== this.WhichCursor {2}", indent, NamedPtr(this), WhichCursor), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1627);
            }
            if (shifted && firstShiftTouchNode == null) {
                if ((WhichCursor == eCursorLoc.Left) && (direction == eCursorLoc.Right)) {
                    firstShiftTouchNode = this;
                    WhichCursor = eCursorLoc.Right;
                    this.setIsSelected_recur(indent, false);
                    org_direction = direction;
                    return this;
                }
                else if ((WhichCursor == eCursorLoc.Right) && (direction == eCursorLoc.Left)) {
                    firstShiftTouchNode = this;
                    WhichCursor = eCursorLoc.Left;
                    this.setIsSelected_recur(indent, false);
                    org_direction = direction;
                    return this;
                }
            }

            MyBase retNode = this;
            // A Box cursor is looked up as the side facing away from the move, so stepping from
            // that entry leaves the node. For example, direction Left searches from the Right
            // entry.
            switch (curr_side) {
                case eCursorLoc.Box:
                    if (direction == eCursorLoc.Left) {
                        curr_side = eCursorLoc.Right;
                    }
                    else {
                        curr_side = eCursorLoc.Left;
                    }
                    break;
            }

            //first get thisField (above), the EqCell, EqCmt or EqRow, that contains this node. Then get it's children
            // we create a CursorList for that thisField and go through this list to find this node, then call setCursor
            this.Get_Parents(indent, out MyEqRowCmt myEqRowCmt, out MyComment myComment, out MyEqRow myEqRow, out MyCell myEqCell, out MyDrawing myDrawing, out MyTextField myTextField, out MyPage myPage);
            MyRowNote myRowNote = this.Get_myRowNote(false);
            // thisField is chosen only when the caller gave none, using the first match in this
            // order: row comment, row note, comment, row (unless skipEqRow), cell, text field.
            // Because thisField is ref, the caller gets the choice back for the next call. If
            // nothing matches, the method skips the list work and returns this.
            if (thisField == null) {
                if (myEqRowCmt != null) {
                    thisField = myEqRowCmt;
                }
                else if (myRowNote != null) {
                    thisField = myRowNote;
                }
                else if (myComment != null) {
                    thisField = myComment;
                }
                else if ((myEqRow != null) && !skipEqRow) {
                    thisField = myEqRow;
                }
                else if (myEqCell != null) {
                    thisField = myEqCell;
                }
                else if (myTextField != null) {
                    thisField = myTextField;
                }
            }

            // A change of direction since the last recorded move clears every selection on the
            // page before the walk starts.
            if (org_direction != direction) {
                myPage?.ForceClrIsSelected_recur(indent, null);
            }

            if (thisField != null) {
                if (list == null) {
                    list = new MyArrayList<MB_CursorEntry>();
                }
                // The flat list holds one entry per cursor position. A node can appear as separate
                // Left and Right entries, or as Box, TouchedPoint or none.
                if (list.Count == 0) {
                    FlatListForCursor(indent, thisField, ref list, 0, toBeDeleted_list);
                }

                int cur_idx = 0;
                cur_idx = 0;
                if (APP.Debug_CursorNext) {
                    MyDebug.DPrint(Global.sprintf("{0} list.Count: {1} ", indent, list.Count), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1705);
                }
                bool started_at_left = false;
                bool started_at_right = false;
                // A node being deleted is listed with no cursor sides; its first entry is where the
                // walk starts from.
                bool beingDeleted = APP.isValid(toBeDeleted_list, 1) && toBeDeleted_list.Contains(this);
                // Finds the first entry for this node whose side is the wanted side, a Box, a
                // TouchedPoint, or a side-less entry when this node is being deleted. If nothing
                // matches, cur_idx ends equal to list.Count.
                foreach (MB_CursorEntry entry in list) {
                    if (entry._this == this) { //Is this list Entry == thisNode - we know it by file Ptr (since it could be a copy of the same node)...
                        if (APP.Debug_CursorNext) {
                            MyDebug.DPrint(Global.sprintf("{0} entry[ {1, 2} ]: {2}     <<===== current {3}      want cur_side: {4}", indent, cur_idx, entry.ToString(), namedPtr, curr_side), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1710);
                        }
                        if ((entry._whichCursor == curr_side) || (entry._whichCursor == eCursorLoc.Box) || (beingDeleted && entry._whichCursor == eCursorLoc.none)) {
                            //we found the Entry for thisNode, one side at a time - since one cursor at a time, next, prev, up or down, class :)
                            if (APP.Debug_CursorNext) {
                                MyDebug.DPrint(Global.sprintf("{0} found entry for {1} at: {2}", indent, entry.ToString(), cur_idx), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1714);
                            }
                            break;
                        } else if (entry._whichCursor == eCursorLoc.TouchedPoint) {
                            //we found the Entry for thisNode, one side at a time - since one cursor at a time, next, prev, up or down, class :)
                            if (APP.Debug_CursorNext) {
                                MyDebug.DPrint(Global.sprintf("{0} found entry for touched point {1} at: {2}", indent, entry.ToString(), cur_idx), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1719);
                            }
                            break;
                        }
                    } else if (APP.Debug_CursorNext) {
                        MyDebug.DPrint(Global.sprintf("{0} entry[ {1, 2} ]: {2}                     want cur_side: {3}", indent, cur_idx, entry.ToString(), curr_side), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1725);
                    }
                    cur_idx++;
                }
                if (APP.Debug_CursorNext) {
                    MyDebug.DPrint(Global.sprintf("{0} list.Count: {1}    cur_idx: {2}", indent, list.Count, cur_idx), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1731);
                }

                // When this node is not in its field's list, the cursor stays where it is and the
                // same node is returned.
                if (cur_idx >= list.Count) {
                    if (APP.Debug_CursorNext) {
                        MyDebug.DPrint(Global.sprintf("{0} entry not found {1} ", indent, NamedPtr(this)), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1735);
                    }
                    return this;
                }


                // incr is -1 for Left and +1 for every other direction, so Up, Down or Box
                // directions walk rightwards.
                int incr = 0;
                if (direction == eCursorLoc.Left) {
                    incr = -1;
                }
                else {
                    incr = 1;
                }

                // At each end of the list the walk bounces: it reverses incr, clamps cur_idx, and
                // sets a flag. A second bounce at the left end returns null. At the right end, a
                // second bounce returns null, and so does the first bounce when shifted. For
                // example, with 5 entries and direction Right from index 4, cur_idx becomes 5, is
                // clamped to 4 with incr -1, and that entry is tried before the walk continues
                // leftwards.
                while ((cur_idx >= 0) && (cur_idx <= (list.Count - 1))) {
                    cur_idx = cur_idx + incr;

                    //Check for end of the list...
                    if (cur_idx < 0) {
                        incr = 1;
                        cur_idx = 0;
                        if (started_at_left) {
                            return null;
                        } else {
                            started_at_left = true;
                        }
                    }
                    else if (cur_idx >= list.Count) {
                        incr = -1; 
                        cur_idx = list.Count - 1;
                        if (started_at_right || shifted) {
                            return null;
                        } else {
                            started_at_right = true;
                        }
                    }

                    // A null entry ends the walk and leaves the cursor on this node.
                    MB_CursorEntry entry = list.AtIndex(cur_idx);

                    if (APP.Debug_CursorNext) {
                        MyDebug.DPrint(Global.sprintf("{0} cur_idx {1}  {2}", indent, cur_idx, entry.ToString()), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1775);
                    }
                    if (entry == null) {
                        return this;
                    }

                    if (APP.Debug_CursorNext) {
                        MyDebug.DPrint(Global.sprintf("{0} cur_idx {1}  {2}", indent, cur_idx, entry.ToString()), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1794);
                    }
                    // org_direction follows each move only while no shift anchor exists, so a
                    // shifted selection remembers the direction it started in.
                    if (firstShiftTouchNode == null) {
                        org_direction = direction;
                    }
                    // Side-less entries are never given the cursor. Otherwise setCursor decides
                    // whether the node accepts the cursor on that side, and a refusal makes the
                    // walk try the next entry.
                    if ((entry._whichCursor != eCursorLoc.none) && entry._this.setCursor(indent, entry._whichCursor, shifted)) {
                        if (APP.Debug_CursorNext) {
                            MyDebug.DPrint(Global.sprintf("{0} cur_idx {1} ", indent, cur_idx), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1813);
                        }
                        int temp_idx = 0;

                        // When the accepted side differs from the starting side, the next entry in
                        // the same direction is checked. If that entry is the same node and
                        // accepts, the cursor lands there instead. For example, moving right from
                        // A's Right entry reaches B's Left entry, which is the same visual spot,
                        // so the cursor goes on to B's Right entry in one press. This is skipped
                        // at either end of the list.
                        if (curr_side != entry._whichCursor) {
                            if ((cur_idx > 0) && (cur_idx < (list.Count - 1))) {
                                temp_idx = cur_idx + incr;
                                MB_CursorEntry entryTemp = list.AtIndex(temp_idx);
                                if ((entryTemp != null) && (entry._this == entryTemp._this) && (entryTemp._this.setCursor(indent, entryTemp._whichCursor, shifted))) {
                                    retNode = entryTemp._this;
                                    break;
                                }
                            }
                            // setCursor is called on the first accepted entry again so that it
                            // ends as the node's cursor after the failed check.
                            entry._this.setCursor(indent, entry._whichCursor, shifted);
                            retNode = entry._this;
                            break;
                        }

                        retNode = entry._this;
                        break;
                    } else {
                        if (APP.Debug_CursorNext) {
                            MyDebug.DPrint(Global.sprintf("{0} setCursor failed, check for next", indent), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1849);
                        }
                        // While shifted, a refusal on a cell or comment ends the selection walk
                        // with null instead of passing over the boundary.
                        if (shifted) {
                            if (entry._this is MyCell || entry._this is MyComment) {
                                return null;
                            }
                        }
                    }
                }
            }
            // This return trace is printed whether or not cursor debugging is on.
            MyDebug.DPrint(Global.sprintf("{0} return {1} ", indent, NamedPtr(retNode)), false, "NextCursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1859);
            return retNode;
        }

        public MyBase getLast_CursorInSelections(string indent) {
            return get_CursorInSelections(indent, true);
        }
        public MyBase getFirst_CursorInSelections(string indent) {
            return get_CursorInSelections(indent, false);
        }
        /// <summary>
        /// Builds the flat list for this subtree and keeps the last selected, cursor-capable entry
        /// in the order the enumerator yields; !last chooses that order. Each matching node has its
        /// WhichCursor set from its entry along the way, not only the one returned. Returns null
        /// when no entry is selected.
        /// </summary>
        public MyBase get_CursorInSelections(string indent, bool last = true) {
            MyArrayList<MB_CursorEntry> list = new MyArrayList<MB_CursorEntry>();
            FlatListForCursor(indent, this, ref list);
            MyBase retNode = null;
            foreach (MB_CursorEntry entry in list.NewEnumerator(!last)) {
                if (entry._this.isSelected && (entry._whichCursor != eCursorLoc.none)) {
                    retNode = entry._this;
                    retNode.WhichCursor = entry._whichCursor;
                }
            }
            return retNode;
        }

    #endregion

        #region NoteShapes

        // ******* NoteShape_corner stuff
        public MyArrayList<NoteShape_corner> NoteShapeCornerList { //this list is cleared every time a note is opened or closed
                                                                   //: ON THIS NODE, these are the NOTES ON THIS NODE!

            //            Comment NoteShape Current		___________________________Notes and lines on comment____
            //			Line_end 1		NoteShape_end1		ShadowCorner	Circle		NoteShape_start		Line_start 0
            //			Line_end 2		NoteShape_end2		ShadowCorner	Circle		NoteShape_end		Line_start 1

            get {
                // The backing list is returned directly, so callers that add or clear through this
                // property change the node's own list.
                return __NoteShapeCornerList;
            }
        }
        /// <summary>
        /// Adds the corner only once. A repeated add changes nothing in the list, but when
        /// note-shape debugging is on the current list is dumped and the corner is recorded once in
        /// NSC_NotFoundList.
        /// </summary>
        public void NoteShapeCornerListAdd(string indent, NoteShape_corner NSC) {
            if (NoteShapeCornerList.Contains(NSC) == false) {
                if (APP.Debug_NoteShapes) {
                    MyDebug.DPrint(Global.sprintf("{0}Adding        : {1}    to {2}", indent, NSC.namedPtr, namedPtr), false, "NoteShapeCornerListAdd", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1918);
                }
                NoteShapeCornerList.Add(NSC);
            }
            else if (APP.Debug_NoteShapes) {
                if (APP.Debug_NoteShapes) {
                    MyDebug.DPrint(Global.sprintf("{0}Adding attempt: {1}    to {2}", indent, NSC.namedPtr, namedPtr), false, "NoteShapeCornerListAdd", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1923);
                }
                MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}Must not put the same NSC one the node's list: {1}", indent, NSC.namedPtr), "NoteShapeCornerListAdd", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1924);
                foreach (NoteShape_corner NSC1 in NoteShapeCornerList.NewEnumerator()) {
                    MyDebug.DPrint(Global.sprintf("{0}NoteShapeCornerList[ {1} ]: {2}     {3}", indent, NoteShapeCornerList.Enumerator_idx, NSC1.namedPtr, NSC1.ToString()), false, "NoteShapeCornerListAdd", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1926);
                }
                if (NSC_NotFoundList.Contains(NSC) == false) {
                    NSC_NotFoundList.Add(NSC);
                }
            }
        }

        /// <summary>
        /// Builds the note-shape attribute by appending " " plus each corner's getAttr text. Each
        /// piece starts with a space, so two corners yielding "a" and "b" give " a b". A piece
        /// already present as a substring of the text so far is skipped. Returns "" for an empty or
        /// invalid list.
        /// </summary>
        public string getAttr_noteShape(string indent) {
            string str = "";
            if (APP.isValid(NoteShapeCornerList)) {
                foreach (NoteShape_corner NSC in NoteShapeCornerList.NewEnumerator()) {
                    string NSC_str = NSC.getAttr();
                    if (str.Contains(NSC_str) == false) {
                        str = str + " " + NSC_str;
                    }
                    else {
                        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}attr {1} already on {2}      {3}", indent, NSC_str, str, NSC.namedPtr), "getAttr_noteShape", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1945);
                    }
                }
            }
            else if (APP.Debug_NoteShapes) {
                if (APP.isValid(str)) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}ns attrs: for {1}        '{2}'", indent, this.namedPtr, str), false, "getAttr_noteShape", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1951);
                }
            }
            return str;
        }

        /// <summary>
        /// Clears the corner list and the note_shape attribute on this node, then repeats on
        /// related nodes. For a right cell that means the note text of its row note and of its row
        /// button's row note. For a compressed section it means each hidden compressed row. It then
        /// recurses into every child, so the whole subtree is cleared.
        /// </summary>
        public void clrNoteShape_Corners(string indent) {
            MyArrayList<NoteShape_corner> ns = NoteShapeCornerList;
            if (ns != null) {
                if (ns.Count > 0) {
                    if (APP.Debug_NoteShapes) {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}clrNotes for NoteShapeCornerList : {1}", indent, namedPtr), MyDebug.kDeepStack, "clrNoteShape_Corners", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1961);
                    }
                    NoteShapeCornerList.ClearList();
                }
            }
            if (APP.isValid(_myAttr.note_shape)) {
                if (APP.Debug_NoteShapes) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}clrNotes for: {1}      '{2}'", indent, this.namedPtr, _myAttr.note_shape), MyDebug.kDeepStack, "clrNoteShape_Corners", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1966);
                }
                _myAttr.note_shape = null;
            }

            {//local scope
                MyCell myCell = this as MyCell;
                MySection mySection = this as MySection;
                if (myCell != null) {
                    if (myCell.isRightCell) {
                        MyRowNote myRowNote = myCell.GetChild_myRowNote();
                        myRowNote?.myNoteText?.clrNoteShape_Corners(indent + "   ");
                        myRowNote = myCell.GetChild_myRowButton()?.myRowNote;
                        myRowNote?.myNoteText?.clrNoteShape_Corners(indent + "   ");
                    }
                }
                else if (mySection != null) {
                    if (mySection.isCompressed) {
                        foreach (MyBase row in mySection.compressedRows) {
                            row.clrNoteShape_Corners(indent + "--Compressed-- ");
                        }
                    }
                }
            }
            // A null child array becomes an empty one, so leaf nodes end the recursion without a
            // null check.
            foreach (MyBase item in ChildListToArray() ?? new MyBase[0]) {
                item.clrNoteShape_Corners(indent + "   ");
            }
        }

        /// <summary>
        /// Parses corners from the end of attr. Each segment has the form NS@type-idx-which, and
        /// segments are taken off the tail one at a time. For example "NS@2-5-1" gives which 1, idx
        /// 5 and type 2, and leaves "" behind. Results come out in reverse order of appearance. Any
        /// parse or conversion failure is logged, and the corners parsed before it are still
        /// returned.
        /// </summary>
        public MyArrayList<NoteShape_corner> NoteShapefromAttr(string indent, string attr) //   struct NoteShape_corner{ attr int idx = dl, eNoteWhich which = dl, eNoteType nt = dl, ptr MyBase node = dl  }
        {
            MyArrayList<NoteShape_corner> retList = new MyArrayList<NoteShape_corner>();
            try {
                // A remainder of 6 characters or fewer is treated as finished. This also ends the
                // loop on leftover separators such as the leading spaces getAttr_noteShape writes.
                while (APP.isValid(attr) && (attr.Length > 6)) {
                    if (APP.Debug_NoteShapes) {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}   {2}", indent, namedPtr, attr), false, "NoteShapefromAttr", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 1995);
                    }
                    // Each LastIndexOf cuts from the right, so "-" and "NS@" found inside earlier
                    // segments do not affect the current one.
                    string which = attr.Remove(0, attr.LastIndexOf("-") + 1);
                    attr = attr.Remove(attr.LastIndexOf("-"));

                    string idx = attr.Remove(0, attr.LastIndexOf("-") + 1);
                    attr = attr.Remove(attr.LastIndexOf("-"));

                    string noteType = attr.Remove(0, attr.LastIndexOf("NS@") + 3);
                    attr = attr.Remove(attr.LastIndexOf("NS@"));

                    // The numbers are cast straight to the enums, so a value outside the enum
                    // range is kept as it is rather than rejected.
                    eNoteWhich w = (eNoteWhich)Convert.ToInt32(which);
                    eNoteType nt = (eNoteType)Convert.ToInt32(noteType);
                    int i = Convert.ToInt32(idx);
                    retList.Add(new NoteShape_corner(nt, w, i, this));
                }
            }
            catch (Exception e) {
                Global.DumpException_no_Assert(e, indent, "NoteShapefromAttr", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2013);
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}   {2}", indent, namedPtr, attr), false, "NoteShapefromAttr", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2014);
            }
            return retList;
        }

        #endregion

        #region STATIC METHODS Cursor
        /// <summary>
        /// Jumps the cursor to the far end of the page: the right end of the last child's last
        /// child for PageDown, otherwise the left end of the first child's first child. The page
        /// comes from the selected row, comment or drawing, falling back to the selected cell or
        /// comment. The no-argument setActiveNode clears the active node before the new one is set.
        /// </summary>
        public static void Page_Far(string indent, eKeyDirection dir) {
            MyPage myPage = null;
            myPage = APP.getSelected_Row_Cmt_Or_Drawing()?.Get_myPage(false);
            if (myPage == null) {
                myPage = APP.getSelectedCell_or_Cmt()?.Get_myPage(false);
            }
            if (myPage != null) {
                MyBase retNode = null;
                MyBase entryAt = null;
                if (myPage != null) {
                    eCursorLoc direction;
                    if (dir == eKeyDirection.PageDown) {
                        entryAt = myPage.ChildLast().ChildLast();
                        direction = eCursorLoc.Right;
                    }
                    else {
                        entryAt = myPage.ChildFirst().ChildFirst();
                        direction = eCursorLoc.Left;
                    }
                    retNode = entryAt.GetCursorFar(indent, direction);
                }
                if (retNode != null) {
                    APP.setActiveNode(indent);
                    SelectCellForCursor(indent, retNode);
                    // A drawn shape becomes the drawing's only selected shape and the page is
                    // redrawn. It returns without making the shape the active node.
                    if (retNode is MyDrawnShape) {
                        MyDrawing myDrawing = retNode.Get_myDrawing();
                        myDrawing?.Sel_DrawnShapes__Clr(indent);
                        myDrawing?.Selected_DrawnShapes__Add(indent, retNode);
                        APP.RefreshMe(indent, myPage);
                        return;
                    }
                    APP.Set_NewActiveNode(indent, retNode);
                }
            }
        }

        /// <summary>
        /// Jumps to the far left or far right of the field around the active node. The field is
        /// found in this order: row note, then selected text field, then cell, then comment. The
        /// flat list filled by GetCursorFar is reused when shifted, to select everything between
        /// the old active node and the new one.
        /// </summary>
        public static void Cell_Far(string indent, eKeyDirection dir, bool shifted) {
            MyBase activeNode = APP.ActiveNode;
            eCursorLoc org_side = eCursorLoc.Left;
            if (activeNode != null) {
                org_side = activeNode.WhichCursor;
                // The ?? chain takes the first non-null candidate, so a row note wins over a text
                // field even if both exist.
                MyBase field2 = (MyBase)activeNode.Get_myRowNote() ?? APP.Selected_TextField ?? (MyBase)activeNode.Get_myCell() ?? activeNode.Get_myComment();
                if (field2 != null) {
                    if (APP.Debug_CursorNext) {
                        MyDebug.DPrint(Global.sprintf("{0}got selected field: {1} ", indent, NamedPtr(field2)), false, "Cell_Far", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2380);
                    }
                    MyBase retNode = null;
                    MyArrayList<MB_CursorEntry> flat_list = new MyArrayList<MB_CursorEntry>();
                    if (field2 != null) {
                        eCursorLoc direction;
                        if (dir == eKeyDirection.Right) {
                            direction = eCursorLoc.Right;
                        }
                        else {
                            direction = eCursorLoc.Left;
                        }
                        retNode = field2.GetCursorFar(indent, direction, flat_list);
                    }
                    if (retNode != null) {
                        APP.setActiveNode(indent);
                        APP.Set_NewActiveNode(indent, retNode);
                        if (shifted) {
                            if (activeNode == null) {
                                field2.setIsSelected_recur(indent, false);
                            }
                            else if (dir == eKeyDirection.Right) {
                                // getSelectBetween expects its nodes in list order, so for a
                                // leftward jump the new node is passed first and the old active
                                // node second.
                                getSelectBetween(indent, activeNode, retNode, flat_list, dir);
                            }
                            else {
                                getSelectBetween(indent, retNode, activeNode, flat_list, dir);
                                if (org_side == eCursorLoc.Left && APP.Debug_Selection) {
                                    MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}Cursor on left: {1}", indent, activeNode.namedPtr), "Cell_Far", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2422);
                                }
                            }
                        }
                    }
                }
                else if (APP.Debug_CursorNext) {
                    MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}nothing selected: {1} ", indent), "Cell_Far", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2434);
                }
            }
        }

        /// <summary>
        /// Selects flat-list entries between cursor_lt and cursor_rt. Stacks are never selected,
        /// nor is org_left_curNode, the start node whose cursor sits on the side facing away from
        /// the range. cursor_lt turns selection on at its first entry and is selected right after,
        /// unless excluded. cursor_rt is passed once and only selected at its second entry, which
        /// usually means both of its sides lie inside the range. Then the method returns.
        /// </summary>
        public static void getSelectBetween(string indent, MyBase cursor_lt, MyBase cursor_rt, MyArrayList<MB_CursorEntry> flat_list, eKeyDirection dir) {
            var insideSelection = false;
            var started_at_right = false;
            MyBase org_left_curNode = null;
            if (dir == eKeyDirection.Right) {
                if (cursor_lt.WhichCursor == eCursorLoc.Right)
                    org_left_curNode = cursor_lt;
            } else {
                if (cursor_rt.WhichCursor == eCursorLoc.Left)
                    org_left_curNode = cursor_rt;
            }
            foreach (MB_CursorEntry entry in flat_list.NewEnumerator()) {
                MyBase thisNode = entry._this;

                // Selection here happens before the boundary checks, so entries inside the range
                // are selected on arrival. The second check below also covers the entry that has
                // just opened the range.
                if (insideSelection && !(thisNode is MyStack) && (thisNode != org_left_curNode)) {
                    thisNode.DoSetSelected(indent, eSelectType.selected);
                }

                if (cursor_lt != null) {
                    if (thisNode == cursor_lt) {
                        cursor_lt = null;
                        insideSelection = !insideSelection;
                    }
                }
                else if (thisNode == cursor_rt) {
                    if (started_at_right) {
                        if (thisNode is MyStack || thisNode == org_left_curNode) {
                            break;
                        }
                        thisNode.DoSetSelected(indent, eSelectType.selected);
                        return;
                    }
                    started_at_right = true;
                }

                if (insideSelection && !(thisNode is MyStack) && (thisNode != org_left_curNode)) {
                    thisNode.DoSetSelected(indent, eSelectType.selected);
                }
            }
        }

        /// <summary>
        /// Selects the enclosing cell, row comment and drawing where each exists. More than one can
        /// be selected for the same cursor node.
        /// </summary>
        public static void SelectCellForCursor(string indent, MyBase cursor) {
            if (cursor != null) {
                cursor.Get_Parents(indent, out MyEqRow myEqRow, out MyCell myCell, out MyEqRowCmt myEqRowCmt, out MyEqRowDrw myEqRowDrw, out MyDrawing myDrawing);
                if (myCell != null) {
                    APP.Set_Selected(indent, myCell);
                }
                if (myEqRowCmt != null) {
                    APP.Set_Selected(indent, myEqRowCmt);
                }
                if (myDrawing != null) {
                    APP.Set_Selected(indent, myDrawing);
                }
            }
        }

        /// <summary>
        /// Moves to the next or previous cell on the page. A matrix cell takes priority over a
        /// plain cell, and a plain cell over a comment. The flat list covers the whole page, so
        /// getNextCell and getPrevCell can cross rows. If the active node is in none of these,
        /// retNode stays null and only the active node is cleared.
        /// </summary>
        public static void NextCell(string indent, eKeyDirection dir) {
            if (APP.Debug_CursorNext) {
                MyDebug.DPrint(Global.sprintf("{0}{1} {2} ====================================================================================", indent, dir, NamedPtr(APP.ActiveNode)), false, "NextCell", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2521);
            }
            // first get activeNode or the Cell of it.. 
            if (APP.ActiveNode != null) {
                MyPage myPage;
                MySection mySection;
                MyEqRow myEqRow;
                MyComment myComment;
                MyRowNote myRowNote;
                MyCell myCell = null;
                MatrixCell myMatrixCell;
                MyFloatCmt myFloatCmt;
                MyDrawing myDrawing;
                APP.ActiveNode.Get_Parents(indent, out myPage, out mySection, out myEqRow, out myComment, out myRowNote, out myCell, out myMatrixCell, out myFloatCmt, out myDrawing);
                var prevNode = myPage as MyBase;
                MyArrayList<MB_CursorEntry> list = new MyArrayList<MB_CursorEntry>();
                FlatListForCursor(indent, prevNode, ref list);
                MyBase retNode = null;
                if (myMatrixCell != null) {
                    if (dir == eKeyDirection.Right) {
                        retNode = getNextCell(indent, myMatrixCell, myCell, list);
                    }
                    else {
                        retNode = getPrevCell(indent, myMatrixCell, myCell, list);
                    }
                }
                else if (myCell != null) {
                    if (dir == eKeyDirection.Right) {
                        retNode = getNextCell(indent, myCell, list);
                    }
                    else {
                        retNode = getPrevCell(indent, myCell, list);
                    }
                }
                else if (myComment != null) {
                    if (dir == eKeyDirection.Right) {
                        retNode = getNextCell(indent, myComment, list);
                    }
                    else {
                        retNode = getPrevCell(indent, myComment, list);
                    }
                }

                APP.setActiveNode(indent); //Clear before next node set
                if (retNode != null) {
                    // The cursor is placed at the far left of the new cell, on its first symbol
                    // (inside the row the cell holds, so typing replaces an empty box there).
                    APP.Set_Selected(indent, retNode as MyCell);
                    retNode = retNode.GetCursorFar(indent, eCursorLoc.Left, true);
                    APP.Set_NewActiveNode(indent, retNode);
                }
            }
        }

        /// <summary>
        /// Returns the nearest cursor-capable entry left of this node's first entry in its field,
        /// or null. The field priority is the same as in NextCursor except that the row is tried
        /// last and cannot be skipped. The saved debug flag is put back on both return paths.
        /// </summary>
        public MyBase NextImmedSibling_Left(string indent) {
            Object retNode = null;
            var org_Debug_CursorNext = APP.___Debug_CursorNext;
            if (APP.Debug_CursorNext) {
                MyDebug.DPrint(Global.sprintf("{0}{1}", indent, NamedPtr(this)), false, "NextImmedSibling_Left", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2578);
            }
            #region get_field

            MyBase field = null;
            this.Get_Parents(indent, out MyEqRowCmt myEqRowCmt, out MyComment myComment, out MyEqRow myEqRow, out MyCell myEqCell, out MyDrawing myDrawing, out MyTextField myTextField, out MyPage myPage);
            MyRowNote myRowNote = this.Get_myRowNote(false);

            if (myEqRowCmt != null) {
                field = myEqRowCmt;
            }
            else if (myRowNote != null) {
                field = myRowNote;
            }
            else if (myComment != null) {
                field = myComment;
            }
            else if (myEqCell != null) {
                field = myEqCell;
            }
            else if (myTextField != null) {
                field = myTextField;
            }

            else if (myEqRow != null) {
                field = myEqRow;
            }
            #endregion

            if (field != null) {
                var list = new MyArrayList<MB_CursorEntry>();
                FlatListForCursor(indent, field, ref list);
                int cur_idx = 0;
                // If this node is missing from the list, cur_idx ends at list.Count and the
                // backward search starts from the last entry.
                foreach (var entry in list.NewEnumerator()) {
                    if (entry._this == this) {
                        if (APP.Debug_CursorNext) {
                            MyDebug.DPrint(Global.sprintf("{0}{1}  found current cursor   cur_idx: {2}", indent, NamedPtr(this), cur_idx), false, "NextImmedSibling_Left", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2612);
                        }
                        break;
                    }
                    cur_idx++;
                }
                if (cur_idx > 0) {
                    // The loop stops before index 0, so the list's first entry is never returned
                    // from here.
                    for (int i = cur_idx - 1; i > 0; i--) {
                        var entry = list.AtIndex(i);
                        if (APP.Debug_CursorNext) {
                            MyDebug.DPrint(Global.sprintf("{0}list[{1}]  entry: {2}", indent, i, entry.ToString()), false, "NextImmedSibling_Left", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2622);
                        }
                        if (entry._whichCursor != eCursorLoc.none) {
                            retNode = entry._this;
                            APP.___Debug_CursorNext = org_Debug_CursorNext;
                            return (MyBase)retNode;
                        }
                    }
                }
            }
            if (APP.Debug_CursorNext) {
                MyDebug.DPrint(Global.sprintf("{0}  returns {1}", indent, NamedPtr((MyBase)retNode)), false, "NextImmedSibling_Left", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreCtrls\\MyBase_Cursor.cs", 2658);
            }
            APP.___Debug_CursorNext = org_Debug_CursorNext;
            return (MyBase)retNode;
        }

        /// <summary>
        /// The nearest entry on the right of this element, in the same field, that can hold a
        /// cursor; null when there is none.
        /// </summary>
        public MyBase NextImmedSibling_Right(string indent) {
            this.Get_Parents(indent, out MyEqRowCmt myEqRowCmt, out MyComment myComment, out MyEqRow myEqRow, out MyCell myEqCell, out MyDrawing myDrawing, out MyTextField myTextField, out MyPage myPage);
            // The candidates are passed in the same order as the if-chain in
            // NextImmedSibling_Left, with the row last.
            MyBase field = getNonNull(myEqRowCmt, this.Get_myRowNote(false), myComment, myEqCell, myTextField, myEqRow);
            if (field == null) {
                return null;
            }
            var list = new MyArrayList<MB_CursorEntry>();
            FlatListForCursor(indent, field, ref list);
            int cur_idx = 0;
            foreach (var entry in list.NewEnumerator()) {
                if (entry._this == this) {
                    break;
                }
                cur_idx++;
            }
            // The search starts after this node's first entry. If the node was not found, cur_idx
            // equals list.Count and the loop does not run, so the result is null.
            for (int i = cur_idx + 1; i < list.Count; i++) {
                var entry = list.AtIndex(i);
                if (entry._whichCursor != eCursorLoc.none) {
                    return entry._this;
                }
            }
            return null;
        }

        /// <summary>
        /// Up is step -1 and Down is step +1 through the page's row list.
        /// </summary>
        public MyBase NextCursor_Up(string indent) {
            return NextCursor_Row(indent, -1);
        }
        public MyBase NextCursor_Down(string indent) {
            return NextCursor_Row(indent, 1);
        }
        /// <summary>
        /// The far-left cursor of the row step rows away on the page, or null past the first or
        /// last row.
        /// </summary>
        MyBase NextCursor_Row(string indent, int step) {
            // For example, a row at index 3 with step -1 goes to the row at index 2 and puts the
            // cursor at its far left. No page or no row, and an index before the first or past the
            // last row, all give null.
            MyBase row = Get_MyRow(indent);
            MyPage page = Get_myPage(false);
            if (row == null || page == null) {
                return null;
            }
            MyLinkedList<MyBase> rows = page.getRowsAsList(indent);
            int idx = rows.IndexOf(row) + step;
            if (idx < 0 || idx >= rows.Count) {
                return null;
            }
            return rows.AtIndex(idx).GetCursorFar(indent, eCursorLoc.Left);
        }

        /// <summary>
        /// Moves the cursor of node to a side that allows one; a node that allows neither hands
        /// on to the next cursor position.
        /// </summary>
        public static MyBase AdjustCursorForAllowedSide(string indent, MyBase node) {
            // A node that takes no cursor at all hands the move on to NextCursor to the right.
            // Otherwise a refused side is flipped: Left to Right if Left is barred, Right to Left
            // if Right is barred. If both sides are barred, the first check already moved on.
            // Returns null for a null node.
            if (node == null) {
                return null;
            }
            if (node.noCursors) {
                return node.NextCursor(indent, eCursorLoc.Right);
            }
            if (node.WhichCursor == eCursorLoc.Left && node.noCursor_Left) {
                node.WhichCursor = eCursorLoc.Right;
            } else if (node.WhichCursor == eCursorLoc.Right && node.noCursor_Right) {
                node.WhichCursor = eCursorLoc.Left;
            }
            return node;
        }
        #endregion
    }
}
