/*
 * Builds the editor form's header and side button panel. It marks the content panel and the editor
 * picture box as editor pages, then adds or hides each header button one by one. Next it fills the
 * side panel with one of three button sets, chosen by whether the app is on a phone and whether
 * that phone has a notch. Flags on APP pick every branch, and each button that gets added is kept
 * in a _my… field. The method ends by setting the hide-lines icon and calling
 * loadCommonControlPtrs after every field is assigned. The DO_LOGS symbol defined here reaches
 * only this file's conditional compilation.
 */
#define DO_LOGS 

using System.Windows.Forms;
using System.Runtime.InteropServices;

using DebugStuff;

using System.Threading;

using Microsoft.Win32;

using MathNet.Numerics.LinearAlgebra.Factorization;

namespace FenvaTra
{
    #region Global_Vars
    public partial class MyForms
    //---------------------------
    {
        public partial class Form_Editor : MyFormType
        {
            /// <summary>
            /// Receives an indent string and passes it to every debug print, add call and
            /// setVisible call. It calls members on the results of contentPnl(), editorPB() and the
            /// other accessors with no null checks, so those controls must already exist when it
            /// runs.
            /// </summary>
            override public void FixLayoutOrder(string indent)
            //-------------------------------------------------
            {
                contentPnl().isEditorPage = true;

                // Caches the editor picture box in a field. The debug print and the property
                // writes below use this cached reference instead of calling editorPB() again.
                _myEditorPB = editorPB();

                MyDebug.DPrint($"{indent}here  {_myEditorPB.NamedPtr}");
                _myEditorPB.isEditorPage = true;

                // Gives the editor picture box the same background as the content panel. The side
                // panel gets the same colour near the end of the method.
                _myEditorPB.myBackColor = SysConst.kContentPnl_BackColor;

                // Header buttons follow one pattern throughout: a button this editor uses goes
                // through addButtonToHeader and its result is kept in a field, while a button it
                // does not use stays hidden with setVisible(false).
                _myHamburgerBut = addButtonToHeader( indent, hamburgerBut(), kTT_Hamburger);

                // These two fields are assigned again without any condition near the end of the
                // method. After the method finishes they hold the result of that later call.
                if (APP.Debug_is_NOT_Phone)
                {
                    _myOpMenuBut    = addButtonToHeader( indent, opMenuBut(), createToolTips( "Open the context menu.", " (Right-Clk)","","","","","",""), onToolTip_state);
                    _myHideLinesBut = addButtonToHeader( indent, hideLinesBut(), createToolTips( "Remove Labels and Cell Borders.", "","","","","","",""), onToolTip_state);
                }

                _myKeyboardBut = addButtonToHeader( indent, keyboardBut(), kTT_Keyboard);

                // Hides header buttons that come from the shared accessors but that this editor
                // never shows on any platform.
                cascaadeBut().setVisible( indent, false);
                homeBut().setVisible( indent, false);
                contactsBut().setVisible( indent, false);
                groupBut().setVisible( indent, false);

                // Phones get no file picker, PDF or save buttons. Other platforms get the picker
                // and PDF buttons, and save stays hidden on every platform.
                if (APP.isPhone)
                {
                    openPickerBut().setVisible( indent, false);
                    pdfBut().setVisible( indent, false);
                    saveBut().setVisible( indent, false);
                }
                else
                {               
                    _myOpenPickerBut = addButtonToHeader( indent, openPickerBut(), kTT_FilePicker, onToolTip_state);
                    _myPdfBut = addButtonToHeader( indent, pdfBut(), kTT_PDF, onToolTip_state);
                    saveBut().setVisible( indent, false);
                }

                cameraBut().setVisible( indent, false);
                panBut().setVisible( indent, false);
                scrollHorzBut().setVisible( indent, false);
                palmBut().setVisible( indent, false);

                deleteBut().setVisible( indent, false);
                // Undo is added on every platform, while redo is left out on phones.
                _myUndoBut = addButtonToHeader( indent, undoBut(), kTT_Undo, onToolTip_state);

                if (!APP.isPhone)
                {
                    _myRedoBut = addButtonToHeader( indent, redoBut(), kTT_Redo, onToolTip_state);
                } else {
                    redoBut().setVisible( indent, false);
                }

                _myDelBut = addButtonToHeader( indent, delBut(), kTT_Delete, onToolTip_state);
                _myDuplicateBut = addButtonToHeader( indent, duplicateBut(), kTT_Duplicate, onToolTip_state);
                _myReplRedLineBut = addButtonToHeader( indent, replRedLineBut(), kTT_ReplRedLine, onToolTip_state);

                // The degree button is added only on non-phone platforms and is hidden on phones.
                if (!APP.isPhone)
                {
                    _myDegBut = addButtonToHeader( indent, degBut(), kTT_Degree, onToolTip_state);
                } else {
                    degBut().setVisible( indent, false);
                }

                _myEscapeBut = addButtonToHeader( indent, escapeBut(), kTT_Escape, onToolTip_state);

                // Copy and paste have no accessor of their own, so each is built from a click
                // handler and an icon entity. The kCmdCtrl constant is joined into the tooltip
                // text to show the shortcut. Copy passes null for the tooltip-state callback,
                // while paste passes onToolTip_state.
                _myCopyBut  = addButtonToHeaderPanel( indent, BT_Clk__copy, Entity.But_FileCopy,  createToolTips( "Copy selected terms ","to clipboard","("+kCmdCtrl+"-C)",  "","","","",""), null);
                _myPasteBut = addButtonToHeaderPanel( indent, BT_Clk__paste, Entity.But_FilePaste,  createToolTips("Paste clipboard contents","("+kCmdCtrl+"-V)",  "","","","","",""), onToolTip_state);

                // The null checks mean the icon is changed only if the header add call returned a
                // button. On Mac and iOS, the duplicate and replace-red-line buttons show platform
                // shortcut icons.
                if( _myDuplicateBut != null)
                    if( APP.isMAC || APP.isIOS) MyForms.setButton_icon( indent, _myDuplicateBut, Entity.DupLine_Mac);

                if( _myReplRedLineBut != null)
                    if( APP.isMAC || APP.isIOS) MyForms.setButton_icon( indent, _myReplRedLineBut, Entity.Cmd_R);

                multiSelBut().setVisible( indent, false);

                // On non-phone platforms a spacer entry is added to the header panel. It uses the
                // space icon and a click handler that does nothing.
                if (!APP.isPhone)
                {
                    MyControl_Button _myPosSpceBut = addButtonToHeaderPanel( indent, BT_Clk__DoNothing, Entity.Space, null, null);
                }

                // Vertical scroll, zoom in and out, and row decrement and increment are added on
                // every platform, while the zoom reset and matrix buttons stay hidden.
                _myScrollVertBut = addButtonToHeader( indent, scrollVertBut(), kTT_Scroll_Vert);
                _myZoomInBut = addButtonToHeader( indent, zoomInBut(),  kTT_ZoomIn);
                _myZoomOutBut = addButtonToHeader( indent, zoomOutBut(), kTT_ZoomOut);

                zoomReset().setVisible( indent, false);

                _myRowDecBut = addButtonToHeader( indent, secRowDecBut(),  kTT_RowDec);
                _myRowIncBut = addButtonToHeader( indent, secRowIncBut(),  kTT_RowInc);

                matrixBut().setVisible( indent, false);

                    // The side panel gets one of three sets. A phone with a notch gets spacers
                    // between the colour menus and arrows. A phone without a notch gets no spacers
                    // but adds a hide-shapes button. Any other platform gets the full set in a
                    // grouped order.
                    if (APP.isPhone)
                {                
                    if (APP.hasNotch)
                    {
                        // In the notch layout no hide-shapes button is added, so _myHideShapesBut
                        // is not assigned on this path.
                        _myLineShapeBut  = addButtonToSidePanel( indent, BT_Clk__lineShapeBut,  Entity.LineNote_ArrowStart, "Add a Line with Arrow between terms", onToolTip_state);
                        _myGroupBut      = addButtonToSidePanel( indent, BT_Clk__groupBut,      Entity.But_Group,  kTT_GrpSections, onToolTip_state);
                        _myClearColorsBut = addButtonToSidePanel( indent, BT_Clk__clearColorsBut, Entity.Color_Outline, createToolTips( "Clear background color","of cell or row","","", "","","",""), onToolTip_state);     

                        _myShapesBut  = addButtonToSidePanel( indent, BT_Clk__shapesBut,   Entity.RectangleMenu, "Select symbols to add a shape", onToolTip_state);

                        // A spacer entry whose result is thrown away. It separates the next menu
                        // button from its neighbours.
                        _= base.addButtonToSidePanel( indent, BT_Clk__doNothing,         Entity.Space);

                        _myRowColorsBut  = addButtonToSidePanel( indent, BT_Clk__rowColorsBut,         Entity.RowColor_menu, "Open row colors menu", onToolTip_state);             

                        _= base.addButtonToSidePanel( indent, BT_Clk__doNothing,         Entity.Space);

                        _myCellColorsBut = addButtonToSidePanel( indent, BT_Clk__cellColorsBut,         Entity.CellColor_menu,      "Open cell colors menu", onToolTip_state);       

                        _= base.addButtonToSidePanel( indent, BT_Clk__doNothing,         Entity.Space);

                        _myFontColorsBut = addButtonToSidePanel( indent, BT_Clk__fontColorsBut,         Entity.FontColor_menu,   "Open font colors menu", onToolTip_state);       

                        _= base.addButtonToSidePanel( indent, BT_Clk__doNothing,         Entity.Space);                                       

                        // Calls written as base.addButtonToSidePanel run the base class version
                        // even if this class overrides it. They pass only a tooltip string and no
                        // tooltip-state callback.
                        _myArrowUpBut    = base.addButtonToSidePanel( indent, BT_Clk__arrowUpBut,    Entity.KeyUp,     "Same as keyboard arrow keys");

                        _= base.addButtonToSidePanel( indent, BT_Clk__doNothing,         Entity.Space);

                        _myArrowDownBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowDownBut,  Entity.KeyDown,   "Same as keyboard arrow keys");

                        _myArrowLeftBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowLeftBut,  Entity.KeyLeft,   "Same as keyboard arrow keys");
                        _myArrowRightBut = base.addButtonToSidePanel( indent, BT_Clk__arrowRightBut, Entity.KeyRight,  "Same as keyboard arrow keys");

                        _myArrowHomeBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowHomeBut,  Entity.Playback_Home,  "Same as keyboard arrow keys");
                        _myArrowEndBut   = base.addButtonToSidePanel( indent, BT_Clk__arrowEndBut,   Entity.Playback_End,   "Same as keyboard arrow keys");

                        _myMouseBut      = addButtonToSidePanel( indent, BT_Clk__mouseBut,      Entity.Mouse,     kTT_Mouse);
                        _myShiftBut      = base.addButtonToSidePanel( indent, BT_Clk__shiftBut,      Entity.Shift,     "Set or Clear Shift Lock");                    
                    }
                    else
                    {
                        // Without a notch there are no spacers. Colour, mouse, shift and arrow
                        // buttons are interleaved in the order of these calls.
                        _myHideShapesBut = addButtonToSidePanel( indent, BT_Clk__hideShapesBut, Entity.Hide, "Hide/Show shapes ", onToolTip_state);
                        _myGroupBut      = addButtonToSidePanel( indent, BT_Clk__groupBut,      Entity.But_Group,  kTT_GrpSections, onToolTip_state);
                        _myLineShapeBut  = addButtonToSidePanel( indent, BT_Clk__lineShapeBut,  Entity.LineNote_ArrowStart, "Add a Line with Arrow between terms", onToolTip_state);
                        _myShapesBut     = addButtonToSidePanel( indent, BT_Clk__shapesBut,     Entity.RectangleMenu, "Select symbols to add a shape", onToolTip_state);

                        _myClearColorsBut = addButtonToSidePanel( indent, BT_Clk__clearColorsBut, Entity.Color_Outline, createToolTips( "Clear background color","of cell or row","","", "","","",""), onToolTip_state);     
                        _myRowColorsBut  = addButtonToSidePanel( indent, BT_Clk__rowColorsBut,         Entity.RowColor_menu, "Open row colors menu", onToolTip_state);

                        _myMouseBut      = addButtonToSidePanel( indent, BT_Clk__mouseBut,      Entity.Mouse,     kTT_Mouse);

                        _myCellColorsBut  = addButtonToSidePanel( indent, BT_Clk__cellColorsBut,         Entity.CellColor_menu,      "Open cell colors menu", onToolTip_state);       

                        _myShiftBut      = base.addButtonToSidePanel( indent, BT_Clk__shiftBut,      Entity.Shift,     "Set or Clear Shift Lock");                    
                        _myFontColorsBut = addButtonToSidePanel( indent, BT_Clk__fontColorsBut,         Entity.FontColor_menu,   "Open font colors menu", onToolTip_state);       

                        _myArrowUpBut    = base.addButtonToSidePanel( indent, BT_Clk__arrowUpBut,    Entity.KeyUp,     "Same as keyboard arrow keys");
                        _myArrowDownBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowDownBut,  Entity.KeyDown,   "Same as keyboard arrow keys");

                        _myArrowLeftBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowLeftBut,  Entity.KeyLeft,   "Same as keyboard arrow keys");
                        _myArrowRightBut = base.addButtonToSidePanel( indent, BT_Clk__arrowRightBut, Entity.KeyRight,  "Same as keyboard arrow keys");

                        _myArrowHomeBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowHomeBut,  Entity.Playback_Home,  "Same as keyboard arrow keys");
                        _myArrowEndBut   = base.addButtonToSidePanel( indent, BT_Clk__arrowEndBut,   Entity.Playback_End,   "Same as keyboard arrow keys");
                    }
                }
                else
                {
                    // On non-phone platforms other than iOS, the side panel starts with a spacer
                    // entry.
                    if( !APP.isIOS)
                    {
                        MyControl_Button _myPosSpceBut = base.addButtonToSidePanel( indent, BT_Clk__doNothing, Entity.Space);
                    }

                    _myGroupBut      = addButtonToSidePanel( indent, BT_Clk__groupBut,      Entity.But_Group,  kTT_GrpSections, onToolTip_state);

                    // Inside this branch APP.isPhone was already false, so the group button gets a
                    // middle top/bottom border whenever this line is reached.
                    if ( !APP.isPhone)
                        _myGroupBut.setBorder_TopBot( eBorderType.Mid);

                    _myHideShapesBut = addButtonToSidePanel( indent, BT_Clk__hideShapesBut, Entity.Hide, "Hide/Show shapes ", onToolTip_state);
                    _myLineShapeBut  = addButtonToSidePanel( indent, BT_Clk__lineShapeBut,  Entity.LineNote_ArrowStart, "Add a Line with Arrow between terms", onToolTip_state);
                    _myShapesBut     = addButtonToSidePanel( indent, BT_Clk__shapesBut,     Entity.RectangleMenu, "Select symbols to add a shape", onToolTip_state);
                    _myClearColorsBut = addButtonToSidePanel( indent, BT_Clk__clearColorsBut, Entity.Color_Outline, createToolTips( "Clear background color","of cell or row","","", "","","",""), onToolTip_state);               
                    _myRowColorsBut  = addButtonToSidePanel( indent, BT_Clk__rowColorsBut,         Entity.RowColor_menu, "Open row colors menu", onToolTip_state);
                    _myCellColorsBut = addButtonToSidePanel( indent, BT_Clk__cellColorsBut,         Entity.CellColor_menu,      "Open cell colors menu", onToolTip_state);                                                  
                    _myFontColorsBut = addButtonToSidePanel( indent, BT_Clk__fontColorsBut,         Entity.FontColor_menu,   "Open font colors menu", onToolTip_state);                                             
                    // The mouse button lives in the side panel in all three layouts, which is why
                    // the header's mouseBut() is hidden right after this block.
                    _myMouseBut      = addButtonToSidePanel( indent, BT_Clk__mouseBut,      Entity.Mouse,     kTT_Mouse);
                    _myArrowUpBut    = base.addButtonToSidePanel( indent, BT_Clk__arrowUpBut,    Entity.KeyUp,     "Same as keyboard arrow keys");
                    _myArrowDownBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowDownBut,  Entity.KeyDown,   "Same as keyboard arrow keys");
                    _myArrowLeftBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowLeftBut,  Entity.KeyLeft,   "Same as keyboard arrow keys");
                    _myArrowRightBut = base.addButtonToSidePanel( indent, BT_Clk__arrowRightBut, Entity.KeyRight,  "Same as keyboard arrow keys");
                    _myShiftBut      = base.addButtonToSidePanel( indent, BT_Clk__shiftBut,      Entity.Shift,     "Set or Clear Shift Lock");

                    _myArrowHomeBut  = base.addButtonToSidePanel( indent, BT_Clk__arrowHomeBut,  Entity.Playback_Home,  "Same as keyboard arrow keys");
                    _myArrowEndBut   = base.addButtonToSidePanel( indent, BT_Clk__arrowEndBut,   Entity.Playback_End,  "Same as keyboard arrow keys");
                }

                mouseBut().setVisible( indent, false);
                
                playEditBut().setVisible( indent, false);

                // These two buttons are added to the header on every platform. The result replaces
                // whatever the conditional block near the start stored in the same fields.
                _myOpMenuBut = addButtonToHeader( indent, opMenuBut(), createToolTips( "Open the context menu.", " (Right-Clk)","","","","","",""), onToolTip_state);
                _myHideLinesBut = addButtonToHeader( indent, hideLinesBut(), createToolTips( "Remove Labels and Cell Borders.", "","","","","","",""), onToolTip_state);

               // Gives the keyboard panel an extra name, which shows wherever the NamedPtr text is
               // used, as in the debug print earlier in this method.
               _myKeyboardPnl.setNamedPtr_extra( "KeyboardPanel");

                // On Drd the keyboard panel and keyboard picture box get fixed rectangles anchored
                // at the origin. The picture box's rectangle is larger than the panel's.
                if ( APP.isDrd)
                {
                    _myKeyboardPnl.myRect = new MyRectangle ( 0, 0, 2500, 2500 );
                    _myKeyboardPB.myRect = new MyRectangle ( 0, 0, 3500, 3500 );
                }

                // The side panel is shown here after all of its buttons have been added. It takes
                // the content panel's background colour, like the editor picture box does.
                _mySideButPnl.setVisible( indent, true);

                _mySideButPnl.myBackColor = SysConst.kContentPnl_BackColor;

                forwardBut().setVisible( indent, false);   

                // The hide-lines icon follows APP.SkipDrawLines. When lines are skipped, the
                // button shows the "off" icon, and otherwise the normal one.
                if (APP.SkipDrawLines)
                {
                    setButton_icon( indent, _myHideLinesBut, Entity.HideLines_off);
                }
                else
                {
                    setButton_icon( indent, _myHideLinesBut, Entity.HideLines);
                }

                // Runs last, after every button field in this method has been assigned, so it sees
                // the final set of header and side panel buttons. It is passed null and true.
                loadCommonControlPtrs( indent, null, true);
            } // Form_Editor::FixLayoutOrder

            //-------------------

            static public bool  BT_Clk__DoNothing(string indent) { return true; } 
        }
    }

    #endregion     Global_Global
}
