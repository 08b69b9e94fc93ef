/*
 * Manages selection, clearing selection, turning selected nodes into XML, and sending keystrokes
 * into cursor insertion, all through shared APP globals such as Selected_Cell, Selected_EqRow and
 * ActiveNode. SelectField finds the text field that owns a chosen node, updates the cell or
 * drawn-shape selection, then moves the active node and may request a keyboard. UnSelectForm
 * clears every selection global in a fixed order and queues a refresh of the former page's view.
 * The getXmlForSelection overloads concatenate ML.getXml output, either by walking a stack's
 * children or from a list of lists. The InsertAtCursor overloads all end in one method that
 * inserts, rezooms, re-lays out and, for drawings, recalculates graphs.
 */
using System;
using System.Numerics;
using System.Windows.Forms;

using DebugStuff;
using static DebugStuff.Global;
using MathNet.Numerics.LinearAlgebra.Double;



namespace FenvaTra
{
    using static FenvaTra.Dynamics;

    public static partial class APP
    {
        /// <summary>
        /// Selects the field containing chosen_node, or tf when given, and places the cursor there;
        /// a null chosen_node does nothing beyond a debug print, so the current selection is left
        /// as it is.
        /// </summary>
        public static void SelectField(
                                  string indent,
                                  MyBase chosen_node,     // can be null when doing select all
                                  MyBase tf,                // not required
                                  bool   shifted = false)   //default
        {
            // Local switch for the trace prints below; while it stays false none of them run.
            bool ckSel = false;

            try
            {
                if (chosen_node == null)
                {
                    MyDebug.DPrint_eyeCatcher( $"{indent}  chosen_node is null      tf: {NamedPtr(tf)}",
                                                     "SelectField");
                    return;
                }

                if(ckSel)  DebugStuff.MyDebug.DPrint($"{indent}  { NamedPtr(tf)} chosen_node: { NamedPtr(chosen_node) }");

                // Without an explicit tf, the container is the chosen node's own text field.
                if (tf == null)
                    tf = chosen_node.Get_myTextField(false);

                MyEqRowCmt eqRowCmt = tf?.Get_myEqRowCmt(false);
                MyRowNote   rowNote = tf?.Get_myRowNote(false);

                if (tf != null)
                {
                    // The active view follows the field even when the field is already the
                    // selected cell.
                    CurrentActiveView = tf.Get_myView_Stk(false);
                    if(ckSel) DebugStuff.MyDebug.DPrint($"{indent}Container:   { NamedPtr(tf) }  ");

                    // Reselection is skipped for the current cell, but the active-node and
                    // text-field steps further down still run.
                    if (Selected_Cell != tf)
                    {
                        // Text inside a drawn shape: a text-box shape also selects its text field.
                        // If the shape is not yet selected, it replaces the drawing's shape
                        // selection, together with its grid if it has one. If it is already
                        // selected, shape selection is cleared and tf is selected as a stack
                        // instead, so a second click moves from the shape to its text.
                        if (tf._myParent is MyDrawnShape)
                        {
                            MyDrawing myDrawing = tf._myParent.Get_myDrawing(false);
                            if ((tf._myParent as MyDrawnShape).isTextBox)
                            {
                                setSelected_TextField(indent, tf.Get_myTextField(false));
                            }

                            if (myDrawing != null)
                            {
                                if (!myDrawing.Selected_DrawnShapes__Contains(indent, tf._myParent))
                                {
                                    myDrawing.Sel_DrawnShapes__Clr(indent);
                                    myDrawing.Selected_DrawnShapes__Add(indent, tf._myParent);

                                    if ((tf._myParent as MyDrawnShape).myGrid != null)
                                        myDrawing.Selected_DrawnShapes__Add(indent, (tf._myParent as MyDrawnShape).myGrid);
                                }
                                else
                                {
                                    myDrawing.Sel_DrawnShapes__Clr(indent);
                                    Set_Selected(indent, (MyStack)tf, 0, shifted, false);
                                }
                            }
                        }
                        else
                            Set_Selected(indent, (MyStack)tf, 0, shifted, false);
                    }
                }

                if (tf != null)
                {
                    // Only editable fields move the cursor; AdjustCursorForAllowedSide may return
                    // a different node, or null, in which case the active node is left unchanged.
                    if (tf.isEditable && chosen_node != null)
                    {
                        if (ckSel) DebugStuff.MyDebug.DPrint($"{indent} find ActiveNode for chosen_node: { NamedPtr(chosen_node) }");
                        chosen_node = MyBase.AdjustCursorForAllowedSide(indent, chosen_node);
                        if (ckSel) DebugStuff.MyDebug.DPrint($"{indent} new chosen_node: { NamedPtr(chosen_node) }");
                        if (chosen_node != null)
                        {
                            if (ckSel)  DebugStuff.MyDebug.DPrint_eyeCatcher($"{indent}Set_NewActiveNode: {NamedPtr(chosen_node)}");
                            Set_NewActiveNode(indent, chosen_node);
                            MyTextField mytf = tf.Get_myTextField(false);
                            if (mytf != null)
                            {
                                // A keyboard is requested only when none is current and the
                                // auto-keyboard setting is checked.
                                if (CurrentKeyboard == null)
                                {
                                    if (ckSel) DebugStuff.MyDebug.DPrint($"{indent}    before Qwerty");
                                    if(MyForms.Form_Settings.isCkd_AutoKeyb)
                                        MyForms.Form_Editor.getNextKeyboard(indent, true);
                                }
                            }
                        }
                    }

                    // Runs for every non-null tf, editable or not.
                    Set_SelectedTextField(indent, (MyStack)tf, shifted);
                    
                    if (ckSel) DebugStuff.MyDebug.DPrint($"{indent}Selected_Cell {NamedPtr_rect(tf)}");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so selection state can be left partly
                // updated.
                DumpException(ex);
            }
        }


        /// <summary>
        /// Prints the active node and always returns null.
        /// </summary>
        public static MyBase TabKey(string indent)
        {
            DebugStuff.MyDebug.DPrint($"{indent} {NamedPtr(ActiveNode)}");
            return null;
        }

        /// <summary>
        /// Same as the overload below with the collected node list discarded.
        /// </summary>
        public static String getXmlForSelection(string indent, MyBase mb)
        {
            return getXmlForSelection(indent, mb, out _);
        }

        /// <summary>
        /// list is always a fresh list, including when a null cell returns null. Without forcedAll,
        /// cell is cast directly to MyStack, which throws if it is another type.
        /// </summary>
        public static String getXmlForSelection(string indent, MyBase cell, out MyLinkedList<MyBase> list, bool forcedAll = false)
        {
            list = new MyLinkedList<MyBase>("");

            MyStack myStack = null;
            if (cell == null)
                return null;

            if (forcedAll)
                myStack = cell.GetParentWithSelection();
            else
                myStack = (MyStack)cell;
            
            String selXml = getXmlForSel_recur(indent, myStack, ref list); // ** list now set **********

            return selXml;  
        }

        /// <summary>
        /// Depth-first walk: a selected or copied child is serialised whole and added to list
        /// without visiting its children, while any other child with children is searched. Example:
        /// children [a selected, c unselected with selected child d] give xml(a)+xml(d) and list
        /// [a, d]. No mrow wrapper is added here.
        /// </summary>
        static String getXmlForSel_recur(string indent, MyStack stack, ref MyLinkedList<MyBase> list, bool debug_this = false)
        {
            String selXml = "";
            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} get selection as xml ");
            // The ref list may arrive null and is created here, so recursive calls always add to
            // the caller's list.
            if (list == null)
                list = new MyLinkedList<MyBase>("");
            if (stack != null)
            {
                MyBase[] parAry = stack.ChildListToArray();
                if (isValid(parAry))
                {
                    int i = 0;
                    foreach (var mb in parAry)
                    {
                        if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} parAry[{i++}] { NamedPtr(mb) }");
                        if (mb.isSelected || mb.isCopied)
                        {
                            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} ============= get selection as xml { NamedPtr(mb) }");
                            list.Add(mb);
                            String childXml = ML.getXml(indent, mb, doWrapper: false); // recur
                            selXml += childXml; 
                        }
                        else if (mb.HasChildren())
                        {
                            // Any node with children is assumed to be a MyStack; the nested call
                            // does not pass debug_this.
                            selXml += getXmlForSel_recur(indent + "    ", (MyStack)mb, ref list); // recur
                        }
                    }
                }
            }
            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} selectionXml '{selXml}'");
            return selXml;           
        }

        public static String getXmlForSelection(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
        {
            String selXml = getXmlForSelection_recur(indent, lists);
            if (DD__Debug) DebugStuff.MyDebug.DPrint($"{indent} get selected xml   '{selXml}'");

            return selXml;
        }

        /// <summary>
        /// Serialises every node of every inner list in order, with no selection check, and calls
        /// DumpAll on each. Unlike the stack walk, the result is wrapped in an mrow when isValid
        /// accepts it.
        /// </summary>
        static String getXmlForSelection_recur(string indent, MyLinkedList<MyLinkedList<MyBase>> lists, bool debug_this = false)
        {
            String selXml = ""; 
            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} get selection as xml ");
           
            if (isValid(lists))
            {
                // Empty inner lists add nothing to the output.
                foreach (var list in lists) // will hit some blanks
                {                  
                    foreach (var mb in list) 
                    {
                        if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} ============= mb on selection list: { NamedPtr(mb) }");
                        mb.DumpAll(indent + mb.ToString() + " ");
                        {
                            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} ============= get selection as xml { NamedPtr(mb) }");
                            String selXmlTmp = ML.getXml(indent, mb, doWrapper: false); // recur
                            selXml += selXmlTmp; 
                            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} childXml: {selXmlTmp}");

                            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} selectionXml: {selXml}", MyDebug.kNoTrim);
                        }                       
                    }
                }
            }

            if (debug_this) DebugStuff.MyDebug.DPrint($"{indent} selectionXml '{selXml}'");

            if (isValid(selXml))
                return ML.mrow_wrapper(selXml, "");
            return selXml; 
        }

        /// <summary>
        /// Linear search by reference equality; a null array throws when the foreach starts.
        /// </summary>
        public static bool isOnArray(string indent, MyBase ckMB, MyBase[] array)
        {
            foreach (var mb in array)
            {
                if (ckMB == mb)
                    return true;
            }
            return false;
        }

        //_________________________________________________________________

        public static void UnSelectForm_All(string indent)
        {
            // Clears everything, with no new row or drawing and no shift, so the multi-row list is
            // cleared too.
            UnSelectForm(indent);
        }

        /// <summary>
        /// Chooses oldPage, whose page flags are cleared and whose view is refreshed. With no new
        /// row or drawing it is the selected equation row. Otherwise it is the selected row when it
        /// differs from newRow, or else the selected drawing when that differs from newDrawing.
        /// Example: newRow equal to Selected_EqRow and no selected drawing leaves oldPage null, so
        /// nothing is cleared recursively and the refresh gets a null view.
        /// </summary>
        public static void UnSelectForm(string indent, MyEqRow newRow = null, MyDrawing newDrawing = null, bool shifted = false)
        {
            MyBase oldPage = null;
            if (newRow == null && newDrawing ==null)
            {
                oldPage = Selected_EqRow;
            }
            else if (Selected_EqRow != null && Selected_EqRow != newRow)
            {
                oldPage = Selected_EqRow;
            }
            else if (Selected_Drawing != null && Selected_Drawing != newDrawing)
            {
                oldPage = Selected_Drawing;
            }

            setSelected_TextField(indent, null);
            setSelected_EqRow(indent, null);
            setSelected_EqRowCmt(indent, null);
            setSelected_MyComment(indent, null);

            // Shapes are cleared before the row-drawing reference is nulled, because the drawing
            // can't be reached afterwards.
            Selected_EqRowDrw?.Drawing?.Sel_DrawnShapes__Clr(indent);
            setSelected_EqRowDrw(indent, null);
            

            setSelected_Cell(indent, null);
            setSelected_Stack(indent, null);
            setSelected_Drawing(indent, null);

            DD__DownOnThisMB = null;
            DD__DownOnThisNode = null;

            // A shifted unselect keeps the multi-row selection list.
            if (!shifted) 
                Selected_Row_List__Clr(indent);
            RowsCopiedFrom_page = null;
            
            // oldPage was captured before the globals were nulled, so it still points at the
            // former selection.
            oldPage?.Get_myPage(false)?.ForceClrIsSelected_recur(indent);
            // The cursor is turned off while ActiveNode is still set, then the node is cleared.
            if (ActiveNode != null)
                TurnCurrentCursorOff(indent);                  
            setActiveNode(indent, null);
            addMyToDo(indent, APP.eToDo.eRefreshMB, oldPage?.Get_myView_Stk(false));
        }


        /// <summary>
        /// Builds the size from MyMainWindow's current width and height and logs it.
        /// </summary>
        public static MySize GetCurrentWindowSize()
        {
            MySize panelSize = new MySize(MyMainWindow.MyWidth, MyMainWindow.MyHeight);
            MyDebug.DPrint($"GetCurrentWindowSize: {panelSize.ToString()}");
            return panelSize;
        }

        /// <summary>
        /// A null lb is ignored. The flags are passed on positionally, with skip_calc as noCalc and
        /// strip_row_wrapper false; exceptions are logged with the indent.
        /// </summary>
        public static void HandleKeystroke(string indent, MyBase lb, bool skipSave = false, bool skipRefresh = false, bool leaveActiveNode = false
                                            , bool skip_calc = false, MyBase active_node = null)
        {
            if (lb == null) return;
            try
            {             
                InsertAtCursor(indent, lb, active_node, false, leaveActiveNode, skipSave, skip_calc, skipRefresh);

                if (Debug_InsertAt)
                {
                    getTopmostMyPage()?.DumpAll(indent + "after keystroke: ");
                }               
            }
            catch (Exception ex)
            {
                DumpException(ex, indent);
            }
        }

        #region InsertAtCursor 
        /// <summary>
        /// The overloads below only pick flag combinations for the full InsertAtCursor.
        /// </summary>
        public static MyStack InsertAtCursor(string indent, MyBase new_n)
        {
            return InsertAtCursor(indent, new_n, null);
        }

        /// <summary>
        /// Skips the save and the refresh but still calculates.
        /// </summary>
        public static MyStack InsertAtCursor_noRefresh(string indent, MyBase new_n)
        {
            return InsertAtCursor(indent, new_n, null, false, false, true, false,true);
        }

        public static MyStack InsertAtCursor(string indent, MyBase new_n, MyBase thisActiveNode)
        {                                                               
            return InsertAtCursor(indent, new_n, thisActiveNode, false);    
        }

        public static MyStack InsertAtCursor_skipSave(string indent, MyBase new_n, MyBase thisActiveNode, bool strip_row_wrapper = false)
        {                                                               
            return InsertAtCursor(indent, new_n, thisActiveNode, strip_row_wrapper, false, true);    
        }

        public static MyStack InsertAtCursor(string indent, MyBase new_n, MyBase thisActiveNode, bool strip_row_wrapper)
        {                                                              
            return InsertAtCursor(indent, new_n, thisActiveNode, strip_row_wrapper, false);             
        }

        /// <summary>
        /// noCalc also controls skipSave, so a no-calc insert is not saved.
        /// </summary>
        public static MyStack InsertAtCursor(string indent, MyBase new_n, bool noCalc) 
        {
            return InsertAtCursor(indent, new_n, null, false, false, noCalc, noCalc);
        }

        /// <summary>
        /// Performs the insert, then rezooms the diagram window, recalculates the result's view
        /// layout and, for a drawing, its graphs, unless noCalc is set.
        /// </summary>
        public static MyStack InsertAtCursor(string indent, MyBase new_n, MyBase thisActiveNode, bool strip_row_wrapper, bool leaveActiveNode,
                                                        bool skipSave = false, bool noCalc = false, bool skipRefresh = false)
        {
            // skipRefresh is overwritten to true, so the RefreshMe call below is not reached from
            // any caller.
            skipRefresh = true;
            MyBase oldActiveNode = null;
            // The font debug flags are saved so that Debug_FontsAtInsert can turn them on only for
            // this insert.
            bool old_Font = __Debug_FontDefs;
            bool old_Size = __Debug_ShowFontSize;
         
            if (Debug_FontsAtInsert)
            {
                __Debug_FontDefs = true;
                __Debug_ShowFontSize = true;
            }
            MyStack ret = __do_InsertAtCursor(indent, new_n, thisActiveNode, ref oldActiveNode, strip_row_wrapper, leaveActiveNode, skipSave, noCalc, skipRefresh);

            // Zoom runs after the insertion, and layout runs on the view stack of the returned
            // node.
            MyForms.Form_Editor.zoomDiagWin_Current(indent);
            ret?.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off); 
            
            if (ret != null && !noCalc && ret is MyDrawing)
                (ret as MyDrawing).reCalcGraphs(indent);

            if (!skipRefresh)
                RefreshMe(indent, ret?.Get_myView_Stk(false));

            __Debug_FontDefs = old_Font; // restore
            __Debug_ShowFontSize = old_Size; // restore
            return ret;
        }
        #endregion
    }
}
