/*
 * Holds the app-wide drag-and-drop state as static members. It covers predicates over the open
 * op-menu, "target" slots for the item the pointer did not go down on, source and target equation
 * info, and a two-level state machine: the main DD state plus a draggable sub-state. It also keeps
 * virtual-mouse and key-pred tool-tip state. Most slots sit in lazily created get_set wrappers
 * whose set(indent, value) result is handed back to callers. Target setters given a non-null value
 * also refill DD__Target_Info and DD__lastTarget_Page. DD__setState returns the draggable
 * sub-state to Idle whenever the main state enters Idle.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using static DebugStuff.Global;
using DebugStuff;


namespace FenvaTra {
    public static partial class APP {

        #region op-menu

        /// <summary>
        /// Reads the static MyOp.doingRow flag, not a member of the menu instance. The local only
        /// requires that an op-menu is open, so the result is false whenever DD__TT_OpMenu is null,
        /// whatever the flag holds. The next seven Doing_ properties follow the same pattern.
        /// </summary>
        public static bool DD__OPMenu_Doing_row {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingRow;
            }
        }

        /// <summary>
        /// Same gating as DD__OPMenu_Doing_row, over the static MyOp.doingRowCell_lt flag.
        /// </summary>
        public static bool DD__OPMenu_Doing_cell_lt {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingRowCell_lt;
            }
        }

        /// <summary>
        /// Same gating, over the static MyOp.doingRowCell_rt flag.
        /// </summary>
        public static bool DD__OPMenu_Doing_cell_rt {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingRowCell_rt;
            }
        }

        /// <summary>
        /// Same gating, over the static MyOp.doingMatrix flag.
        /// </summary>
        public static bool DD__OPMenu_Doing_matrix {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingMatrix;
            }
        }

        /// <summary>
        /// Same gating, over the static MyOp.doingSel flag.
        /// </summary>
        public static bool DD__OPMenu_Doing_selection {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingSel;
            }
        }

        /// <summary>
        /// Same gating, over the static MyOp.doingSel_key flag; it is distinct from doingSel, so
        /// both can be queried separately.
        /// </summary>
        public static bool DD__OPMenu_Doing_selection_key {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingSel_key;
            }
        }

        /// <summary>
        /// Same gating, over the static MyOp.doingDrawing flag.
        /// </summary>
        public static bool DD__OPMenu_Doing_drawing {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingDrawing;
            }
        }

        /// <summary>
        /// Same gating, over the static MyOp.doingRowCmt flag, which is the comment-row case.
        /// </summary>
        public static bool DD__OPMenu_Doing_comment {
            get {
                var node = APP.DD__TT_OpMenu;
                return node != null && MyOp.doingRowCmt;
            }
        }

        /// <summary>
        /// Forwards the event, touch type and modifier keys to the open menu's DoItButton. With no
        /// menu open the call does nothing and reports nothing, so callers cannot tell whether the
        /// action ran.
        /// </summary>
        public static void DD__OPMenu_DoIt (string indent, APP.eDD__Event theEvent, MyOp.eTouchType touchType, bool ctrlDown, bool shiftDown) {
            var op = APP.DD__TT_OpMenu;
            if (op != null)
                op.DoItButton(indent, theEvent, touchType, ctrlDown, shiftDown);
        }

        /// <summary>
        /// Unlike the Doing_ group, this and the following predicates read isTT_ members of the
        /// menu instance itself. The &amp;&amp; short-circuit keeps a closed menu from being
        /// dereferenced and yields false.
        /// </summary>
        public static bool DD__OpMenu_Equation_row {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_Equation_row;
            }
        }

        /// <summary>
        /// True only while a menu is open and that menu reports isTT_wantPasteShape.
        /// </summary>
        public static bool DD__OPMenu_wantPasteShape {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_wantPasteShape;
            }
        }

        /// <summary>
        /// True only while a menu is open and it reports isTT_Reduce_Sqrt.
        /// </summary>
        public static bool DD__OPMenu_DoingSqrt {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_Reduce_Sqrt;
            }
        }

        /// <summary>
        /// True only while a menu is open and it reports isTT_Reduce_Frac.
        /// </summary>
        public static bool DD__OPMenu_DoingFrac {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_Reduce_Frac;
            }
        }

        /// <summary>
        /// True only while a menu is open and it reports isTT_Frac_overBox.
        /// </summary>
        public static bool DD__OPMenu_FracOverBox {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_Frac_overBox;
            }
        }

        /// <summary>
        /// True only while a menu is open and it reports isTT_Frac_ones.
        /// </summary>
        public static bool DD__OPMenu_FracOnes {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_Frac_ones;
            }
        }

        /// <summary>
        /// True only while a menu is open and it reports isTT_Cursor.
        /// </summary>
        public static bool DD__OPMenu_Cursor {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_Cursor;
            }
        }

        /// <summary>
        /// True only while a menu is open and it reports isTT_ReplaceInSelection. DD__Target_Type
        /// combines this with the row flag to let a row target win over a selection.
        /// </summary>
        public static bool DD__OPMenu_ReplaceInSel {
            get {
                var op = APP.DD__TT_OpMenu;
                return op != null && op.isTT_ReplaceInSelection;
            }
        }

        /// <summary>
        /// Every op-menu predicate above returns false whenever this is false, since each one tests
        /// the same DD__TT_OpMenu reference first.
        /// </summary>
        public static bool DD__is_OPMenu_Open {
            get {
                return APP.DD__TT_OpMenu != null;
            }
        }

        #endregion op-menu


        #region target

        /************************************************************************
         * ******************************Target***********************************
         * This stuff captures the item that mouse DIDN'T go down on.            *
         * It is rollofforward if not dragging. It gets reset on new mouse Down. *
         * When entering Dragging Mode, it doesn't go away.                      *
         * This is valid in: Idle, WantTarget, Dragging, so the state can be     *
         * PULLED from: DD__getState or Dragging.                                *
         *                                                                       *
         *************************************************************************/
        static get_set<MyBase> this___DD__Target_MB;
        /// <summary>
        /// Creates the wrapper on first access, so this getter never returns null and callers can
        /// use .get and .set without a check. Each target and state slot below repeats this lazy
        /// pattern over its own backing field.
        /// </summary>
        private static get_set<MyBase> ___DD__Target_MB {
            get {
                if (APP.this___DD__Target_MB == null) {
                    APP.this___DD__Target_MB = new get_set<MyBase> ();
                }
                return APP.this___DD__Target_MB;
            }
        }

        /// <summary>
        /// Reads the stored target through the wrapper; it is null until a setter stores a value.
        /// </summary>
        public static MyBase DD__Target_MB {
            get {
                return APP.___DD__Target_MB.get;
            }
        }
        /// <summary>
        /// Page of the most recent non-null target set through any of the target setters. Storing
        /// null in a target slot leaves this unchanged, so it can still name a page after the
        /// target itself is cleared.
        /// </summary>
        public static MyPage DD__lastTarget_Page = null;
        /// <summary>
        /// Stores t and returns the wrapper's set result. Only when t is non-null does it refill
        /// DD__Target_Info from t and copy that info's Page into DD__lastTarget_Page. Clearing with
        /// null leaves both as they were.
        /// </summary>
        public static MyBase DD__setTarget_MB (string indent, MyBase t) {
            var retval = APP.___DD__Target_MB.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, t);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
            }
            return (retval);
        }

        static get_set<MyLinkedList<MyLinkedList<MyBase>>> this___DD__Target_SelList;
        /// <summary>
        /// Slot for the multi-selection list, which is a list of selection rows, each a list of
        /// nodes.
        /// </summary>
        private static get_set<MyLinkedList<MyLinkedList<MyBase>>> ___DD__Target_SelList {
            get {
                if (APP.this___DD__Target_SelList == null) {
                    APP.this___DD__Target_SelList = new get_set<MyLinkedList<MyLinkedList<MyBase>>> ();
                }
                return APP.this___DD__Target_SelList;
            }
        }
        public static MyLinkedList<MyLinkedList<MyBase>> DD__Target_SelList {
            get {
                return APP.___DD__Target_SelList.get;
            }
        }
        /// <summary>
        /// Unlike the other target setters, the info is filled from the separate cell argument, not
        /// from the stored list. A non-null list is also dumped to the debug output. Passing null
        /// clears the slot and leaves DD__Target_Info and DD__lastTarget_Page untouched.
        /// </summary>
        public static MyLinkedList<MyLinkedList<MyBase>> DD__setTarget_SelList (string indent, MyLinkedList<MyLinkedList<MyBase>> t, MyBase cell) {
            var retval = APP.___DD__Target_SelList.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, cell);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
                t.DumpList(indent);
            }
            return (retval);
        }

        /** combo of EqRow, EqRowDrw and EqRowC/m  *****************************/
        public static MyBase DD__Target_Row {
            // Returns the first non-null slot in the order EqRow, EqRowCmt, EqRowDrw. When all
            // three are empty the result is null.
            get {
                if (APP.DD__Target_EqRow != null) {
                    return (APP.DD__Target_EqRow);
                } else if (APP.DD__Target_EqRowCmt != null) {
                    return (APP.DD__Target_EqRowCmt);
                } else return (APP.DD__Target_EqRowDrw);
            }
            // Dispatches on the runtime type of value. Anything that is neither MyEqRow nor
            // MyEqRowCmt, including null, falls to the drawing branch, where "as" yields null for
            // an unrelated type. So assigning null clears only the EqRowDrw slot and leaves EqRow
            // and EqRowCmt set. Every branch passes an empty indent.
            set {
                if (value is MyEqRow) {
                    DD__setTarget_EqRow ("", value as MyEqRow);
                } else if (value is MyEqRowCmt) {
                    DD__setTarget_EqRowCmt ("", value as MyEqRowCmt);
                } else {
                    DD__setTarget_EqRowDrw ("", value as MyEqRowDrw);
                }
            }
        }

        static get_set<MyEqRow> this___DD__Target_EqRow;
        private static get_set<MyEqRow> ___DD__Target_EqRow {
            get {
                if (APP.this___DD__Target_EqRow == null) {
                    APP.this___DD__Target_EqRow = new get_set<MyEqRow> ();
                }
                return APP.this___DD__Target_EqRow;
            }
        }
        /// <summary>
        /// Equation-row target slot; the Row and Type properties check it first.
        /// </summary>
        public static MyEqRow DD__Target_EqRow {
            get {
                return APP.___DD__Target_EqRow.get;
            }
        }
        /// <summary>
        /// Same contract as DD__setTarget_MB: stores t, and for a non-null t refreshes
        /// DD__Target_Info and DD__lastTarget_Page.
        /// </summary>
        public static MyEqRow DD__setTarget_EqRow (string indent, MyEqRow t) {
            var retval = APP.___DD__Target_EqRow.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, t);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
            }
            return (retval);
        }

        static get_set<MyDrawnShape> this___DD__Target_DrwTextBox;
        private static get_set<MyDrawnShape> ___DD__Target_DrwTextBox {
            get {
                if (APP.this___DD__Target_DrwTextBox == null) {
                    APP.this___DD__Target_DrwTextBox = new get_set<MyDrawnShape> ();
                }
                return APP.this___DD__Target_DrwTextBox;
            }
        }
        /// <summary>
        /// Drawn shape held as the text-box target; it is a separate slot from the graph-grid
        /// target, though both hold MyDrawnShape.
        /// </summary>
        public static MyDrawnShape DD__Target_DrwTextBox {
            get {
                return APP.___DD__Target_DrwTextBox.get;
            }
        }
        /// <summary>
        /// Same contract as DD__setTarget_MB, for the text-box shape slot.
        /// </summary>
        public static MyDrawnShape DD__setTarget_DrwTextBox (string indent, MyDrawnShape t) {
            var retval = APP.___DD__Target_DrwTextBox.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, t);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
            }
            return (retval);
        }

        static get_set<MyDrawnShape> this___DD__Target_GraphGrid;
        private static get_set<MyDrawnShape> ___DD__Target_GraphGrid {
            get {
                if (APP.this___DD__Target_GraphGrid == null) {
                    APP.this___DD__Target_GraphGrid = new get_set<MyDrawnShape> ();
                }
                return APP.this___DD__Target_GraphGrid;
            }
        }
        public static MyDrawnShape DD__Target_GraphGrid {
            get {
                return APP.___DD__Target_GraphGrid.get;
            }
        }
        /// <summary>
        /// Same contract as DD__setTarget_MB, for the graph-grid shape slot.
        /// </summary>
        public static MyDrawnShape DD__setTarget_GraphGrid (string indent, MyDrawnShape t) {
            var retval = APP.___DD__Target_GraphGrid.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, t);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
            }
            return (retval);
        }

        static get_set<MyEqRowDrw> this___DD__Target_EqRowDrw;
        private static get_set<MyEqRowDrw> ___DD__Target_EqRowDrw {
            get {
                if (APP.this___DD__Target_EqRowDrw == null) {
                    APP.this___DD__Target_EqRowDrw = new get_set<MyEqRowDrw> ();
                }
                return APP.this___DD__Target_EqRowDrw;
            }
        }
        public static MyEqRowDrw DD__Target_EqRowDrw {
            get {
                return APP.___DD__Target_EqRowDrw.get;
            }
        }
        /// <summary>
        /// Same contract as DD__setTarget_MB, for the drawing-row slot.
        /// </summary>
        public static MyEqRowDrw DD__setTarget_EqRowDrw (string indent, MyEqRowDrw t) {
            var retval = APP.___DD__Target_EqRowDrw.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, t);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
            }
            return (retval);
        }

        static get_set<MyEqRowCmt> this___DD__Target_EqRowCmt;
        private static get_set<MyEqRowCmt> ___DD__Target_EqRowCmt {
            get {
                if (APP.this___DD__Target_EqRowCmt == null) {
                    APP.this___DD__Target_EqRowCmt = new get_set<MyEqRowCmt> ();
                }
                return APP.this___DD__Target_EqRowCmt;
            }
        }
        public static MyEqRowCmt DD__Target_EqRowCmt {
            get {
                return APP.___DD__Target_EqRowCmt.get;
            }
        }
        /// <summary>
        /// Same contract as DD__setTarget_MB, for the comment-row slot.
        /// </summary>
        public static MyEqRowCmt DD__setTarget_EqRowCmt (string indent, MyEqRowCmt t) {
            var retval = APP.___DD__Target_EqRowCmt.set(indent, t);
            if (t != null) {
                APP.DD__Target_Info.setAll(indent, t);
                APP.DD__lastTarget_Page = APP.DD__Target_Info.Page;
            }
            return (retval);
        }

        /// <summary>
        /// Classifies the current target by testing slots in a fixed priority. First, an EqRow with
        /// the op-menu doing a row replace-in-selection counts as Row, even when a valid selection
        /// list exists. After that the order is Selection, then Drawing, then MB, then Row. An
        /// EqRowCmt also reports Row. For example, a valid SelList plus a set MB gives Selection;
        /// with no slots set the result is none.
        /// </summary>
        public static APP.eDD__Target_Type DD__Target_Type {
            get {
                if (APP.DD__Target_EqRow != null && APP.DD__OPMenu_Doing_row && APP.DD__OPMenu_ReplaceInSel) {
                    return (APP.eDD__Target_Type.Row);
                }
                if (isValid(APP.DD__Target_SelList)) {
                    return APP.eDD__Target_Type.Selection;
                }
                if (APP.DD__Target_EqRowDrw != null) {
                    return APP.eDD__Target_Type.Drawing;
                }
                if (APP.DD__Target_MB != null) {
                    return APP.eDD__Target_Type.MB;
                }
                if (APP.DD__Target_EqRow != null) {
                    return APP.eDD__Target_Type.Row;
                }
                if (APP.DD__Target_EqRowCmt != null) {
                    return APP.eDD__Target_Type.Row;
                }
                if (APP.DD__Target_DrwTextBox != null) {
                    return APP.eDD__Target_Type.DrwTxtBox;
                }
                if (APP.DD__Target_GraphGrid != null) {
                    return APP.eDD__Target_Type.DrwGraphGrid;
                }
                return APP.eDD__Target_Type.none;
            }
        }

        /// <summary>
        /// This and the following short overloads all funnel into the full overload below and
        /// discard whichever outputs they do not expose. The local nonCell's starting value does
        /// not matter, because the full overload resets it to false.
        /// </summary>
        public static bool DD__haveSelections (string indent, out MyLinkedList<MyLinkedList<MyBase>> list, MyPage page) {
            bool nonCell = false;
            MyBase row;
            return (APP.DD__haveSelections (indent, out list, out row, page, ref nonCell));
        }
        public static bool DD__haveSelections (string indent, MyPage page) {
            bool nonCell = false;
            MyLinkedList<MyLinkedList<MyBase>> list;
            MyBase row;
            return (APP.DD__haveSelections (indent, out list, out row, page, ref nonCell));
        }

        /// <summary>
        /// Exposes only the nonCell flag. The caller's value is overwritten, not combined, because
        /// the full overload starts it at false.
        /// </summary>
        public static bool DD__haveSelections (string indent, MyPage page, ref bool nonCell) {
            MyLinkedList<MyLinkedList<MyBase>> list;
            MyBase row;
            return (APP.DD__haveSelections (indent, out list, out row, page, ref nonCell));
        }
        public static bool DD__haveSelections (string indent, out MyLinkedList<MyLinkedList<MyBase>> list, MyPage page, ref bool nonCell) {
            MyBase row;
            return (APP.DD__haveSelections (indent, out list, out row, page, ref nonCell));
        }

        /// <summary>
        /// Runs the full selection query, then visits every node of every selection row. haveCopied
        /// becomes true if any MyNode among them reports isCopied; other MyBase kinds are skipped.
        /// The return value only reports whether a selection exists; the copied state comes back
        /// through haveCopied. The scan does not stop at the first copied node.
        /// </summary>
        public static bool DD__haveSel_notCopied (string indent, out MyLinkedList<MyLinkedList<MyBase>> list, MyPage page, out bool haveCopied) {
            haveCopied = false;
            bool nonCell = false;
            bool retval = DD__haveSelections (indent, out list, out MyBase row, page, ref nonCell);
            // Skips the scan when there is no selection, so haveCopied stays false in that case.
            if (retval && isValid (list)) {
                var foreachSelRow = new MyForEach<MyLinkedList<MyBase>> (list.ToArray ());
                while (foreachSelRow.inRange) {
                    var nodeList = foreachSelRow.current;
                    var foreachNodeInRow = new MyForEach<MyBase> (nodeList.ToArray ());
                    while (foreachNodeInRow.inRange) {
                        var node = foreachNodeInRow.current;
                        if (node is MyNode) {
                            var isNode = (node as MyNode);
                            if (isNode.isCopied) {
                                haveCopied = true;
                            }
                        }
                        foreachNodeInRow.next ();
                    }
                    foreachSelRow.next ();
                }
            }
            return (retval);
        }

        public static bool DD__haveSelections (string indent, out MyLinkedList<MyLinkedList<MyBase>> list, out MyBase row, MyPage page) {
            bool nonCell = false;
            return (APP.DD__haveSelections (indent, out list, out row, page, ref nonCell));
        }
        /// <summary>
        /// Resets all outputs first, so every path returns a defined list, row and nonCell. Without
        /// a page it uses the source row's page; a null source row leaves page null and the result
        /// false. A valid multi-selection list sets nonCell when any node lies in a multi-line text
        /// field, and takes row from the first node of the first selection row.
        /// </summary>
        public static bool DD__haveSelections (string indent, out MyLinkedList<MyLinkedList<MyBase>> list, out MyBase row, MyPage page, ref bool nonCell) {
            nonCell = false;
            bool retval = false;
            list = null;
            row = null;
            // A caller-supplied page takes precedence; the source row's page is used only as a
            // fallback.
            if (page == null) {
                page = APP.DD__Source.theRow?.Get_myPage (false);
            }
            if (page != null) {
                list = page.getMultiSelectionList(indent);
                retval = isValid(list);
                if (retval) {
                    var foreachSelRow = new MyForEach<MyLinkedList<MyBase>> (list.ToArray ());
                    while (foreachSelRow.inRange) {
                        var nodeList = foreachSelRow.current;
                        var foreachNodeInRow = new MyForEach<MyBase> (nodeList.ToArray ());
                        while (foreachNodeInRow.inRange) {
                            var node = foreachNodeInRow.current;
                            // Once true, nonCell is never set back to false inside the loops, so a
                            // single node inside a multi-line text field is enough.
                            if (node.Get_myMultiLineTF(false) != null) {
                                nonCell = true;
                            }
                            foreachNodeInRow.next ();
                        }
                        foreachSelRow.next ();
                    }
                    // Tries the first selected node's row note first, then its equation row, then
                    // its comment row; the first non-null one wins. If the first row of the list
                    // is empty, First() throws rather than returning null, since the ?. guards
                    // only skip null values.
                    row = list?.First ()?.First ()?.Get_myRowNote (false);
                    if (row == null) {
                        row = list?.First ()?.First ()?.Get_myEqRow (false);
                    }
                    if (row == null) {
                        row = list?.First ()?.First ()?.Get_myEqRowCmt (false);
                    }
                }
            }
            if (retval) {
                // Logs the row count by the first row's node count. For example, two selection
                // rows whose first holds three nodes prints "got selections: 2x3".
                MyDebug.DPrint (sprintf ("{0} got selections: {1}x{2}", indent, list.Count, list.First ().Count));
            }
            return (retval);
        }

        /************************************************************************
         *                  end of Target definition                             *
         * **********************************************************************/

        #endregion target


        #region source

        /************************************************************************
         * *****************************Source************************************
         * This stuff captures the item that mouse DID go down on.               *
         * It holds OVER the target and matters when DONE ONLY.                  *
         * Therefore, don't store on Mouse-Up, 'cause you lose info              *
         * Any ref to "whatever" will
         * be valid in: Idle, WantTarget, Dragging and (often) Done.             *
         * so you can ALWAYS get "whatever"                                      *
         * *************************************************************************/

        private static DD__EquationInfo ____DD__Source = null;
        /// <summary>
        /// Created on first use with the label "Source--". Later calls return the same instance, so
        /// source info persists across states until explicitly changed.
        /// </summary>
        public static DD__EquationInfo DD__Source {
            get {
                if (APP.____DD__Source == null) {
                    APP.____DD__Source = new DD__EquationInfo ("Source--");
                }
                return APP.____DD__Source;
            }
        }
        private static DD__EquationInfo ____DD__Target_Info = null;
        /// <summary>
        /// Lazily created with the label "Target--". The target setters fill this instance through
        /// setAll, and DD__lastTarget_Page is copied from its Page.
        /// </summary>
        public static DD__EquationInfo DD__Target_Info {
            get {
                if (APP.____DD__Target_Info == null) {
                    APP.____DD__Target_Info = new DD__EquationInfo ("Target--");
                }
                return APP.____DD__Target_Info;
            }
        }

        /// <summary>
        /// Re-reads APP.ms_1_sec on every access rather than caching it, so it follows that value.
        /// </summary>
        public static int DD__delta_inc_ms {
            get {
                return (APP.ms_1_sec);
            }
        }

        private static MyBase ___DD__DownOnThisNode = null;
        /// <summary>
        /// A plain static slot with no wrapper. The setter only adds a caller-location log line
        /// when DD__Debug is on; null is accepted and simply clears it.
        /// </summary>
        public static MyBase DD__DownOnThisNode {
            get {
                return APP.___DD__DownOnThisNode;
            }
            set {
                if (APP.DD__Debug) {
                    MyDebug.DPrint_whereFrom (sprintf ("setting too: {0} "
                        , value?.ToString ()
                        ));
                }
                APP.___DD__DownOnThisNode = value;
            }
        }

        /************************************************************************
         *                  end of Source definition                             *
         * **********************************************************************/

        #endregion source


        #region state-machine

        private static eDD__StateDraggable ___DD__StateDraggable = eDD__StateDraggable.Idle;
        /// <summary>
        /// This file only ever sets this to true, on entering certain draggable sub-states. Any
        /// clearing has to be done by the code that consumes it.
        /// </summary>
        public static bool draggable_FirstTimeInState = false;
        /// <summary>
        /// Compares against the private sub-state, so callers can test a state without reading the
        /// enum.
        /// </summary>
        public static bool DD__isStateDraggable (eDD__StateDraggable state) {
            return ___DD__StateDraggable == state;
        }



        public static string DD__getStateDraggableStr {
            get { return APP.___DD__StateDraggable.ToString (); }
        }



        public static eDD__StateDraggable DD__getStateDraggable {
            get { return APP.___DD__StateDraggable; }
        }
        /// <summary>
        /// Does nothing when the state is unchanged, so repeated sets do not raise the first-time
        /// flag again. Entering shapeMove, shapeResize, freeDraw_erase, drawingCell or freeDraw
        /// raises draggable_FirstTimeInState. Entering freeDraw also clears
        /// MyDrawnShape.currentFreeDrawShape, so no earlier free-draw shape is carried into it.
        /// Other states leave the flag as it was.
        /// </summary>
        public static void DD__setStateDraggable (string indent, eDD__StateDraggable state) {
            if (___DD__StateDraggable != state) {
                // Captured before the overwrite so the debug line can show both the old and new
                // sub-state.
                var prevState = APP.DD__getStateDraggableStr;
                APP.___DD__StateDraggable = state;
                switch (state) {
                    case eDD__StateDraggable.shapeMove:
                    case eDD__StateDraggable.shapeResize:
                    case eDD__StateDraggable.freeDraw_erase:
                    case eDD__StateDraggable.drawingCell:
                        APP.draggable_FirstTimeInState = true;
                        break;
                    case eDD__StateDraggable.freeDraw:
                        APP.draggable_FirstTimeInState = true;
                        MyDrawnShape.currentFreeDrawShape = null;
                        break;
                    default:
                        break;
                }
                if (APP.DD__Debug) {
                    MyDebug.DPrint_whereFrom (sprintf ("{0} setting DD__StateDraggable: {1}          prev: {2}", indent, state.ToString (), prevState));
                }
            }
        }
        static get_set<bool> this___DD__IgnoreTouchUp;
        private static get_set<bool> ___DD__IgnoreTouchUp {
            get {
                if (APP.this___DD__IgnoreTouchUp == null) {
                    APP.this___DD__IgnoreTouchUp = new get_set<bool> ();
                }
                return APP.this___DD__IgnoreTouchUp;
            }
        }
        /// <summary>
        /// Read-only view; writes go through DD__setIgnoreTouchUp, which has no side effects beyond
        /// the wrapper's set.
        /// </summary>
        public static bool DD__IgnoreTouchUp {
            get {
                return APP.___DD__IgnoreTouchUp.get;
            }
        }
        public static bool DD__setIgnoreTouchUp (string indent, bool t) {
            return APP.___DD__IgnoreTouchUp.set(indent, t);
        }

        private static eDD__State ___DD__State = eDD__State.Idle;
        /// <summary>
        /// Updated only on a real transition in DD__setState, so it holds the state before the last
        /// change, not before the last call.
        /// </summary>
        public static eDD__State DD__PreviousState = eDD__State.Idle;
        public static bool DD__isState (eDD__State state) {
            return ___DD__State == state;
        }

        public static eDD__State DD__getState { get { return APP.___DD__State; } }

        public static string DD__getStateStr {
            get { return APP.___DD__State.ToString (); }
        }

        /// <summary>
        /// Same-state calls do nothing. On a change it records the previous state, stores the new
        /// one and logs when debugging. Entering Idle also returns the draggable sub-state to Idle.
        /// Entering one of the listed DownOn_ states, with touch-hold tool-tips enabled, records
        /// the free-running clock time and places the tool-tip at atPt, which defaults to null.
        /// </summary>
        public static void DD__setState (string indent, eDD__State state, MyPoint atPt=null) {
            if (APP.___DD__State != state) {
                // Uses the abbreviating ToString below, while the new state is logged with the
                // enum's own name. So a move from DownOn_Node logs its previous state as
                // "Dn_Node".
                var prevState = APP.DD__currentStateStr;
                APP.DD__PreviousState = APP.___DD__State;
                APP.___DD__State = state;
                if (APP.DD__Debug) {
                    MyDebug.DPrint_whereFrom (sprintf ("{0} setting DD__State: {1}          prev: {2}", indent, state.ToString (), prevState));
                }
                // Runs after the main state is stored. The draggable reset therefore sees the main
                // state already Idle, and its own log line follows this one.
                if (state == eDD__State.Idle) {
                    APP.DD__setStateDraggable (indent, eDD__StateDraggable.Idle);
                }
                // DownOn_List and DownOn_Shape are included here, although ToString below does not
                // abbreviate them.
                if (state == eDD__State.DownOn_EqCell || state == eDD__State.DownOn_Node
                        || state == eDD__State.DownOn_EqLabel || state == eDD__State.DownOn_RN_Resize
                        || state == eDD__State.DownOn_SelectRect_TL || state == eDD__State.DownOn_SelectRect_BR
                        || state == eDD__State.DownOn_List || state == eDD__State.DownOn_Shape
                        ) {
                    if (APP.useTouchHold_ToolTips) {
                        // The down time is stored first and the tool-tip position second, both
                        // using the same indent.
                        APP.DD__setTouchHoldDownAt (indent, APP.getFreeRunClkCurrent ());
                        APP.setMouseTT_atPt (indent, atPt);
                    }
                }
            }
        }

        /**************************/
        public static string eDD__State_ToString (eDD__State n) {
            // These wrappers return the plain enum name. Unlike ToString(eDD__State), they never
            // shorten the DownOn_ prefix.
            return n.ToString ();
        }
        public static string eDD__StateDraggable_ToString (eDD__StateDraggable n) {
            return n.ToString ();
        }
        public static string eDD__VirtualMouse_ToString (eDD__VirtualMouse n) {
            return n.ToString ();
        }

        public static string eDD__Target_Type_ToString (eDD__Target_Type n) {
            return n.ToString ();
        }
        /**************************/


        static get_set<eDD__VirtualMouse> this___DD__VM_State;
        private static get_set<eDD__VirtualMouse> ___DD__VM_State {
            get {
                if (APP.this___DD__VM_State == null) {
                    APP.this___DD__VM_State = new get_set<eDD__VirtualMouse> ();
                }
                return APP.this___DD__VM_State;
            }
        }
        /// <summary>
        /// Virtual-mouse state; DD__setVM_Diag sets it back to none whenever a dialog is stored or
        /// cleared.
        /// </summary>
        public static eDD__VirtualMouse DD__VM_State {
            get {
                return APP.___DD__VM_State.get;
            }
        }
        public static eDD__VirtualMouse DD__setVM_State (string indent, eDD__VirtualMouse t) {
            return APP.___DD__VM_State.set(indent, t);
        }

        static get_set<MyPoint> this___DD__VM_OrigVirtualDownPt;
        private static get_set<MyPoint> ___DD__VM_OrigVirtualDownPt {
            get {
                if (APP.this___DD__VM_OrigVirtualDownPt == null) {
                    APP.this___DD__VM_OrigVirtualDownPt = new get_set<MyPoint> ();
                }
                return APP.this___DD__VM_OrigVirtualDownPt;
            }
        }
        public static MyPoint DD__VM_OrigVirtualDownPt {
            get {
                return APP.___DD__VM_OrigVirtualDownPt.get;
            }
        }
        public static MyPoint DD__setVM_OrigVirtualDownPt (string indent, MyPoint t) {
            return APP.___DD__VM_OrigVirtualDownPt.set(indent, t);
        }

        static get_set<MyPoint> this___DD__VM_OrigDown_rawPt;
        private static get_set<MyPoint> ___DD__VM_OrigDown_rawPt {
            get {
                if (APP.this___DD__VM_OrigDown_rawPt == null) {
                    // Unlike DD__VM_OrigVirtualDownPt's wrapper, this one is constructed with a
                    // false argument; the same holds for DD__VM_OrigTopLeft_raw.
                    APP.this___DD__VM_OrigDown_rawPt = new get_set<MyPoint> (false);
                }
                return APP.this___DD__VM_OrigDown_rawPt;
            }
        }
        public static MyPoint DD__VM_OrigDown_rawPt {
            get {
                return APP.___DD__VM_OrigDown_rawPt.get;
            }
        }
        public static MyPoint DD__setVM_OrigDown_rawPt (string indent, MyPoint t) {
            return APP.___DD__VM_OrigDown_rawPt.set(indent, t);
        }

        static get_set<MyPoint> this___DD__VM_OrigTopLeft_raw;
        private static get_set<MyPoint> ___DD__VM_OrigTopLeft_raw {
            get {
                if (APP.this___DD__VM_OrigTopLeft_raw == null) {
                    APP.this___DD__VM_OrigTopLeft_raw = new get_set<MyPoint> (false);
                }
                return APP.this___DD__VM_OrigTopLeft_raw;
            }
        }
        public static MyPoint DD__VM_OrigTopLeft_raw {
            get {
                return APP.___DD__VM_OrigTopLeft_raw.get;
            }
        }
        public static MyPoint DD__setVM_OrigTopLeft_raw (string indent, MyPoint t) {
            return APP.___DD__VM_OrigTopLeft_raw.set(indent, t);
        }

        /// <summary>
        /// True exactly while a virtual-mouse dialog is stored; DD__VM_CurrentVirtualPt depends on
        /// it being true.
        /// </summary>
        public static bool isDoing_VirtualMouse => APP.DD__VM_Diag != null;

        static get_set<MyTip_VirtualMouse> this___DD__VM_Diag;
        private static get_set<MyTip_VirtualMouse> ___DD__VM_Diag {
            get {
                if (APP.this___DD__VM_Diag == null) {
                    APP.this___DD__VM_Diag = new get_set<MyTip_VirtualMouse> ();
                }
                return APP.this___DD__VM_Diag;
            }
        }
        public static MyTip_VirtualMouse DD__VM_Diag {
            get {
                return APP.___DD__VM_Diag.get;
            }
        }
        /// <summary>
        /// Before storing the dialog, clears the three virtual-mouse origin points and sets the
        /// state to none. This runs on every call, so both opening a new dialog and clearing with
        /// null start from the same reset state.
        /// </summary>
        public static MyTip_VirtualMouse DD__setVM_Diag (string indent, MyTip_VirtualMouse t) {

            APP.DD__setVM_OrigVirtualDownPt (indent, null);
            APP.DD__setVM_OrigDown_rawPt (indent, null);
            APP.DD__setVM_OrigTopLeft_raw (indent, null);
            APP.DD__setVM_State (indent, eDD__VirtualMouse.none);

            // The dialog is stored last, after the resets, and the wrapper's set result is
            // returned.
            return APP.___DD__VM_Diag.set(indent, t);
        }

        static get_set<eDD_VM_whichPoint> this___DD__VM_whichPoint;
        private static get_set<eDD_VM_whichPoint> ___DD__VM_whichPoint {
            get {
                if (APP.this___DD__VM_whichPoint == null) {
                    APP.this___DD__VM_whichPoint = new get_set<eDD_VM_whichPoint> ();
                }
                return APP.this___DD__VM_whichPoint;
            }
        }
        public static eDD_VM_whichPoint DD__VM_whichPoint {
            get {
                return APP.___DD__VM_whichPoint.get;
            }
        }
        public static eDD_VM_whichPoint DD__setVM_whichPoint (string indent, eDD_VM_whichPoint t) {
            return APP.___DD__VM_whichPoint.set(indent, t);
        }

        /// <summary>
        /// Derives a point just outside the chosen corner of the virtual-mouse dialog: one pixel
        /// left of left corners and right of right corners. Top corners are one pixel above; bottom
        /// corners are raised by half the button size minus one. With a button size of 40, halfKvm
        /// is 20 and a bottom-right corner at (200,300) gives (201,281). It dereferences
        /// DD__VM_Diag, so it needs isDoing_VirtualMouse true. It logs on every read, with no
        /// DD__Debug check.
        /// </summary>
        public static MyPoint DD__VM_CurrentVirtualPt {
            get {
                MyPoint rtnVirtualDown = null;
                // Integer division truncates, so an odd button size such as 41 also yields 20.
                int halfKvm = SysConst.kVirtualMouseButton_WH / 2;
                switch (APP.DD__VM_whichPoint) {
                    // Any value not listed falls into the topLeft branch, so rtnVirtualDown is
                    // always assigned before the log line reads it.
                    default:
                    case eDD_VM_whichPoint.topLeft:
                        rtnVirtualDown = new MyPoint (
                              APP.DD__VM_Diag.TopLeft.X-1
                            , APP.DD__VM_Diag.TopLeft.Y-1
                            );
                        break;
                    case eDD_VM_whichPoint.topRight:
                        rtnVirtualDown = new MyPoint (
                                1 + APP.DD__VM_Diag.TopRight.X
                              , APP.DD__VM_Diag.TopRight.Y-1
                              );
                        break;
                    case eDD_VM_whichPoint.bottomLeft:
                        rtnVirtualDown = new MyPoint (
                                  APP.DD__VM_Diag.BottomLeft.X-1
                                , 1 + APP.DD__VM_Diag.BottomLeft.Y - halfKvm
                              );
                        break;
                    case eDD_VM_whichPoint.bottomRight:
                        rtnVirtualDown = new MyPoint (
                                  1 + APP.DD__VM_Diag.BottomRight.X
                                , 1 + APP.DD__VM_Diag.BottomRight.Y - halfKvm
                              );
                        break;
                }
                MyDebug.DPrint_whereFrom (sprintf ("{0}     APP.DD__VM_whichPoint: {1}    virtual-point: {2}"
                    , APP.DD__VM_State
                    , APP.DD__VM_whichPoint
                    , rtnVirtualDown.ToString ()
                    ));
                return (rtnVirtualDown);
            }
        }

        static get_set<eDD__KeyPred> this___DD__KeyPred_State;
        private static get_set<eDD__KeyPred> ___DD__KeyPred_State {
            get {
                if (APP.this___DD__KeyPred_State == null) {
                    APP.this___DD__KeyPred_State = new get_set<eDD__KeyPred> ();
                }
                return APP.this___DD__KeyPred_State;
            }
        }
        /// <summary>
        /// Key-pred state slot; unlike the virtual-mouse group, storing a key-pred dialog does not
        /// reset this or its origin points.
        /// </summary>
        public static eDD__KeyPred DD__KeyPred_State {
            get {
                return APP.___DD__KeyPred_State.get;
            }
        }
        public static eDD__KeyPred DD__setKeyPred_State (string indent, eDD__KeyPred t) {
            return APP.___DD__KeyPred_State.set(indent, t);
        }

        static get_set<MyPoint> this___DD__KeyPred_OrigDownPt;
        private static get_set<MyPoint> ___DD__KeyPred_OrigDownPt {
            get {
                if (APP.this___DD__KeyPred_OrigDownPt == null) {
                    APP.this___DD__KeyPred_OrigDownPt = new get_set<MyPoint> ();
                }
                return APP.this___DD__KeyPred_OrigDownPt;
            }
        }
        /// <summary>
        /// Origin point for the key-pred tip, set and read independently of the virtual-mouse
        /// points.
        /// </summary>
        public static MyPoint DD__KeyPred_OrigDownPt {
            get {
                return APP.___DD__KeyPred_OrigDownPt.get;
            }
        }
        public static MyPoint DD__setKeyPred_OrigDownPt (string indent, MyPoint t) {
            return APP.___DD__KeyPred_OrigDownPt.set(indent, t);
        }

        static get_set<MyPoint> this___DD__KeyPred_OrigTopLeft;
        private static get_set<MyPoint> ___DD__KeyPred_OrigTopLeft {
            get {
                if (APP.this___DD__KeyPred_OrigTopLeft == null) {
                    APP.this___DD__KeyPred_OrigTopLeft = new get_set<MyPoint> ();
                }
                return APP.this___DD__KeyPred_OrigTopLeft;
            }
        }
        public static MyPoint DD__KeyPred_OrigTopLeft {
            get {
                return APP.___DD__KeyPred_OrigTopLeft.get;
            }
        }
        public static MyPoint DD__setKeyPred_OrigTopLeft (string indent, MyPoint t) {
            return APP.___DD__KeyPred_OrigTopLeft.set(indent, t);
        }

        static get_set<MyTip_KeyPred> this___DD__KeyPred_Diag;
        private static get_set<MyTip_KeyPred> ___DD__KeyPred_Diag {
            get {
                if (APP.this___DD__KeyPred_Diag == null) {
                    APP.this___DD__KeyPred_Diag = new get_set<MyTip_KeyPred> ();
                }
                return APP.this___DD__KeyPred_Diag;
            }
        }
        public static MyTip_KeyPred DD__KeyPred_Diag {
            get {
                return APP.___DD__KeyPred_Diag.get;
            }
        }
        /// <summary>
        /// Stores the key-pred tip with no side effects.
        /// </summary>
        public static MyTip_KeyPred DD__setKeyPred_Diag (string indent, MyTip_KeyPred t) {
            return APP.___DD__KeyPred_Diag.set(indent, t);
        }


        /// <summary>
        /// Uses the abbreviating ToString(eDD__State), so DownOn_ states show as "Dn_" names here.
        /// </summary>
        public static string DD__currentStateStr { get { return (ToString (APP.___DD__State)); } }

        /// <summary>
        /// Returns the enum name, with "DownOn_" shortened to "Dn_" only for EqLabel, EqCell,
        /// RN_Resize, Node and the two SelectRect states. DownOn_List and DownOn_Shape have no
        /// case, fall to default, and keep their full names. For example, DownOn_EqCell gives
        /// "Dn_EqCell" and DownOn_List gives "DownOn_List".
        /// </summary>
        public static String ToString (eDD__State state) {
            switch (state) {
                default:
                case eDD__State.Idle:         // when waiting for mouse down
                case eDD__State.NeedTarget:   // mouse went down on something, awaiting mouse up or mouse move
                case eDD__State.Dragging:     // mouse down on target and we are in drag/drop operation
                    return state.ToString ();
                case eDD__State.DownOn_EqLabel:      // mouse down on label, do drag/drop with MB's in crumbled pile replacing mouse when dragging
                case eDD__State.DownOn_EqCell:      // mouse down on stack and we are doing selection (line around area, selected MB's)
                case eDD__State.DownOn_RN_Resize:
                case eDD__State.DownOn_Node:         // down on single MB allowing drag/drop it
                case eDD__State.DownOn_SelectRect_TL:
                case eDD__State.DownOn_SelectRect_BR:
                    return state.ToString ().Replace ("DownOn_", "Dn_");
                case eDD__State.ShapesSelected:     // a previous selection exists, now we made an explicit selection around area
                    return state.ToString ();
            }
        }
        #endregion state-machine

    }  // end app class
}   // end namespace
