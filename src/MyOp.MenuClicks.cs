/*
 * Static click and arrow handlers for op-menu tooltip rows, all taking an indent string, the
 * clicked MyRowStk and the owning MyToolTip, and returning a bool that the code's own comments use
 * to mean "we're done". Most handlers follow one of two shapes. Some toggle or set the row's
 * active flag after clearing the other active rows. Others call an APP.m_* command with a null
 * argument so that it reads its target from APP.DD__Source, then reset that source with DD__Clear
 * and often wipe every clipboard. The note path runs from onClk_noteArrow, which maps an arrow
 * button to its note row, into onClk_pasteNote, which builds the note, inserts it into the
 * selected row's note and may draw a connecting arrow shape. rebuild_SeqList and DoClose both
 * append to the shared SeqList and then drop its oldest entries until getRowsNeeded reports 8 or
 * fewer.
 */
using System;
using System.Windows;
using Microsoft.VisualBasic;
using System.Management;
using MathNet.Numerics.LinearAlgebra;
using PdfSharp;
using static FenvaTra.MyOp;
using TMA_Cloud;
using DebugStuff;

namespace FenvaTra
{
    /*
     * Every MyTip action functions should be defined in this class
     */

    public partial class MyOp : MyToolTip
    {
        /// <summary>
        /// Applies the highlight colour to this row, then queues an Escape-button to-do, so the
        /// menu is dismissed after the click without running any further action.
        /// </summary>
        public static bool onClk_Selected_Highlight(string indent,  MyRowStk rowStk, MyToolTip tt) {
            APP.m_ColorHighlight(rowStk);
            APP.addMyToDo(indent, APP.eToDo.eButton_Escape);
            return false;  
        }

        /// <summary>
        /// Toggles this font-colour row while keeping the active rows mutually exclusive. The old
        /// flag is read before clearMutEx_Active runs, so the toggle is based on the state before
        /// the clear. For example, a row that was active ends up inactive, and one that was
        /// inactive becomes the only active row.
        /// </summary>
        public static bool onClk_Selected_FontColor_1(string indent, MyRowStk rowStk, MyToolTip tt) {

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;  
        }

        /// <summary>
        /// Same exclusive toggle as the first font-colour handler: capture the flag, clear the
        /// other actives, then store the inverse.
        /// </summary>
        public static bool onClk_Selected_FontColor_2(string indent, MyRowStk rowStk, MyToolTip tt) {

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;  
        }

        /// <summary>
        /// Same exclusive toggle as the first font-colour handler, for the third colour row.
        /// </summary>
        public static bool onClk_Selected_FontColor_3(string indent, MyRowStk rowStk, MyToolTip tt) {

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;  
        }

        /// <summary>
        /// Same exclusive toggle as the first font-colour handler, for the fourth colour row.
        /// </summary>
        public static bool onClk_Selected_FontColor_4(string indent, MyRowStk rowStk, MyToolTip tt) {

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;  
        }

        /// <summary>
        /// Same exclusive toggle as the first font-colour handler, for the default colour row.
        /// </summary>
        public static bool onClk_Selected_FontColor_def(string indent, MyRowStk rowStk, MyToolTip tt) {

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;  
        }

        /// <summary> NoOp
        /// </summary>
        public static bool onClk_doNothing(string indent, MyRowStk rowStk, MyToolTip tt) {
            return false;
        }

        /// <summary>
        /// Logs the row's op, then performs the same capture, clear and invert toggle used by the
        /// font-colour handlers.
        /// </summary>
        public static bool onArrow_oper_modSel(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;
        }

        /// <summary>
        /// Opens the editor's help through its help-button handler and returns true, telling the
        /// caller the click is fully handled.
        /// </summary>
        public static bool onClk_help(string indent, MyRowStk rowStk, MyToolTip tt) {

            MyForms.Form_Editor.BT_Clk__helpBut(indent);

            return true;  // meaning we're done
        }

        /// <summary>
        /// Unlike onArrow_oper, this always leaves the row active rather than inverting it, so
        /// clicking it again keeps it selected. It returns true to end processing.
        /// </summary>
        public static bool onArrow_oper_clrColor(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, true); 

            return true;  // meaning we're done
        }

        /// <summary>
        /// Generic arrow handler. It logs the op, then does the exclusive toggle: read isActive,
        /// clear all active rows, and set this one to the opposite of what it was.
        /// </summary>
        public static bool onArrow_oper(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            bool isActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent); 
            rowStk.setisActive(indent, ! isActive); 

            return false;
        }

        /// <summary>
        /// Only logs the op; no row state or application state changes, and false is returned.
        /// </summary>
        public static bool onEnter_oper(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            return false;
        }

        /// <summary>
        /// Selects the eq row drawing that owns DD__Source.Drawing before copying, because
        /// m_CopyRow receives null and works from the current selection and source.
        /// </summary>
        public static bool onClk_CopyDrawing(string indent,  MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            APP.setSelected_EqRowDrw(indent,  APP.DD__Source.Drawing.Get_myEqRowDrw(false), kNotShifted);

            APP.m_CopyRow(null);  // parm will be null, so interface method will use APP.DD__source

            // Resets the drag/drop source once the copy has been made, so later clicks do not act
            // on the same source.
            APP.DD__Clear(indent); 
            return false;  
        }

        public static bool onClk_GetImage(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            // Selected_Drawing is accessed with ?., so when no drawing is selected the eq row
            // drawing selection is set from null.
            APP.setSelected_EqRowDrw(indent,  APP.Selected_Drawing?.Get_myEqRowDrw(false), kNotShifted);

            // create a drawing, but don't add it to the page as an active drawing.
            MyDrawnShape GotImageRect;
            // Builds an image shape at a default MyPoint and returns it through the out parameter.
            // It is stored on the editor with GettingImage set before the picker opens, so the
            // editor holds both when PickImageForIcon is called.
            MyForms.Form_Editor.NewDrawing_Image(indent, APP.Selected_Drawing, new MyPoint(), out GotImageRect, false, false); 
            MyForms.Form_Editor._Image_shape = GotImageRect;
            MyForms.Form_Editor.GettingImage = true ;

            MyDebug.DPrint(Global.sprintf("{0} browse for an image:    {1} ", indent, GotImageRect.namedPtr));  

            rowStk.clearMutEx_Active(indent); // first off, clear any tips that are marked as .isActive ...
            rowStk.setisActive(indent, true); // ... now set this one .isActive

            // Opens the image picker only after the shape, the flag and this row's exclusive
            // active state are all in place.
            FileIO.PickImageForIcon(indent);

            APP.DD__Clear(indent); 

            return false;  
        }

        public static bool onClk_Protractor(string indent, MyRowStk rowStk, MyToolTip tt) {
  MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            // As in onClk_GetImage, the eq row drawing is chosen from the selected drawing and
            // becomes null when none is selected.
            APP.setSelected_EqRowDrw(indent,  APP.Selected_Drawing?.Get_myEqRowDrw(false), kNotShifted);

            // create a drawing, but don't add it to the page as an active drawing.
            MyDrawnShape shape;
            MyForms.Form_Editor.NewDrawing_Protractor(indent, APP.Selected_Drawing, new MyPoint(), out shape, false, false);

            MyDebug.DPrint(Global.sprintf("{0} browse for an image:    {1} ", indent, shape.namedPtr));  

            rowStk.clearMutEx_Active(indent); // first off, clear any tips that are marked as .isActive ...
            rowStk.setisActive(indent, true); // ... now set this one .isActive

            // Use the protractor image
            object seeProtractor = MyForms.ProtractorImage;
            // Puts the form's protractor image into the new shape, then queues a refresh of that
            // shape's view stack so the image appears on screen.
            shape.setImage(indent, seeProtractor);
            APP.addMyToDo("", APP.eToDo.eRefreshMB, shape.Get_myView_Stk(false));

            APP.DD__Clear(indent);

            return false;  
        }

        public static bool onClk_CopySelection(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            // DD__Source.Drawing may be null, e.g. for a selection inside a cell; the eq row
            // drawing is then set from null.
            APP.setSelected_EqRowDrw(indent,  APP.DD__Source.Drawing?.Get_myEqRowDrw(false), kNotShifted);

            // Copies whichever of selection, cell or comment applies. The drawn-shape selection is
            // cleared only after the copy, so the copy still sees it.
            MyForms.Form_Editor.CopySelOrCellOrCmt(indent);
        
            APP.DD__Source.Drawing?.Sel_DrawnShapes__Clr(indent);

            APP.DD__Clear(indent); 
            return false;  
        }

        /// <summary>
        /// Delete the Selected changeable
        ///   cut/paste from Form_Editor.DeleteKey
        /// </summary>
        public static bool onClk_Delete(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Runs the same path as the editor's Delete key, passing 1 and false, then clears the
            // drag/drop source.
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            MyForms.Form_Editor.DeleteKey(indent, 1, false); 

            APP.DD__Clear(indent); 
            return false;  
        }

        /// <summary>
        /// Let's allow the option to Delete the current Row/Drawing 
        /// </summary>
        public static bool onClk_DeleteDrawing(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Clears the drawn-shape selection first. It then selects the source drawing's eq row
            // drawing, passing false where the other handlers pass kNotShifted.
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            APP.DD__Source.Drawing?.Sel_DrawnShapes__Clr(indent);
            APP.setSelected_EqRowDrw(indent, APP.DD__Source.Drawing?.Get_myEqRowDrw(false), false);
            // A delete-row to-do is queued for the eq row drawing when one is selected. Otherwise
            // it falls back to the selected drawing, and when neither exists nothing is queued.
            if (APP.Selected_EqRowDrw != null) {
                APP.addMyToDo(indent, APP.eToDo.eDelete_Row, APP.Selected_EqRowDrw);
            }
            else if (APP.Selected_Drawing != null) {
                APP.addMyToDo(indent, APP.eToDo.eDelete_Row, APP.Selected_Drawing);
            }

            APP.DD__Clear(indent); 
            return false;  
        }

        public static bool onClk_DeleteCmt(string indent, MyRowStk rowStk, MyToolTip tt) {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

            // Selects the source's row comment so that m_DeleteRow(null) deletes that comment row.
            APP.setSelected_EqRowCmt(indent, APP.DD__Source.RowCmt, kNotShifted);

            APP.m_DeleteRow(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 
            return false;  
        }

        public static bool onClk_RemoveRedLine(string indent, MyRowStk rowStk, MyToolTip tt) {

            // Removes the red line through the null-argument command path, resets the source and,
            // because the document changed, wipes all clipboards. Returns true.
            APP.m_RemoveRedLine(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        /// <summary>
        /// Handle clicking the note arrow button
        /// - get indication of which note text we're currently on
        /// - rowStk = ...getRowStk_for(the matching note)
        /// - call onClk_pasteNote()
        /// </summary>
        public static bool onClk_noteArrow(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Returns false when rowStk is null or the arrow op has no matching note. Otherwise it
            // returns whatever onClk_pasteNote returns.
            bool rval = false;
            if (rowStk != null) {
                MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 

                // The arrow row becomes the only active row before the note is pasted.
                rowStk.clearMutEx_Active(indent);
                rowStk.setisActive(indent, true);

                // The row's object is read as OpMenuBut_Stuff, and its tt_row identifies which
                // arrow was clicked.
                eOp eOp_Arrow = (rowStk.myObject as OpMenuBut_Stuff).tt_row;
                eOp eOp_NewRow = eOp.none;
                // Maps NoteArrow_k to Note_k for k from 1 to 8; for example, NoteArrow_3 gives
                // Note_3. Any other op leaves eOp.none, and nothing is pasted.
                switch (eOp_Arrow) {
                    case eOp.NoteArrow_1:
                        eOp_NewRow = MyOp.eOp.Note_1;
                        break;  

                    case eOp.NoteArrow_2:
                        eOp_NewRow = MyOp.eOp.Note_2;
                        break; 

                    case eOp.NoteArrow_3:
                        eOp_NewRow = MyOp.eOp.Note_3;
                        break;  

                    case eOp.NoteArrow_4:
                        eOp_NewRow = MyOp.eOp.Note_4;
                        break;  

                    case eOp.NoteArrow_5:
                        eOp_NewRow = MyOp.eOp.Note_5;
                        break;  

                    case eOp.NoteArrow_6:
                        eOp_NewRow = MyOp.eOp.Note_6;
                        break;  

                    case eOp.NoteArrow_7:
                        eOp_NewRow = MyOp.eOp.Note_7;
                        break; 

                    case eOp.NoteArrow_8:
                        eOp_NewRow = MyOp.eOp.Note_8;
                        break;  
                }

                if (eOp_NewRow != eOp.none) {
                    // Looks up the op menu's row for the mapped note and hands that row, not the
                    // arrow row, to onClk_pasteNote.
                    MyRowStk rowStk_newRow = APP.DD__TT_OpMenu.getRowStk_for(indent, eOp_NewRow);
                    rval = onClk_pasteNote(indent, rowStk_newRow, tt);
                }
            }

            return rval;
        } 

        /// <summary>
        /// Builds a note from the row's XML, inserts it at the far-right cursor of the selected row
        /// note or comment, and may add an arrow shape between source and destination items. It
        /// always clears the drag/drop source and the clipboards, and returns true.
        /// </summary>
        public static bool onClk_pasteNote(string indent, MyRowStk rowStk, MyToolTip tt) {
            string xmlNew = (rowStk.myObject as OpMenuBut_Stuff).ToString();
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, xmlNew)); 

            string nodeXml = (rowStk.myObject as OpMenuBut_Stuff).xml;

            // Tests the button's XML for one fixed MathML fragment. The result chooses the arrow
            // direction further down.
            bool isArrow_Source_Dest = nodeXml.Contains ("<mo>U</mo><mi>s</mi><mi>e</mi><mo> </mo><mi>t</mi><mi>h</mi><mi>i</mi><mi>s</mi>");

            // Ends up equal to isArrow_Source_Dest. It is this flag that the arrow-drawing
            // branches test when ordering the endpoints.
            bool isArrow_Dest_Source = false;
            if (isArrow_Source_Dest) {
                isArrow_Dest_Source = true;
            }

            MyBase sourceMB = (rowStk.myObject as OpMenuBut_Stuff).sourceMB;
            MyBase destMB = (rowStk.myObject as OpMenuBut_Stuff).destMB;

            // For the eight note ops, the XML read above is replaced with the note's label wrapped
            // in mtext, so the inserted note is that label's text rather than the button's own
            // XML.
            eOp tt_op = (rowStk.myObject as OpMenuBut_Stuff).tt_row;
            int rowNote_Index = 0;
            switch (tt_op) {
                case MyOp.eOp.Note_1:
                case MyOp.eOp.Note_2:
                case MyOp.eOp.Note_3:
                case MyOp.eOp.Note_4:
                case MyOp.eOp.Note_5:
                case MyOp.eOp.Note_6:
                case MyOp.eOp.Note_7:
                case MyOp.eOp.Note_8:
                    nodeXml = ML.mtext_wrapper(DD__getLabel(tt_op, out rowNote_Index),"");
                break;
            }

            // create the new note, based on which kind of arrow the user selected
            MyBase n = ML.MakeFromXml_leave_mrow_wrapper(indent, nodeXml, false); 

 
            // Find the page the cmt or eqRow lives on
            MyPage myPage = null;
            // Both selections are checked in turn, so when an eq row and an eq row comment are
            // both selected, the comment wins because it is assigned last.
            MyBase rowNote = null;
            if (APP.Selected_EqRow != null) {
                myPage = APP.Selected_EqRow.Get_myPage(false); // isPrintPage); 
                rowNote = APP.Selected_EqRow.GetChild_myRowNote();
            }
            if (APP.Selected_EqRowCmt != null) {
                myPage = APP.Selected_EqRowCmt.Get_myPage(false); // isPrintPage); 
                rowNote = APP.Selected_EqRowCmt;
            }

            // All three are required: a page to lay out, a parsed note, and a row note to insert
            // into. If any is missing, only the clean-up after this block runs.
            if ((myPage != null) && (n != null) && (rowNote != null) ) { 

                // Each Note_k reads the matching isTT_NoteArrow_k flag from the op menu. Any other
                // op leaves false, so no arrow shape is added.
                bool shouldAddRedArrow = false;
                switch (tt_op) {
                    case MyOp.eOp.Note_1:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_1;
                        break;

                    case MyOp.eOp.Note_2:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_2;
                        break;

                    case MyOp.eOp.Note_3:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_3;
                        break;  

                    case MyOp.eOp.Note_4:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_4;
                        break;  

                    case MyOp.eOp.Note_5:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_5;
                        break;  

                    case MyOp.eOp.Note_6:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_6;
                        break;  

                    case MyOp.eOp.Note_7:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_7;
                        break; 

                    case MyOp.eOp.Note_8:
                        shouldAddRedArrow = APP.DD__TT_OpMenu.isTT_NoteArrow_8;
                        break;  
                }

                // When the far-right cursor holds real content, meaning it is not an empty box or
                // empty space and has a parent, a text-newline node is appended to that parent.
                // That node becomes the cursor, so the note starts on its own line.
                MyBase cursor = rowNote.GetCursorFar(indent, eCursorLoc.Right, true);
                if ((cursor != null) && (! cursor.isEmptyBox) && (! cursor.isEmptySpace)) {
                    if (cursor.hasParent) {
                        MyNode n_copy = (MyNode) ML.MakeFromXml(indent, CloudML.kTextNewLine);
                        cursor._myParent.myAddChild(indent, n_copy, false, -1, false);

                        // The new line takes its font from the cursor's node or stack font
                        // definition. A new FontDef is built from it only when that definition is
                        // not null.
                        FontDef fontDef = (cursor is MyNode) ? (cursor as MyNode )._myFontDef : (cursor as MyStack )._myStkFontDef;
                        if (fontDef != null) {
                            n_copy._myFontDef = new FontDef(fontDef);  
                        }
                        cursor = n_copy;
                    }
                }

                // Inserts the parsed note at the cursor, which is either the original far-right
                // item or the newline just added.
                APP.InsertAtCursor(indent, n, cursor);

                if (shouldAddRedArrow) {
                    // Both ends qualify only when each is a non-cell item that sits inside a cell.
                    // In the dest-to-source case the arrow runs from dest to source, and the last
                    // argument is the row note of dest's eq row. Otherwise it runs from source to
                    // dest.
                    if ((destMB != null) && (! (destMB is MyCell)) && (destMB.Get_myCell(false) != null) && (sourceMB != null) && (! (sourceMB is MyCell)) && (sourceMB.Get_myCell(false) != null)) {
                        cursor = rowNote.GetChild_myNode();
                        if (isArrow_Dest_Source) {
                             myPage.AddNoteShape(indent, destMB, sourceMB, null, null, MyBase.eNoteType.eLine_arrow, destMB.Get_myCell(false)?.Get_myEqRow(false)?.GetChild_myRowNote());

                        } else {
                            myPage.AddNoteShape(indent, sourceMB, destMB, null, null, MyBase.eNoteType.eLine_arrow, null);
                        }
                    }
                    else if ((sourceMB != null) && (! (sourceMB is MyCell)) && (sourceMB.Get_myCell(false) != null)) {
                        cursor = rowNote.GetChild_myNode();
                        if (isArrow_Dest_Source) {
                            myPage.AddNoteShape(indent, sourceMB, cursor, null, null, MyBase.eNoteType.eLine_arrow, null );
                        } else {
                            myPage.AddNoteShape(indent, cursor, sourceMB, null, null, MyBase.eNoteType.eLine_arrow, null);
                        }
                    }

                }
                // Recomputes the size and layout of the page's view stack so the inserted note and
                // any arrow are placed.
                myPage?.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false);
            }

            // Runs whether or not anything was inserted: the drag/drop source is reset and every
            // clipboard is cleared.
            APP.DD__Clear(indent);

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  
        }

        /// <summary>
        /// Clears the other active rows and returns the drag/drop state to Idle. It then marks this
        /// row active, enables the do-it button and fires it as a touch-up, so the justify happens
        /// in this same click.
        /// </summary>
        public static bool onClk_Justify(string indent, MyRowStk rowStk, MyToolTip tt) {

            rowStk.clearMutEx_Active(indent);
            APP.DD__setState(indent, APP.eDD__State.Idle);

            rowStk.setisActive(indent, true);
            (tt as MyOp).dotIt_Button_Enabled = true;  
            (tt as MyOp).DoItButton(indent, APP.eDD__Event.none, eTouchType.touchUp, false); 

            bool rval = true;
            return rval;  // meaning we're done
        }

        public static bool onClk_SwapSides(string indent, MyRowStk rowStk, MyToolTip tt) {

            // Swaps the equation sides through the null-argument command path that reads
            // APP.DD__Source. Then it resets the source and clears all clipboards.
            APP.m_SwapSides(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        public static bool onClk_NewSection(string indent, MyRowStk rowStk, MyToolTip tt) { 
            // Same pattern as the other structural commands: run the command with null, reset the
            // drag/drop source and wipe the clipboards, then return true.
            APP.m_NewSection(null);  

            APP.DD__Clear(indent); 
            
            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        public static bool onClk_NewRowCmtAbove(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Inserts a row comment above the source row, then does the same source reset and
            // clipboard wipe.
            APP.m_NewRowCmtAbove(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        public static bool onClk_NewRowCmt(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Inserts a row comment using the source row, with the same reset and clipboard wipe
            // afterwards.
            APP.m_NewRowCmt(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }
        public static bool onClk_NewRowAbove(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Inserts a new row above the source row, then resets the source and clears the
            // clipboards.
            APP.m_NewRowAbove(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        public static bool onClk_NewRowBelow(string indent, MyRowStk rowStk, MyToolTip tt) {
            // Inserts a new row below the source row, then resets the source and clears the
            // clipboards.
            APP.m_NewRowBelow(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        public static bool onClk_NewDrawing(string indent, MyRowStk rowStk, MyToolTip tt) {

            // Adds a new drawing row based on the source, then resets the source and clears the
            // clipboards.
            APP.m_NewDrawing(null);  // parm will be null, so interface method will use APP.DD__source

            APP.DD__Clear(indent); 

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            return true;  // meaning we're done
        }

        public static bool onClk_AboveBelow(string indent, MyRowStk rowStk, MyToolTip tt) {

            // Plain toggle with no clearMutEx_Active call, so the active state of the other rows
            // is left as it is.
            rowStk.setisActive(indent, ! rowStk.isActive);

            return true;  // we've handled it; no need for the caller to do more!
        }


        public static bool onClk_DeleteRow(string indent, MyRowStk rowStk, MyToolTip tt) {

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            // The rows to delete come from the first valid list: Selected_Row_List, then
            // OpMenus_MultiRow_List, each checked with isValid(list, 1). When neither is valid,
            // the single source eq row is deleted instead.
            MyBase[] mbList = null;

            if (APP.isValid(APP.Selected_Row_List,1)) {
                APP.Selected_Row_List.DumpList(indent);
                mbList = APP.Selected_Row_List.ToArray(); 
            } else if (APP.isValid(MyOp.OpMenus_MultiRow_List,1)) {
                MyOp.OpMenus_MultiRow_List.DumpList(indent);
                mbList = MyOp.OpMenus_MultiRow_List.ToArray(); 
            }

            if (APP.isValid(mbList)) {
                // un-compress any sections  (see MyDataStk.CalcSizeLayout())
                MyForEach<MyBase> sectionLoop = new MyForEach<MyBase>(mbList, false, -1);
                while (sectionLoop.inRange) {
                    MySection section = sectionLoop.current.Get_mySection(false);
                    if ((section != null) && section.isCompressed) {
                        section.RemoveMe(indent); 
                    }
                    sectionLoop.next();
                }

                // Second pass: each item is selected by its type and then deleted through
                // m_DeleteRow(null). Items that are not eq rows, comment rows or drawing rows are
                // skipped.
                MyForEach<MyBase> rowLoop = new MyForEach<MyBase>(mbList, false, -1);
                while (rowLoop.inRange) {
                    MyBase mb = rowLoop.current;
                    if (mb is MyEqRow) {
                        APP.setSelected_EqRow(indent, mb as MyEqRow, kNotShifted);
                        APP.m_DeleteRow(null);  // parm will be null, so interface method will use APP.DD__source
                    }
                    else if (mb is MyEqRowCmt) {
                        APP.setSelected_EqRowCmt(indent, mb as MyEqRowCmt, kNotShifted);
                        // A comment row also needs its child comment selected before the delete
                        // runs.
                        APP.setSelected_MyComment(indent, (mb as MyEqRowCmt).GetChild_myComment(), kNotShifted);
                        APP.m_DeleteRow(null);  // parm will be null, so interface method will use APP.DD__source
                    }
                    else if (mb is MyEqRowDrw) {
                        APP.setSelected_EqRowDrw(indent, mb as MyEqRowDrw, kNotShifted);
                        APP.m_DeleteRow(null);  // parm will be null, so interface method will use APP.DD__source
                    }
                    rowLoop.next();
                }


                // The multi-row selection is cleared once every listed row has been handled.
                APP.Selected_Row_List__Clr(indent); 

            } else {
                // Fallback when no list is valid: only the source's eq row is selected and
                // deleted.
                APP.setSelected_EqRow(indent, APP.DD__Source.EqRow, kNotShifted);
                APP.m_DeleteRow(null);  // parm will be null, so interface method will use APP.DD__source
            }


            APP.DD__Clear(indent); 
            return false;  
        }

        public static bool onClk_DoIt(string indent, MyRowStk rowStk, MyToolTip tt) {

            if (APP.Debug_Sequences) {
                MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 
            }

            // set this now, so Undo will Undo my SetText AddChar DeleteChar, etc ops
            APP.getTopmostMyPage()?.Page_UndoXmlList_Append(indent);    

            // Shift counts as held when either the app's doShift flag or the main window's
            // shift-key state is set. This is passed to DoItButton.
            bool isKeyDownShift = APP.doShift || CalriZa.MainWindow.ShiftKeyDown; 

            (tt as MyOp).DoItButton(indent, APP.eDD__Event.none, eTouchType.touchUp, false, isKeyDownShift); 

            bool rval = true;  // let the caller know we're done
            return rval;
        }


        /// <summary>
        /// Appends the sequence, then drops entries from the front until getRowsNeeded is 8 or
        /// less. For example, if adding pushes the count of rows needed to 10, index 0 is removed
        /// and the count rechecked, repeating until it is within the limit. The loop ends only once
        /// getRowsNeeded drops to 8 or less.
        /// </summary>
        public static void rebuild_SeqList(string indent, OpMenuSequence seq) {
            if (APP.Debug_Sequences) {
                MyDebug.DPrint(Global.sprintf("{0} [{1}]  MyOp.SeqList.Add:    {2} ", indent, SeqList.Count, seq.ToString())); 
            }
            SeqList.Add(seq);

            int n = getRowsNeeded(indent);
            if (APP.Debug_Sequences) {
                MyDebug.DPrint(Global.sprintf("{0} getRowsNeeded() {1}    MyOp.SeqList.Count {2}", indent, n, SeqList.Count)); 
            }
            while (n > 8) {
                if (APP.Debug_Sequences) {
                    MyDebug.DPrint(Global.sprintf("{0} [{1}]  MyOp.SeqList.Remove:    {2} ", indent, SeqList.Count, SeqList.AtIndex(0).ToString()));  
                }
                SeqList.RemoveAt(0);

                n = getRowsNeeded(indent);
            } 
            if (APP.Debug_Sequences) {
                OpMenuSequence.dumpSeq(indent);
            }
        }

        public void DoClose(string indent) {
            // Seq is recorded only when it pasted left, right or a row, pasted in general, or
            // replaced. It is then trimmed to the same 8-row limit as rebuild_SeqList.
            if ((Seq.Pasted_Left) || (Seq.Pasted_Right) || (Seq.Pasted_Row) || (Seq.Pasted) || (Seq.Replaced)) {
                if (APP.Debug_Sequences) {
                    MyDebug.DPrint(Global.sprintf("{0} [{1}]  MyOp.SeqList.Add:    {2} ", indent, SeqList.Count, Seq.ToString()));  
                }
                SeqList.Add(Seq);

                int n = getRowsNeeded(indent);
                if (APP.Debug_Sequences) {
                    MyDebug.DPrint(Global.sprintf("{0} getRowsNeeded() {1}    MyOp.SeqList.Count {2}", indent, n, SeqList.Count)); 
                }
                while (n > 8) {
                    if (APP.Debug_Sequences) {
                        MyDebug.DPrint(Global.sprintf("{0} [{1}]  MyOp.SeqList.Remove:    {2} ", indent, SeqList.Count, SeqList.AtIndex(0).ToString()));  
                    }
                    SeqList.RemoveAt(0);

                    n = getRowsNeeded(indent);
                }
                if (APP.Debug_Sequences) {
                    OpMenuSequence.dumpSeq(indent);
                }
            }
            // Runs whether or not a sequence was recorded: the current menu is cleared and the
            // user space view is queued for refresh.
            APP.setCurrent_Menu(indent, null);
            APP.addMyToDo(indent, APP.eToDo.eRefreshMB, APP.UserSpace_VS);
        }

        public static void sendMsg(string indent) {

            // Shows an OK message box with a title and text only; nothing is played back.
            APP.SendMsgBox_OK(indent, "Playback Feature", "coming soon", APP.defaultMsg_OK); 

        }

        public static bool onClk_Done(string indent, MyRowStk rowStk, MyToolTip tt) {
            if (APP.Debug_Sequences) {
                MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk))); 
            }
            // Finishes the menu through the editor's escape handling, passing false, and returns
            // false.
            MyForms.Form_Editor.Editor_DoEsc(indent, false);  

            return false;  
        }

        /// <summary> This returns t/f. False is desired.
        /// </summary>
        public static bool onClk_Help(string indent, MyRowStk rowStk, MyToolTip tt) {

            return false;
        }

        public static bool onClk_CalcHelp(string indent, MyRowStk rowStk, MyToolTip tt) {

            // clobber all the clipboards after this operation
            APP.Clr_AllClipBoards_xml(indent, true);

            APP.SendMsgBox_OK(indent, "This field is the mathematical result", 
                                "of the selected cell above. ", 
                                "Select this field to paste the result."
                                ); 

            return false;  
        }

        public static int kDef_DecimalDigits {
            get {
                // Always 2; nothing in this getter changes that.
                int kChildDigits = 2; 
                return kChildDigits;
            }
        }

        /// <summary>
        /// Toggles this row without clearing the others, then reloads the op menu's
        /// calculated-equation XML and sets the equation up again, so the result reflects the new
        /// state. A null rowStk does nothing.
        /// </summary>
        public static bool onClk_Scientific(string indent, MyRowStk rowStk, MyToolTip tt) {
            if (rowStk != null) {
                rowStk.setisActive(indent, !rowStk.isActive);

                string xmlEq = APP.DD__TT_OpMenu.OpMenuXml_forMenu(indent, eOp.Equation_calc);

                APP.DD__TT_OpMenu.setupEquation(indent, xmlEq, eOp.Equation_calc, null, null, false);
            }
            return false;
        }
    }
}
