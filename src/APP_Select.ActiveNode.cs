/*
 * Tracks what the editor has selected: a comment, a text box, a text field, a stack and the node
 * that holds the cursor. Each setter for one kind of selection clears the others it conflicts
 * with, drops their cached bitmaps and queues a view refresh. Cursor moves go through two steps:
 * Set_NewActiveNode picks a node that can hold the cursor and stores it as New_ActiveNode, then
 * queues a cursor action; setActiveNode writes the live ActiveNode. On phones, selection and
 * cursor requests are refused while the editor form is on top.
 */
using DebugStuff;
using static FenvaTra.APP;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using static FenvaTra.MatrixCell;
using static FenvaTra.MyView_Stk;
using static FenvaTra.MyForms;
using static FenvaTra.MyForms.MyEvent;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace FenvaTra {
    public static partial class APP
    {

        /// <summary>
        /// Selects comment t and returns the result of the underlying set, or null when refused.
        /// When a different comment was already selected, its comment row's cached bitmap is
        /// cleared first so it is redrawn without the highlight. Under doSpecialEditMode the
        /// comment selection itself is left unchanged and null is returned, but a non-null t still
        /// clears the row, cell, drawing and text box selections. The caller info m, s and n is
        /// passed on only to the drawing's do_set.
        /// </summary>
        public static MyComment setSelected_MyComment(string indent, MyComment t, bool shifted = false, [CallerMemberName] string m="", [CallerFilePath] string s = "", [CallerLineNumber] int n=0)
        {
            if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor) {
                MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor");
                return null;
            }
            // Only the outgoing comment's row is invalidated; reselecting the same comment keeps
            // its cache.
            if (Selected_MyComment != null && Selected_MyComment != t) {
                MyEqRowCmt eqRowCmt = Selected_MyComment.Get_myEqRowCmt(false);
                if (eqRowCmt != null) eqRowCmt.myBmpCache.clrMyGraphicsBM(indent);
            }
            MyComment rval = null;
            if (!doSpecialEditMode) {
                rval = ___Selected_MyComment.set(indent, t);
                MyForms.Form_Editor.setIfButtonIsDisabled(indent);
            }
            // A comment selection excludes the others. Each selected row, drawing and cell has its
            // bitmap cache cleared before its selection is reset, so it repaints unselected.
            if (t != null) {
                if (Selected_EqRow != null) Selected_EqRow.myBmpCache?.clrMyGraphicsBM(indent);
                if (Selected_EqRowDrw != null) Selected_EqRowDrw.Drawing?.Sel_DrawnShapes__Clr(indent);
                if (Selected_EqRowDrw != null) Selected_EqRowDrw.myBmpCache?.clrMyGraphicsBM(indent);
                if (Selected_Cell != null) Selected_Cell.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);
                clrSelected_MyTextBox(indent);        // unSelect TextBox - so we get back to Row/Cell/Table/Drawing
                this___Selected_EqRow?.do_set(indent, null, "", null);
                this___Selected_Cell?.do_set(indent, null, "", null);
                // Keeps a reference to the drawing before its selection is reset, so its buttons
                // can still be hidden afterwards.
                MyDrawing selectedDrawing = Selected_Drawing;
                this___Selected_Drawing?.do_set(indent, null, "", null, m, s, n);
                if (selectedDrawing != null) selectedDrawing.setButtonsVisible(indent, false);
                RowsCopiedFrom_page = null;
            }
            return rval;
        }

        /// <summary>
        /// Backing holder for the selected text box, created on first use by the property below so
        /// that readers never see a null holder.
        /// </summary>
        static get_set<MyTextBox> this___Selected_MyTextBox;
        private static get_set<MyTextBox> ___Selected_MyTextBox
            { get { if (this___Selected_MyTextBox == null) { this___Selected_MyTextBox = new get_set<MyTextBox>(); }  return this___Selected_MyTextBox; } }
        public static MyTextBox Selected_MyTextBox { get { return ___Selected_MyTextBox.get; } }
        /// <summary>
        /// Clears the text box selection with no focus events and no effect on the other
        /// selections.
        /// </summary>
        public static void clrSelected_MyTextBox(string indent, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0) {
            ___Selected_MyTextBox.set(indent, null);
        }
        /// <summary>
        /// Sets the text box without firing focus events or clearing the other selections, unlike
        /// setSelected_MyTextBox.
        /// </summary>
        public static void setSelected_MyTextBox_only(string indent, MyTextBox t)
        {
            ___Selected_MyTextBox.set(indent, t);
        }
        /// <summary>
        /// Selects text box t and returns the result of the underlying set, or null when refused on
        /// a phone in the editor. Moving to a different box raises an Unfocussed event for the old
        /// control before the switch and a Focussed event for the new one after it. Neither event
        /// is raised while the Waiting form is on top.
        /// </summary>
        public static MyTextBox setSelected_MyTextBox(string indent, MyTextBox t)
        {
            if ( isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor) {
                MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor");
                return null;
            }
            // Computed before the set, because after it Selected_MyTextBox already equals t.
            bool isNewTb = Selected_MyTextBox != t;
            if (Selected_MyTextBox != null && isNewTb) {
                MyControl_TextBox myControl_TextBox = Selected_MyTextBox.myControl_TextBox;
                if (myControl_TextBox != null && MyForms.getTop(indent) != MyForms.eForms.eForm_Waiting) {
                    // The event name combines the top form, the text box kind, the focus state and
                    // the control's name, and is dispatched to the top form's instance.
                    MyForms.MyEvent.callEventMethod(indent, MyForms.MyEvent.makeEventName(MyForms.getTop(indent), MyForms.kTextBox_Name, MyForms.kUnfocussed_Name, Selected_MyTextBox.myControl_TextBox.Name), myControl_TextBox, 
                         new MyForms.MyEventArgs(MyForms.MyEventArgs.eEventType.eListView_Row, 0) , MyForms.getTopInstance(indent));
                }
            }
            MyTextBox rval = ___Selected_MyTextBox.set(indent, t);
            MyForms.Form_Editor.setIfButtonIsDisabled(indent);

            // A non-null text box excludes the row comment, row, cell and drawing selections.
            // Passing null only clears the text box.
            if (t != null) {
                if (isNewTb && MyForms.getTop(indent) != MyForms.eForms.eForm_Waiting) {
                    MyForms.MyControl_TextBox myControl_TextBox = Selected_MyTextBox.myControl_TextBox;
                    if (myControl_TextBox != null) {
                        MyForms.MyEvent.callEventMethod(indent, MyForms.MyEvent.makeEventName(MyForms.getTop(indent), MyForms.kTextBox_Name, MyForms.kFocussed_Name,
                                Selected_MyTextBox.myControl_TextBox.Name), myControl_TextBox, new MyForms.MyEventArgs(MyForms.MyEventArgs.eEventType.eListView_Row, 0), MyForms.getTopInstance(indent));
                    }
                }

                this___Selected_EqRowCmt?.do_set(indent, null, "", null);
                this___Selected_EqRow?.do_set(indent, null, "", null);
                this___Selected_Cell?.do_set(indent, null, "", null);
                MyDrawing selectedDrawing = Selected_Drawing;
                this___Selected_Drawing?.do_set(indent, null, "", null);
                if (selectedDrawing != null) selectedDrawing.setButtonsVisible(indent, false);
                selectedDrawing?.Sel_DrawnShapes__Clr(indent);
                RowsCopiedFrom_page = null;
            }
            return rval;
        }


        /// <summary>
        /// Holder for the node that currently owns the cursor, built with the Debug_Cursor flag.
        /// </summary>
        static get_set<MyBase> this___ActiveNode;
        private static get_set<MyBase> ___ActiveNode { get { if (this___ActiveNode == null) { this___ActiveNode = new get_set<MyBase>(Debug_Cursor); } return this___ActiveNode; } }
        public static MyBase ActiveNode { get { return ___ActiveNode?.get; } }
        /// <summary>
        /// Same as setActiveNode but with wRefresh set to true, so a view refresh is queued.
        /// </summary>
        public static MyBase setActiveNode_wRefresh(string indent, MyBase t = null, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        { return setActiveNode(indent, t, true, m, s, n);
        }
        /// <summary>
        /// Sets the live cursor node and returns the result of the set, or null when t's cursor
        /// side is blocked. With a non-null t, the refresh is queued for t's view. Example: t with
        /// WhichCursor Right and noCursor_Right true is rejected before anything changes. Clearing
        /// with null counts as a refresh of the previous node, because the ___ActiveNode getter
        /// never returns null.
        /// </summary>
        public static MyBase setActiveNode(string indent, MyBase t = null, bool wRefresh = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            bool doingRefresh = false;
            MyBase previous = ActiveNode;
            if (t != null) {
                previous = t;
                doingRefresh = true;
                if (t.WhichCursor == eCursorLoc.Right && t.noCursor_Right) {
                    MyDebug.DPrint_eyeCatcher($"Cannot have Right cursor on this myBase: {t.namedPtr}", "setActiveNode");
                    return null;
                }
                if (t.WhichCursor == eCursorLoc.Left && t.noCursor_Left) {
                    MyDebug.DPrint_eyeCatcher($"Cannot have Left cursor on this myBase: {t.namedPtr}", "setActiveNode");
                    return null;
                }
            }
            else if (___ActiveNode != null) { doingRefresh = true; }

            MyBase rval = ___ActiveNode.set(indent, t);
            // The refresh needs a node, a change and a caller that asked for it. With wRefresh
            // false nothing is queued.
            if (previous != null & doingRefresh & wRefresh) {
                addMyToDo(indent, eToDo.eRefreshMB, previous.Get_myView_Stk(false));
            }
            return rval;
        }
        /// <summary>
        /// True for the three node types that hold cell content: multi-line stacks, cells and
        /// multi-line text fields.
        /// </summary>
        public static bool isCellType(MyBase mb)
        {
            return (mb is MyMultiLineStk || mb is MyCell || mb is MyMultiLineTF);
        }


        /// <summary>
        /// The pending cursor node is stored as an object. New_ActiveNode casts it back and yields
        /// null if it is not a MyBase.
        /// </summary>
        private static object ____New_ActiveNode
        {
            get {
                { return _______New_ActiveNode; }
            }
            set { _______New_ActiveNode = value; }
        }
        public static MyBase New_ActiveNode { get { return ____New_ActiveNode as MyBase; } }

        /// <summary>
        /// Records the node the cursor should move to; the move itself happens later through the
        /// queued cursor action. Nothing changes during the startup blink pause or in special edit
        /// mode, except on read-only phones. A non-null value stops the cursor blinking, and a node
        /// flagged isNoCursor is stored as null instead.
        /// </summary>
        public static void setNew_ActiveNode(string indent, MyBase value)
        {
            if (StartupPauseCursorBlink) return;
            if (doSpecialEditMode_exceptCBs_and_Shifted && !isPhone_ReadOnly) {
                MyDebug.DPrint($"{indent} doing APP.doSpecialEditMode_exceptCBs, skip this");
                return;
            }
            MyBase mb = value;
            if (value != null) {
                setPauseCursorBlink(indent, false);
                setBlinkCursor_On(indent, false);
                if (mb.isNoCursor) {
                    MyDebug.DPrint_whereFrom($"no cursor allowed: {Dynamics.NamedPtr(mb)}");
                    bool t = mb.isNoCursor;
                    mb = null;
                }
            }
            else {
                if (____New_ActiveNode != null && Debug_Cursor ) {
                    MyDebug.DPrint_whereFrom($"Set New_ActiveNode: null  prev: {(____New_ActiveNode as MyBase).namedPtr}");
                }
            }
            if (mb != null && Debug_Cursor ) {
                MyDebug.DPrint_whereFrom($"Set New_ActiveNode: {Dynamics.NamedPtr(mb)}", MyDebug.kDeepStack);
            }
            // Stored even when null, so a rejected or cleared node also removes any pending
            // target.
            ____New_ActiveNode = mb;
            if (mb != null) {
                // The cursor action is queued only for a real target, so clearing does not trigger
                // a cursor update.
                MyToDoSemaphore.addItem("ActiveNode: ", MyToDoSemaphore.eWhatAction.cursor);
            }
        }
        /// <summary>
        /// Returns the current ActiveEq and records eq as the pending equation.
        /// </summary>
        public static MyView_Stk SetActiveEq(MyView_Stk eq)
        {
            MyView_Stk rval = ActiveEq;
            New_ActiveEq = eq;
            return rval;
        }

        /// <summary>
        /// Works out where the cursor should go when the user targets node, then hands it to
        /// setNew_ActiveNode. Null, or a phone with the editor on top, clears the pending node. A
        /// node blocked on both sides is swapped for its NextCursor, unless the request came from a
        /// Box cursor.
        /// </summary>
        public static void Set_NewActiveNode(string indent, MyBase node)
        {
            bool b = MyDebug.Enable_DebugDPrints(indent, "Set_NewActiveNode");           // ctrl - shift / or ctrl _ toggles

            if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor) {
                MyDebug.DPrint_whereFrom($"{indent} Cursor not allowed on phones in the editor, only text boxes");
                setNew_ActiveNode(indent, null);
                return;
            }

            if (node == null) {
                setNew_ActiveNode(indent, null);
                return;
            }

            eCursorLoc whereFrom = eCursorLoc.none;
            if (node != null) whereFrom = node.WhichCursor;

            // Text fields take the cursor on their child node, not on the field itself.
            if (node is MyTextField) {
                MyNode n = node.GetChild_myNode();
                // An empty field has nowhere to put a cursor. It gets a row holding an EmptyBox
                // operator built from XML, and its layout is recalculated before the cursor is
                // placed there.
                if (n == null) {
                    MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(node)} field is empty, insert a ' ' to have a cursor ");
                    node.ChildClearAll(indent);
                    string xml = ML.mo(Entity.EmptyBox, "");
                    xml = ML.mrow(xml, "");
                    MyXml myxml = new MyXml(xml);
                    bool Verify_XmlDoc = false;
                    MyBase toBeAdded = null;
                    MyBase newNode = ML.MakeFromXml(indent, ML.Get_XmlDocElement(indent, myxml, false), false, null, ref Verify_XmlDoc, Debug_SkipVerify, false, ref toBeAdded);
                    node.myAddChild(indent, newNode);
                    node.CalcSizeLayout(indent);
                    if (newNode != null) {
                        // The new empty box gets the same both-sides-blocked check as any other
                        // node.
                        if (newNode.noCursor_Left && newNode.noCursor_Right && whereFrom != eCursorLoc.Box) newNode = newNode.NextCursor(indent);
                        setNew_ActiveNode(indent, newNode);
                        return;
                    }
                }
                else {
                    MyBase x = n;
                    if (n.noCursor_Left && n.noCursor_Right && whereFrom != eCursorLoc.Box) x =x.NextCursor(indent);
                    setNew_ActiveNode(indent, x);
                    return;
                }
            }
            else {
                MyBase x = node;
                if (node.noCursor_Left && node.noCursor_Right && whereFrom != eCursorLoc.Box) {
                    MyBase y = x.NextCursor(indent);
                    // NextCursor returning the same node means there is no other place for the
                    // cursor, so the pending node is cleared.
                    if (y == x) {
                        // can happen if xml is read in as m:ml and not assigned to a mlmlTF <= this happens currently if a bad
                        // Row was removed and file smashed.  see APP.MoveRowUpDn() save xml ...
                        x = null;
                    }
                    else x = y;
                }
                setNew_ActiveNode(indent, x);
            }
        }
        /// <summary>
        /// Selects the container that owns stk, looked up through Get_Parents. whichCell 1 selects
        /// the row, 2 its left cell and 4 its right cell; the row is then selected in every case.
        /// Nothing happens when stk is in the cell already selected. At the end a refresh is queued
        /// for the view of the last container selected.
        /// </summary>
        public static void Set_Selected(string indent, MyStack stk, int whichCell=0, bool shifted=false, bool skipUnselect=false)
        {
            bool b = MyDebug.Enable_DebugDPrints(indent, "Set_Selected");           // ctrl - shift / or ctrl _ toggles
            // b2 ends up false, so the diagnostic prints in this method stay off.
            bool b2 = true;
            b2 = false;
            if (b2) { MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(stk)}       current ActiveNode {Dynamics.NamedPtr(ActiveNode)}"); }

            if (stk != null) {
                stk.Get_Parents(indent, out MyEqRow eqRow,  out MyCell cell, out MatrixCell _, out MyDrawing drawing, out MyComment myComment, out MyEqLabel eqLabel,
                                                            out MyEqRowCmt eqRowCmt, out MyEqRowDrw eqRowDrw, out MyTextField textField, out MyStack _);
                MyTextBox tb = stk.Get_myTextBox(false);
                if (b2) { MyDebug.DPrint($"{indent}  eqRowCmt {Dynamics.NamedPtr(eqRowCmt)}      APP.Selected_EqRowCmt {Dynamics.NamedPtr(Selected_EqRowCmt)}"); }
                if (stk.Get_myCell(false) != Selected_Cell) {
                    // skipUnselect lets the caller keep the current form selection and only add to
                    // it.
                    if (!skipUnselect) UnSelectForm(indent, eqRow, drawing, shifted);
                    MyTextField tf = null;
                    MyBase doRefresh = null;
                    // A text field is looked up only when stk is not inside a cell.
                    if (cell == null) tf = stk.Get_myTextField(false);
                    // Only the first match in the row, label, text box, comment, row comment, row
                    // drawing chain is used. Example: a stack inside a text box with no row or
                    // label selects the text box.
                    if (eqRow != null) {
                        switch (whichCell) {
                        case 1:
                            setSelected_EqRow(indent, eqRow, shifted);
                            break;
                        case 2:
                            setSelected_Cell(indent, eqRow.LeftCell);
                            break;
                        case 4:
                            setSelected_Cell(indent, eqRow.RightCell);
                            break;
                        default:
                            break;
                        }

                        setSelected_EqRow(indent, eqRow, shifted);
                        if (b2) { MyDebug.DPrint($"{indent}  current APP.Selected_EqRow {Dynamics.NamedPtr(Selected_EqRow)}"); }
                        doRefresh = Selected_EqRow;
                    }
                    else if (eqLabel != null) {
                        if (b2) { MyDebug.DPrint($"{indent}  here A.1"); }
                        // This branch runs only when no row was found, so the row selection is
                        // given null while a label is present.
                        setSelected_EqRow(indent, eqRow, shifted);
                        doRefresh = Selected_EqRow;
                    }
                    else if (tb != null) {
                        if (b2) { MyDebug.DPrint($"{indent}  here A.2"); }
                        setSelected_MyTextBox(indent, tb);
                        doRefresh = Selected_MyTextBox;
                    }
                    else if (myComment != null) {
                        if (b2) { MyDebug.DPrint($"{indent}  here A.3"); }
                        setSelected_MyComment(indent, myComment, shifted);
                        doRefresh = Selected_MyComment;
                    }
                    else if (eqRowCmt != null) {
                        if (b2) { MyDebug.DPrint($"{indent}  here A.4"); }
                        setSelected_EqRowCmt(indent, eqRowCmt, shifted);
                        doRefresh = Selected_EqRowCmt;
                    }
                    else if (eqRowDrw != null) {
                        if (b2) { MyDebug.DPrint($"{indent}  here A.5"); }
                        setSelected_EqRowDrw(indent, eqRowDrw, shifted);
                        doRefresh = Selected_EqRowDrw;
                    }
                    // These checks run after the chain and each overrides doRefresh. Example: stk
                    // in a drawing inside a row refreshes the drawing's view, not the row's. Each
                    // clears the mutually exclusive selections before setting its own.
                    if (cell != null) {
                        clearMutuallyExclusive(indent);
                        setSelected_Cell(indent, cell);
                        doRefresh = cell;
                    }
                    if (drawing != null) {
                        clearMutuallyExclusive(indent);
                        setSelected_Drawing(indent, drawing, shifted);
                        doRefresh = drawing;
                    }
                    if (textField != null) {
                        clearMutuallyExclusive(indent);
                        setSelected_TextField(indent, textField);
                        doRefresh = textField;
                    }
                    if (tf != null) {
                        setSelected_TextField(indent, tf);
                        doRefresh = Selected_TextField;
                    }
                    if (b2) { MyDebug.DPrint($"{indent}  here A.6"); }
                    // Refreshes the view of the last container selected; nothing specific is
                    // refreshed when none matched.
                    addMyToDo(indent, eToDo.eRefreshMB, doRefresh?.Get_myView_Stk(false));
                }
            }
            if (b2) { MyDebug.DPrint($"{indent} ActiveNode {Dynamics.NamedPtr(ActiveNode)}                      Selected:  TextField {Dynamics.NamedPtr(Selected_TextField)}    Cell {Dynamics.NamedPtr(Selected_Cell)}"
                    + $"   EqRow {Dynamics.NamedPtr(Selected_EqRow)}   EqRowCmt {Dynamics.NamedPtr(Selected_EqRowCmt)}      stk/Message: {Dynamics.NamedPtr(Selected_Stack)}"); }
        }

        /// <summary>
        /// Determines if the specified text field is currently selected.
        /// </summary>
        /// <remarks>This method checks whether the provided text field is part of the current selection,
        /// including its associated cell, text field, equation row, or comment. Use this method to verify if a text
        /// field is selected before performing operations that depend on the current selection state.</remarks>
        /// <param name="tf">The text field to check for selection status. Can be <see langword="null"/>.</param>
        /// <returns><see langword="true"/> if the specified text field is currently selected, including its linked cell, textfield, equation
        /// row, or comment; otherwise, <see langword="false"/>.</returns>
        public static bool is_SelectedTextField(MyStack tf)
        {
            // Multi-line text fields are never reported as selected.
            if (tf is MyMultiLineTF) return false;
            if (tf != null) {
                // Also true when tf holds the cursor or is the selected stack, not only when it is
                // the selected text field.
                if (tf == ActiveNode || tf == Selected_TextField || tf == Selected_Cell || tf == Selected_EqRow || tf == Selected_EqRowCmt || tf==Selected_EqRowDrw || tf==Selected_Stack) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Selects the container that owns tf and returns true once a selection was made. It
        /// returns false for null, for equation labels and for stacks already selected. Containers
        /// are tried in order: row comment, row, text field, then tf itself as a stack. A stack
        /// inside a text box is not selected here and also returns false.
        /// </summary>
        public static bool Set_SelectedTextField(string indent, MyStack tf, bool shifted=false)
        {
            if (tf == null) return false;
            if (!(tf is MyEqLabel) && !is_SelectedTextField(tf)) {
                bool b = MyDebug.Enable_DebugDPrints(indent, "Set_SelectedTextField");
                MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr(tf)}       current Selected_Cell {Dynamics.NamedPtr(ActiveNode)}");
                UnSelectForm(indent, null, null, shifted);
                // Row comments are checked before rows, so a stack in a row comment selects the
                // comment, not its row.
                MyEqRowCmt eqRowCmt = tf.Get_myEqRowCmt(false);
                if (eqRowCmt != null) {
                    setSelected_EqRowCmt(indent, eqRowCmt, shifted);
                    RefreshMe(indent + "_55_::", tf);
                    return true;
                }
                MyEqRow eqRow = tf.Get_myEqRow(false);
                if (eqRow != null) {
                    setSelected_EqRow(indent, eqRow, shifted);
                    RefreshMe(indent + "_55_::", tf);
                    return true;
                }
                if (tf is MyTextField) {
                    setSelected_TextField(indent, (MyTextField)tf);
                    // Text fields belonging to a drawn shape are selected without an immediate
                    // refresh.
                    if (!(tf._myParent is MyDrawnShape)) RefreshMe(indent + "_55_::", tf);
                    return true;
                }
                // A stack inside a text box is skipped here, because setSelected_MyTextBox sets
                // that selection.
                if (tf.Get_myTextBox(false) == null) {
                    // if tf is a textBox, this should be set in setSelected_MyTextBox automatic 
                    setSelected_Stack(indent, tf);
                    RefreshMe(indent + "_55_::", tf);
                    return true;
                }
                // Reached only when nothing was selected; it prints the current selections before
                // returning false.
                MyDebug.DPrint($"{indent}  Selected:  TextField {Dynamics.NamedPtr(Selected_TextField)}    Cell {Dynamics.NamedPtr(Selected_Cell)}"
                    + $"   EqRow {Dynamics.NamedPtr(Selected_EqRow)}   EqRowCmt {Dynamics.NamedPtr(Selected_EqRowCmt)}       stk/Message: {Dynamics.NamedPtr(Selected_Stack)}");
            }
            return false;
        }

    }
}
