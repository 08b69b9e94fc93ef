/*
 * Draws one element of the visual tree onto the graphics object g. Hidden, cascaded-page and
 * 500-by-500 elements are skipped with a null result. For the rest, the method resolves font and
 * background colours and runs an ordered highlight cascade. That cascade sets a fill colour, a
 * border colour and border flags. Fills, shapes, glyphs, the deleted strike line and debug boxes
 * are drawn at once through the MyPhysicalView renderers. Highlight borders are instead queued on
 * draw_LastList as DoLast entries, and CheckDrawCursor receives the same list. Per-call timing
 * goes into the drawDelta_* fields, and drawn shapes store their offset in savedOffset_pt for
 * their hash-mark children to reuse.
 */
using System;
using System.Windows;
using DebugStuff;
using System.Linq;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Returns the offset_pt computed by CalcLogical_LocOffset, or null when the element is
        /// skipped before that step. Every renderer call below gets this offset or a copy of it.
        /// indent only prefixes debug text and is passed on to the helpers. draw_LastList collects
        /// deferred border work and is handed to CheckDrawCursor at the end.
        /// </summary>
        public MyPoint doMyDrawMe(string indent, Object g, ref MyColor backColorOverride, MyLinkedList<DoLast> draw_LastList)
        {
            // Only an exact match on both sides skips drawing: 500 by 500 returns null, while 499
            // by 500 or 500 by 501 goes on. This return happens before the drawDelta timing fields
            // are reset, so they keep the previous call's values.
            if (myW == 500 && myH == 500)
            {
                if (APP.Debug_Paint_Minimal)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1}  don't draw un-calc'd VS: ",
                        indent, namedPtr_rect));
                }
                return null;
            }

            // An invisible element produces no drawing and a null result, so callers must accept
            // null as well as an offset.
            if (!Get_MyIsVisible())
            {
                if (APP.Debug_Paint)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1}  Not visible, don't draw",
                        indent, namedPtr_rect));
                }

                return null;
            }

            // A page is skipped only when its diag object exists and is cascaded. A null from
            // Get_myPageDiag(false) lets the page draw normally.
            if (this is MyPage)
            {
                MyPageDiag myPageDiag = (this as MyPage).Get_myPageDiag(false);
                if (myPageDiag != null && myPageDiag.isCascaded)
                {
                    if (APP.Debug_Paint)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}{1}  isCascaded, don't draw",
                            indent, namedPtr_rect));
                    }

                    return null;
                }
            }

            // This one rectangle is reused by the background fill, the fixed border, the shape
            // renderer, the deleted strike line and the debug boxes. A radius change made to it
            // further down therefore carries into all of them.
            MyRectangle useRect = new MyRectangle(
                myLoc_Copy,
                mySize_RO,
                GetRadius(),
                myRect.WhichCorners);

            // These per-element timers are zeroed so that the performance printout at the end
            // reports only this call. drawDelta_phys_3 and drawDelta_dprint are not reset here and
            // keep accumulating across calls.
            drawDelta_phys_1 = 0; drawDelta_phys_2 = 0; drawDelta_rect_border = 0; drawDelta_rect_fill = 0;
            drawDelta_line = 0; drawDelta_glyph = 0; drawDelta_bitmap1 = 0; drawDelta_bitmap2 = 0; drawDelta_bitmap3 = 0;
            drawDelta_border = 0;
            // Start tick for the total time printed in the performance report.
            long originalStart = MyClk.CurrentRunTime();

            // Extra tracing inside the offset calculation is switched on only under Debug_Paint,
            // and only for elements whose namedPtr contains one of the three listed substrings.
            bool start_debug_print = false;
            if (APP.Debug_Paint)
            {
                if (this.namedPtr.Contains("_loginBut") || this.namedPtr.Contains("EqRow") || this.namedPtr.Contains("Sec_____1"))
                {
                    start_debug_print = true;
                }
            }

            // The offset is computed before the PDF check, so a resize button skipped during PDF
            // output still returns a valid offset to its caller.
            MyPoint offset_pt = CalcLogical_LocOffset(indent, this, start_debug_print);
            // When producing PDF output, the three resize-button types draw nothing at all, not
            // even their fill or border.
            if (APP.DoingPDF)
            {
                if (this is MyResizeButton || this is MyDrawingResizeBut || this is MyDrawingAutoRszBut)
                {
                    return offset_pt;
                }
            }

            // The background colour can be null here. When it is, the element's own
            // _myBackgroundColor is used in its place further down.
            bool fromStyle_back;
            MyColor backColor = Get_BackColor(out fromStyle_back);
            MyColor fontColor = Get_FontColor(indent);
            fromStyle_back = true;
            // The font colour falls back in steps. First comes Get_FontColor, then a node's own
            // _myFontColor, then a default. For example, a node with no style colour and a null
            // _myFontColor, in special edit mode and inside an EqRow, ends up with
            // kDef_Node_FontColor_Dim.
            fontColor = fontColor != null ? fontColor :
                this is MyNode ? (this as MyNode)._myFontColor
                : null;
            // Only the special edit mode case that also has an EqRow gets the dim default. Every
            // other null case gets kDef_Node_FontColor.
            if (fontColor == null)
            {
                if (APP.doSpecialEditMode_exceptCBs_and_Shifted)
                {
                    if (Get_myEqRow(false) != null)
                    {
                        fontColor = SysConst.kDef_Node_FontColor_Dim;
                    }
                    else
                    {
                        fontColor = SysConst.kDef_Node_FontColor;
                    }
                }
                else
                {
                    fontColor = SysConst.kDef_Node_FontColor;
                }
            }

            // The verbose trace prints the resolved background colour; a null colour prints as an
            // empty value through the ?. operator.
            if (APP.Debug_Paint_Verbose) MyDebug.DPrint(Global.sprintf("{0} {1} fromStyle_back: {2}", indent, Dynamics.NamedPtr(this), backColor?.ToString()));

            // The highlight cascade below records its decision in these locals, and the fill and
            // border steps act on them afterwards. highlightedFillColor is painted over the base
            // fill. highlightedColor becomes the queued border colour and also the shape line
            // colour. doAllBorders and highlightedBorder choose which DoLast border kind is
            // queued.
            bool doTopAndBottom_EntryBorders_Filled = false;
            MyColor highlightedColor = null;
            MyColor highlightedFillColor = null;
            bool highlightedBorder = false;
            bool doAllBorders = false;
            bool doBottomBorderOnly = false;
            bool doLeftBorder = false;
            // A system image draws its bitmap here, before the fill step. Even so, the element
            // still goes through the whole background, border and cascade logic below.
            if (this is MySystemImage)
            {
                if (APP.Debug_Paint)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1}  Draw the picture in the bitmap       offset_pt: {2}",
                    indent, this.namedPtr, offset_pt.ToString()));
                }

                // With no image loaded, only an eye-catcher debug line is written. Drawing goes on
                // with no bitmap and no early return.
                if ((this as MySystemImage).theImage != null)
                {
                    if (APP.Debug_Paint)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}  Have a valid image",
                            indent));
                    }

                    // The offset is passed as a new MyPoint copy, so the renderer cannot alter
                    // offset_pt itself.
                    MyPhysicalView.Renderer_DrawBitmap(indent, g, 
                        (this as MySystemImage).theImage,
                        new MyPoint(offset_pt),
                        Get_myView_Stk(false),
                        this as MySystemImage);

                    // The diagnostic diagonal is drawn from the element's own myRect corners, not
                    // from the offset-adjusted position.
                    if (APP.Debug_Paint_TestLines)
                    {
                        MyDebug.DPrint_Output(Global.sprintf("{0} {1} Draw test Green line 3    {2}", indent,
                            this == null ? null : this.namedPtr, this.myRect.ToString()));
                        MyPhysicalView.Renderer_DrawLine(indent, g,
                            MyColors.Green, 3,
                            this.myRect.BottomLeft,
                            this.myRect.TopRight,
                            false, false, "");
                    }
                }
                else
                {
                    // This eye-catcher message is written regardless of any debug flag.
                    MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}  Do not have a valid image yet",
                            indent));
                }
            }

            // doTopAndBottom_EntryBorders is set only by the highlighted-key branch. Its only
            // effect is to shrink the fill rectangle on phones.
            bool doTopAndBottom_EntryBorders = false;
            bool drawFill_Filled = true;
            bool refresh_background = false;
            MyRectangle hl_rect = null;
            bool isImage = false;
            if (this is MyView_Stk)
            {
                drawFill_Filled = !((this as MyView_Stk).isClearBackground);
            }

            // The style colour wins over the element's own _myBackgroundColor. This resolved
            // colour is the base fill and is printed in every highlight trace.
            MyColor resultBackColor = backColor != null ? backColor :
                _myBackgroundColor;

            drawFill_Filled = true;

            // The highlight cascade is an else-if chain, so only the first matching test applies.
            // The order is: pressed key, chosen key, highlighted text box, tooltip, and then
            // (unless this is the selected cell) comment row, stack, general highlight, button,
            // held button, menu item and list row.
            if (APP.isHighlightedKey(indent, this))
            {
                highlightedFillColor = SysConst.kDef_Key_Pressed_BackColor;
                refresh_background = true;

                // A pressed key is filled with the key-pressed colour but gets no queued border,
                // because neither doAllBorders nor highlightedBorder is set in this branch.
                doTopAndBottom_EntryBorders = true;
                // An element with any of the move, right-click or left-click buttons keeps its
                // full-size fill instead of the phone-scaled one.
                if (this.Get_myVM_MoveButton(false) != null)
                {
                    doTopAndBottom_EntryBorders = false;
                }
                if (this.Get_myVM_RightClkButton(false) != null)
                {
                    doTopAndBottom_EntryBorders = false;
                }
                if (this.Get_myVM_LeftClkButton(false) != null)
                {
                    doTopAndBottom_EntryBorders = false;
                }

                if (APP.Debug_Highlights)
                {
                    MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                        Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                }
            }
            else if (APP.isChosenKey(indent, this))
            {
                // A chosen key gets both the pressed fill and a full border in the same pressed
                // colour.
                highlightedFillColor = SysConst.kDef_Key_Pressed_BackColor;
                highlightedBorder = true;

                doAllBorders = true;
                highlightedColor = SysConst.kDef_Key_Pressed_BackColor;
                refresh_background = true;
                if (APP.Debug_Highlights)
                {
                    MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                        Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                }
            }
            else if (APP.isHighlightedTextBox(indent, this))
            {
                // A highlighted text box only refreshes its fill with its own background colour,
                // with no border.
                refresh_background = true;
                highlightedFillColor = _myBackgroundColor;
                if (APP.Debug_Highlights)
                {
                    MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                        Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                }
            }
            else if (APP.isHighlighted_ToolTip(indent, this, out bool moved, out bool red))
            {
                // red and moved act independently. red alone queues a black top-and-bottom border,
                // because doAllBorders stays false. moved alone only swaps in the connected fill
                // colour.
                if (red)
                {
                    highlightedBorder = true;

                    if (APP.Debug_Highlights)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} is highlighted ",
                        Dynamics.NamedPtr(indent, this)));
                    }

                    highlightedColor = MyColors.Black;
                }

                if (moved)
                {
                    highlightedFillColor = MyColors.ConnectedBack;
                }

                // refresh_background is set even when neither red nor moved is true. In that case
                // highlightedFillColor stays null and no extra fill is drawn.
                refresh_background = true;
                if (APP.Debug_Highlights)
                {
                    MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                        Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                }
            }
            else if (APP.Selected_Cell != this || APP.Selected_Cell.isBalanceCell)
            {
                // The remaining highlights are skipped only for the currently selected cell, and a
                // selected balance cell is still allowed through. When Selected_Cell is this
                // element it cannot be null, so isBalanceCell is safe to read there.
                if (!APP.isHighlightedEqRowCmt(indent, this, out bool isComment))
                {
                    // When isHighlightedEqRowCmt returns true, the element gets none of the
                    // highlights in this inner chain.
                    if (APP.isHighlightedStack(indent, this))
                    {
                        bool doTransp = false;
                        // A stack inside a text-box drawn shape stays transparent, with no
                        // highlight fill. The active-node lookup in this branch only feeds debug
                        // output.
                        if (this._myParent is MyDrawnShape &&
                            ((this._myParent as MyDrawnShape).myShape == MyBase.eDrawMode_Shape.eTextBox))
                        {
                            doTransp = true;
                            if (APP.ActiveNode != null)
                            {
                                MyPoint pt = CalcLoc_nested(indent, APP.ActiveNode, false);

                                if (APP.Debug_Highlights)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0} not highlighted Not in Drawing       active node: {1}",
                                        Dynamics.NamedPtr_rect(indent, this), pt?.ToString()));
                                }
                            }
                            else
                            {
                                if (APP.Debug_Highlights)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0} not highlighted Not in Drawing",
                                        Dynamics.NamedPtr_rect(indent, this)));
                                }
                            }
                        }
                        else if (!(this is MyTextField))
                        {
                            // Other non-text-field stacks get the stack-pressed colour. A text
                            // field, in the next branch, refills with its resolved background
                            // colour instead.
                            highlightedFillColor = SysConst.kDef_Stk_Pressed_BackColor;
                        }
                        else
                        {
                            highlightedFillColor = resultBackColor;
                        }

                        // The transparent case leaves refresh_background false, so no highlight
                        // fill is painted for it.
                        if (!doTransp)
                        {
                            refresh_background = true;
                            if (APP.Debug_Highlights)
                            {
                                MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                    Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                            }
                        }
                    }
                    else if (APP.isHighlighted(this))
                    {
                        // handleRow can only become true when a right cell is selected. The border
                        // below needs Selected_Cell to be null, so a general highlight gets its
                        // black-free row-border only when no cell is selected at all.
                        bool handleRow = false;
                        if (APP.Selected_Cell != null && APP.Selected_Cell.isRightCell)
                        {
                            if (APP.Debug_Highlights)
                            {
                                MyDebug.DPrint(Global.sprintf("{0} is highlighted: rightCell ",
                                    Dynamics.NamedPtr(indent, this)));
                            }
                            MyRowNote rowNote = APP.Selected_Cell.GetChild_myRowNote();
                            MyRowButton rowButton = APP.Selected_Cell.GetChild_myRowButton();

                            if (rowNote != null && rowButton != null
                                && APP.ActiveNode != null
                                && APP.ActiveNode.Get_myRowNote(false) != null)
                            {
                                if (APP.Debug_Highlights)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0} is highlighted: Row Note",
                                        Dynamics.NamedPtr(indent, this)));
                                }

                                handleRow = true;
                            }
                        }

                        // This branch queues an all-sides border in Selected_RowBorder_Color.
                        if (!handleRow && APP.Selected_Cell == null)
                        {
                            highlightedBorder = true;
                            if (APP.Debug_Highlights)
                            {
                                MyDebug.DPrint(Global.sprintf("{0} is highlighted ",
                                    Dynamics.NamedPtr(indent, this)));
                            }

                            doAllBorders = true;
                            highlightedColor = SysConst.Selected_RowBorder_Color;
                            if (APP.Debug_Highlights)
                            {
                                MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                    Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                            }
                        }
                    }
                    else if (APP.isHighlightedButton(indent, this, out bool doBorder, out bool doFill))
                    {
                        // The fill depends on doFill, but a highlighted button always gets a light
                        // grey all-sides border whatever doBorder returns.
                        if (doFill)
                        {
                            highlightedFillColor = SysConst.kDef_Key_Pressed_BackColor;
                            refresh_background = true;
                        }

                        // These border settings apply to every highlighted button, with or without
                        // the pressed fill.
                        doAllBorders = true;
                        highlightedColor = MyColors.LightGrey;
                        if (APP.Debug_Highlights)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                        }
                    }
                    else if (APP.isButtonHoldHighlightedList(this))
                    {
                        // A button on the hold-highlight list gets both the pressed fill and a
                        // dark grey all-sides border.
                        highlightedFillColor = SysConst.kDef_Key_Pressed_BackColor;
                        refresh_background = true;
                        doAllBorders = true;
                        highlightedColor = MyColors.DarkGray;
                        if (APP.Debug_Highlights)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                        }
                    }
                    else if (this is MyView_Stk)
                    {
                        // A stack tied to a highlighted menu item gets a dark grey all-sides
                        // border and no fill change.
                        MyView_Stk myView_Stk = (MyView_Stk)this;
                        MyMenuItem myMenuItem = myView_Stk.Get_myMenuItem(false);
                        if (myMenuItem != null && MyMenuDialog.isHighlightedItem(myMenuItem))
                        {
                            doAllBorders = true;
                            highlightedBorder = true;
                            highlightedColor = MyColors.DarkGray;
                            if (APP.Debug_Highlights)
                            {
                                MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                    Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                            }
                        }
                    }
                    else if (this is MyRowStk)
                    {
                        // List rows are decorated only while their list view exists and is not
                        // panning. During panning no multi-select, pressed or selected-row styling
                        // is applied.
                        MyRowStk myRowStk = (MyRowStk)this;
                        MyForms.MyControl_ListView myListView = myRowStk.myListView;
                        if (myListView != null && !myListView.List_Panning)
                        {
                            // The array assignment to MyBase[] lets the same selection be passed
                            // to APP.isValid. The loop stops at the first match and gives that row
                            // a black all-sides border.
                            MyRowStk[] multiSels = myListView.multiRowSelect.ToArray();
                            MyBase[] bases = multiSels;
                            // The membership loop runs only when APP.isValid accepts the
                            // selection.
                            if (APP.isValid(bases))
                            {
                                for (int i = 0; i < multiSels.Length; i++)
                                {
                                    if (multiSels[i] == myRowStk)
                                    {
                                        doAllBorders = true;
                                        highlightedColor = MyColors.Black;

                                        if (APP.Debug_Highlights)
                                        {
                                            MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                                Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                                        }
                                        break;
                                    }
                                }
                            }

                            // The row under the pointer changes the base fill colour itself, not
                            // the highlight fill. It is therefore painted by the first fill call
                            // as the element's background.
                            if (myListView.DownOnListRowStk == myRowStk)
                            {
                                resultBackColor = SysConst.kDef_ListRow_BackColor_selected;
                                refresh_background = true;

                                if (APP.Debug_Highlights)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                        Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                                }
                            }

                            // In a picker form, the picker's current row is marked with a
                            // GhostWhite1 border. In any other list, the selected row gets the
                            // selected fill colour instead.
                            if (myListView.myForm != null && myListView.myForm is MyForms.Form_Picker)
                            {
                                MyFilePicker myPicker = APP.getFilePicker(indent);
                                if (myPicker != null)
                                {
                                    if (myRowStk.myRow == myPicker.getCurrentRowFromList(indent))
                                    {
                                        if (APP.Debug_Highlights)
                                        {
                                            MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                                Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                                        }
                                        doAllBorders = true;
                                        highlightedColor = MyColors.GhostWhite1;
                                    }
                                }
                            }
                            else
                            {
                                // The selected-row fill is painted over the base fill because
                                // refresh_background is set with a non-null highlightedFillColor.
                                if (myListView.List_SelectedRow == myRowStk.myRow)
                                {
                                    if (APP.Debug_Highlights)
                                    {
                                        MyDebug.DPrint(Global.sprintf("{0}color: {1}          is highlighted ",
                                            Dynamics.NamedPtr_rect(indent, this), resultBackColor?.ToString()));
                                    }
                                    highlightedFillColor = SysConst.kDef_ListRow_BackColor_selected;
                                    refresh_background = true;
                                }
                            }
                        }
                    }
                }
            }

            // isImage is false here and drawFill_Filled was forced true above, so this block is
            // always entered.
            if (!isImage && (drawFill_Filled || refresh_background))
            {
                // Nothing is filled when the base colour is null or Clear and there is no
                // highlight fill. For example, a Clear background with a pressed-key highlight
                // still draws the highlight rectangle.
                if ((resultBackColor != null && !resultBackColor.Equals(MyColors.Clear))
                     || highlightedFillColor != null)
                {
                    // MyRectangle is a reference type, compared against null below, so without
                    // phone scaling this is the same object as useRect. Changes made to it here
                    // also reach the border, shape and strike-line drawing.
                    MyRectangle useRectInSet = useRect;

                    // Only on phones, and only for the pressed-key entry case, is the fill
                    // rectangle replaced by scaleForTargetHighlight's result.
                    if (APP.isPhone)
                    {
                        if (doTopAndBottom_EntryBorders)
                        {
                            useRectInSet = scaleForTargetHighlight(useRectInSet);
                        }
                    }

                    long fillDebugStart = MyClk.CurrentRunTime();
                    // A round element gets a radius of half its height, giving fully rounded ends.
                    // For example, a height of 40 gives a radius of 20.
                    if (this.isRound)
                    {
                        useRectInSet.Radius = useRectInSet.H / 2;
                    }

                    // In PDF output with line drawing skipped, the single-equation background is
                    // printed as white. Any other colour is left as it is.
                    if (APP.SkipDrawLines && APP.DoingPDF)
                    {
                        if (resultBackColor != null && resultBackColor.Equals(SysConst.kDef_SingleEq_BackColor))
                        {
                            resultBackColor = MyColors.White;
                        }
                    }

                    // The base fill is drawn first so that the highlight fill, drawn next on the
                    // same rectangle, covers it. Both calls receive fresh copies of offset_pt.
                    if (drawFill_Filled && resultBackColor != null && !resultBackColor.Equals(MyColors.Clear))
                    {
                        MyPhysicalView.Renderer_DrawRect(indent, g, useRectInSet,
                            resultBackColor, null, _myGradientDirection, this,
                            new MyPoint(offset_pt));
                    }

                    // The highlight fill needs refresh_background and a non-null fill colour. A
                    // branch that sets only one of the two draws nothing extra.
                    if (refresh_background && highlightedFillColor != null)
                    {
                        if (hl_rect != null)
                        {
                            useRectInSet = hl_rect;
                        }


                        if (APP.Debug_Highlights || APP.Debug_Paint_Minimal)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} is highlighted filled: {1}", Dynamics.NamedPtr(indent, this), namedPtr));
                        }

                        MyPhysicalView.Renderer_DrawRect(indent, g, useRectInSet,
                            highlightedFillColor, null, _myGradientDirection, this,
                            new MyPoint(offset_pt));
                    }

                    // This time covers both fill calls and is reported as fill in the performance
                    // line.
                    drawDelta_rect_fill = MyClk.CurrentRunTime() - fillDebugStart;
                }
            }

            // Highlight borders are not drawn here but queued on draw_LastList as DoLast entries.
            // doAllBorders always takes priority and queues a full border. Otherwise,
            // highlightedBorder alone falls through to the top-and-bottom kind.
            if (highlightedBorder || doAllBorders)
            {
                if (doAllBorders)
                {
                    Add_draw_last(indent, draw_LastList,
                        new DoLast(this, DoLast.eDoLast.eBorderAll, highlightedColor, null));
                }
                else if (doLeftBorder)
                {
                    // This case queues a top border, even though its flag is named doLeftBorder.
                    Add_draw_last(indent, draw_LastList, new DoLast(this, DoLast.eDoLast.eBorderTop, highlightedColor, null));
                }
                else if (doBottomBorderOnly)
                {
                    if (APP.Debug_Highlights)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} Border is highlighted: bottomOnly ", Dynamics.NamedPtr(indent, this)));
                    }
                    Add_draw_last(indent, draw_LastList, new DoLast(this, DoLast.eDoLast.eBorderBottom, highlightedColor, null));
                }
                else
                {
                    if (APP.Debug_Highlights)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} Border is highlighted: top bottom ", Dynamics.NamedPtr(indent, this)));
                    }
                    // This is the case reached, for example, by a red tooltip: highlightedBorder
                    // is true, the other flags are false, and the border colour is Black.
                    Add_draw_last(indent, draw_LastList, new DoLast(this, DoLast.eDoLast.eBorderTopBottom, highlightedColor, null));
                }
            }

            // The element's own configured border is drawn immediately, separate from the queued
            // highlight borders. It needs both a non-zero width and a colour.
            if (_myBorderLineWidth != 0 && _myBorderColor != null)
            {
                MyColor border_color = _myBorderColor;

                MyPhysicalView.Renderer_DrawBorder(
                    indent, g,
                    useRect,
                    _myBorderColor, _myBorderLineWidth, _myBorderType,
                    this, new MyPoint(offset_pt)
                    );
            }

            // Drawings themselves draw no shape or glyph content here. Only drawn shapes and nodes
            // go on to content drawing.
            if (!(this is MyDrawing))
            {
                if (this is MyDrawnShape)
                {
                    if (APP.Debug_Paint)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}    offset_pt: {1}      {2}",
                            indent, offset_pt.ToString(), namedPtr));
                    }

                    // A hash-mark shape reuses its parent's savedOffset_pt, while every other
                    // shape stores its own offset there. A parent must therefore be drawn before
                    // its hash marks in a pass, or they will use whatever offset the parent saved
                    // last time.
                    MyDrawnShape shape = this as MyDrawnShape;

                    MyPoint use_offset_pt = offset_pt;
                    if ((shape.isHashMark || shape.isHashMarkVert) && shape._myParent != null)
                    {
                        use_offset_pt = (shape._myParent as MyDrawnShape).savedOffset_pt;
                    }
                    else
                    {
                        shape.savedOffset_pt = offset_pt;
                    }

                    // Both opaque black and fully transparent black (0,0,0,0) strokes are drawn as
                    // MyColors.Black. For example, an unset all-zero stroke still becomes a
                    // visible black line.
                    MyColor line_color = shape.StrokeColor;
                    if (line_color.A == 255 &&
                        line_color.R == 0 &&
                        line_color.G == 0 &&
                        line_color.B == 0 )
                    {
                        line_color = MyColors.Black;
                    }

                    if (line_color.A == 0 &&
                        line_color.R == 0 &&
                        line_color.G == 0 &&
                        line_color.B == 0)
                    {
                        line_color = MyColors.Black;
                    }

                    // A highlight border colour from the cascade also recolours the shape's
                    // outline.
                    if (highlightedColor != null)
                    {
                        line_color = highlightedColor;
                    }

                    // The shape is drawn with useRect, which may already carry the half-height
                    // radius set for round elements.
                    MyPhysicalView.Renderer_DrawShape(
                        indent, g, useRect, shape,
                        use_offset_pt, line_color
                        );

                    if (shape.myShape == MyBase.eDrawMode_Shape.eArcCircle)
                    {
                        // The arc guide line runs from the centre to the first adjusted corner
                        // point, scaled by the shape size and moved by its location. Both ends are
                        // shifted right by the cursor size. The corners come with the arc (from
                        // ML.kNewArcCircle or its file).
                        MyPoint arcLine_begin_pt = shape.myRect.Center;
                        arcLine_begin_pt.X += SysConst.kDef_DrawingMoveCursorSize;


                        // First() throws InvalidOperationException when gridPoint_AdjCorners_List
                        // is empty, so an arc circle needs at least one adjusted corner. The point
                        // is scaled to the current width and height before the location is added.
                        MyPoint arcLine_end_pt = shape.gridPoint_AdjCorners_List.First().myPt(
                            shape.myRect.W,
                            shape.myRect.H);
                        arcLine_end_pt += shape.myRect.loc;
                        arcLine_end_pt.X += SysConst.kDef_DrawingMoveCursorSize;


                        bool useGridded = true;
                        MyPhysicalView.Renderer_DrawLine(indent, g,
                            MyColors.Red, 2,
                            arcLine_begin_pt,
                            arcLine_end_pt,
                            useGridded, false, "");
                    }

                    // The debug grid outline is drawn in red with the same offset as the shape,
                    // hash-mark parent offset included, so it lines up with the drawn shape.
                    if (APP.draw_every_box || APP.Debug_Grid)
                    {
                        if (this is MyDrawnShape && (this as MyDrawnShape).isGrid)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} shape: {1}   ",
                                 indent,
                                 shape.namedPtr_rect
                                 ));
                        }

                        MyPhysicalView.Renderer_DrawBorder(
                            indent, g,
                            useRect,
                            MyColors.Red, 1, eBorderType.All,
                            this, use_offset_pt
                            );
                    }
                }
                else if (this is MyNode)
                {
                    // A node draws its character only when myUChar is set. A null myUChar means no
                    // glyph, though the strike line, debug box and cursor steps still run.
                    MyNode myNode = (MyNode)this;
                    if (myNode.myUChar != null)
                    {
                        string myUChar = myNode.myUChar;

                        MyTextField myTextField = myNode.Get_myTextField(false);
                        // Starred text fields mask the text. Surrounding spaces are trimmed and
                        // each remaining character becomes one asterisk. For example, " abc "
                        // becomes "***", and an all-space value becomes a single space.
                        if (myTextField != null && myTextField.isStarred)
                        {
                            myUChar = myUChar.Trim(' ');
                            int i = myUChar.Length;
                            myUChar = "";
                            if (i != 0)
                            {
                                for (; i > 0; i--)
                                {
                                    myUChar += '*'.ToString();
                                }
                            }
                            else
                            {
                                myUChar = " ";
                            }
                        }

                        // The glyph is skipped only when this is the active node and its original,
                        // unmasked character equals the empty-box code. Any other node, or the
                        // active node with real content, is drawn.
                        if (this != APP.ActiveNode || !myNode.myUChar.Equals(Entity.EmptyBox.getUCode()))
                        {
                            MyRectangle myRect_0 = this.myRect_RO;
                            if (doTopAndBottom_EntryBorders_Filled)
                            {
                                myRect_0 = scaleForTargetHighlight(myRect_0);
                            }

                            // The glyph offset starts as a separate copy of offset_pt, so the
                            // hash-mark adjustments below never move offset_pt itself.
                            MyPoint _glyph_offset_pt = new MyPoint(offset_pt);
                            MyDrawnShape myShape = this.Get_myDrawnShape(false);
                            MyDrawing myDrawing = this.Get_myDrawing(false);
                            // The glyph offset is adjusted only for a node that belongs to both a
                            // drawn shape and a drawing, and whose shape is a hash mark.
                            if (myShape != null && myDrawing != null)
                            {
                                if (myShape.isHashMark || myShape.isHashMarkVert)
                                {
                                    MyPoint glyph_offset_pt_0;
                                    MyPoint use_pt;
                                    // myDrawMe_CalcLineLoc yields the line-relative offset,
                                    // glyph_offset_pt_0, which is added to the parent shape's
                                    // saved offset. use_pt is not used here.
                                    MyPhysicalView.myDrawMe_CalcLineLoc(indent,
                                        myShape,
                                        out glyph_offset_pt_0,
                                        out use_pt,
                                        1);

                                    _glyph_offset_pt = new MyPoint((myShape._myParent as MyDrawnShape).savedOffset_pt);
                                    if (APP.Debug_Paint_Verbose)
                                    {
                                        MyDebug.DPrint(Global.sprintf("{0}use_offset_pt: {1}      {2}",
                                            indent, _glyph_offset_pt.ToString(), namedPtr));
                                    }

                                    _glyph_offset_pt += glyph_offset_pt_0;
                                    if (APP.Debug_Paint_Verbose)
                                    {
                                        MyDebug.DPrint(Global.sprintf("{0}use_offset_pt: {1} shape.myW  {2}    {3}",
                                         indent, _glyph_offset_pt.ToString(), myShape.myW, namedPtr));
                                    }

                                    // A vertical hash mark moves the glyph left by the shape
                                    // width. A horizontal one also moves it up by one third of
                                    // kHashLineLength times the drawing's grid spacing. For
                                    // example, if that product is 30, the glyph rises by 10.
                                    if (myShape.isHashMarkVert)
                                    {
                                        _glyph_offset_pt = new MyPoint(_glyph_offset_pt.X - myShape.myW,
                                             _glyph_offset_pt.Y);
                                    }
                                    else if (myShape.isHashMark)
                                    {
                                        _glyph_offset_pt = new MyPoint(_glyph_offset_pt.X - myShape.myW,
                                             _glyph_offset_pt.Y - MyDrawnShape.kHashLineLength * myDrawing.grid_Spacing / 3);
                                    }
                                    if (APP.Debug_Paint_Verbose)
                                    {
                                        MyDebug.DPrint(Global.sprintf("{0}use_offset_pt: {1}      {2}",
                                     indent, _glyph_offset_pt.ToString(), namedPtr));
                                    }
                                }
                            }

                            long glyphDebugStart = MyClk.CurrentRunTime();

                            // The glyph rectangle is the node's own rectangle shifted by the final
                            // glyph offset, with its size unchanged.
                            MyRectangle useRect_i = new MyRectangle(
                                myRect_0.X + _glyph_offset_pt.X,
                                myRect_0.Y + _glyph_offset_pt.Y,
                                myRect_0.W,
                                myRect_0.H
                                );

                            _glyph_offset_pt.X = 0;
                            _glyph_offset_pt.Y = 0;

                            // Skipping happens only when lines are not drawn and this node is an
                            // empty box. It then applies inside comments, in left, right or
                            // balance cells without a row note, and always in PDF output.
                            bool skip_it = false;
                            if (APP.SkipDrawLines)
                            {
                                if (this.isEmptyBox)
                                {
                                    MyComment myComment = Get_myComment(false);
                                    if (myComment != null)
                                    {
                                        skip_it = true;
                                    }
                                    else
                                    {
                                        MyCell myCell = Get_myCell(false);
                                        if (myCell != null)
                                        {
                                            MyRowNote myRowNote = Get_myRowNote(false);
                                            if (myRowNote == null)
                                            {
                                                if (myCell.isLeftCell ||
                                                    myCell.isRightCell ||
                                                    myCell.isBalanceCell)
                                                {
                                                    skip_it = true;
                                                }
                                            }
                                        }
                                    }

                                    if (APP.DoingPDF)
                                    {
                                        skip_it = true;
                                    }
                                }
                            }

                            // Skipped empty boxes still get the test line and glyph timing below.
                            // Only the glyph itself is left out.
                            if (!skip_it)
                            {
                                MyPhysicalView.Renderer_DrawGlyph(
                                indent, g,
                                useRect_i,
                                myUChar, fontColor, (MyNode)this);
                            }

                            if (APP.Debug_Paint_TestLines)
                            {
                                MyDebug.DPrint(Global.sprintf("{0} {1} Draw test Yellow line 1   useRect: {2}",
                                    indent, this == null ? null : this.namedPtr, useRect_i.ToString()));
                                MyPhysicalView.Renderer_DrawLine(indent, g,
                                    MyColors.Yellow, 1,
                                    useRect_i.BottomLeft,
                                    useRect_i.TopRight,
                                    false, false, "");
                            }
                            // Only the glyph-drawing part is timed here and reported as glyph.
                            drawDelta_glyph = MyClk.CurrentRunTime() - glyphDebugStart;
                        }

                    }


                }

            }

            // A deleted element gets a strike line unless no_redLineDelete is set. The line is
            // horizontal, because both points share the same second coordinate.
            if (isDeleted && !no_redLineDelete)
            {
                MyPoint_Rel ptA = new MyPoint_Rel(0, 50);
                MyPoint_Rel ptB = new MyPoint_Rel(100, 50);

                // Plus and minus entities get a diagonal from (20,20) to (80,80) instead, so the
                // strike cannot be mistaken for part of a minus sign.
                if (isEntity(Entity.minus) || isEntity(Entity.Minus) ||
                    isEntity(Entity.Plus) || isEntity(Entity.plus))
                {
                    ptA = new MyPoint_Rel(20, 20);
                    ptB = new MyPoint_Rel(80, 80);
                }

                // The line is described by a temporary MyDrawnShape with a width of at least 1,
                // even when kDef_LineWidth_Deleted is zero or negative.
                MyPhysicalView.Renderer_DrawLine(indent, g,
                    useRect,
                    new MyDrawnShape(indent, this,
                        ptA, ptB,
                        System.Math.Max(1, SysConst.kDef_LineWidth_Deleted),
                        SysConst.kDef_LineColor_Deleted),
                        offset_pt,
                        SysConst.kDef_LineColor_Deleted,
                        false
                    );
            }

            // Debug boxes use separate switches and colours for nodes and for every other element.
            // Eclipse elements draw neither box.
            if (this is MyNode)
            {
                if (APP.draw_every_box_node)
                {
                    // This call changes the node's stored border type, not just this drawing, and
                    // it runs even for eclipse nodes whose box is not drawn.
                    setBorderType(eBorderType.All, eBorderType.none,
                        eBorderType.none, eBorderType.none);
                    MyColor boxColor = APP.nodeBoxColor;
                    if (!isEclipse)
                    {
                        long borderDebugStart = MyClk.CurrentRunTime();
                        MyPhysicalView.Renderer_DrawBorder(
                            indent, g,
                            useRect,
                            boxColor, 1,
                            eBorderType.All,
                            this, offset_pt
                            );
                        drawDelta_border = MyClk.CurrentRunTime() - borderDebugStart;
                    }
                }
            }
            else
            {
                if (APP.draw_every_box)
                {
                    MyColor boxColor = APP.stackBoxColor;
                    if (!isEclipse)
                    {
                        long borderDebugStart = MyClk.CurrentRunTime();
                        MyPhysicalView.Renderer_DrawBorder(
                            indent, g,
                            useRect,
                            boxColor, 1,
                            eBorderType.All,
                            this, offset_pt
                            );
                        drawDelta_border = MyClk.CurrentRunTime() - borderDebugStart;
                    }
                }
            }

            // The cursor step runs for every element that was not skipped by an early return, with
            // the same deferred-work list as the highlight borders.
            CheckDrawCursor(indent, g, draw_LastList);

            // The performance line reports total, fill, glyph, bitmap and physical timings. Bitmap
            // and physical timings are reset at the start of this call but not set within it.
            if (APP.Debug_PerformanceTesting)
            {
                long dprintDebugStart = MyClk.CurrentRunTime();
                string indent_named = indent + Dynamics.NamedPtr(this);

                MyDebug.DPrint(Global.sprintf("{0,-90} total: {1}    fill: {2}   glyph: {3}   bitmap1: {4}   bitmap2: {5}       phys_1: {6}    phys_2: {7}     method execution time",
                    indent_named,
                    MyClk.calcDeltaTime_ticks(originalStart),
                    MyClk.myFormatedTime_ticks(drawDelta_rect_fill),
                    MyClk.myFormatedTime_ticks(drawDelta_glyph),
                    MyClk.myFormatedTime_ticks(drawDelta_bitmap1),
                    MyClk.myFormatedTime_ticks(drawDelta_bitmap2),
                    MyClk.myFormatedTime_ticks(drawDelta_phys_1),
                    MyClk.myFormatedTime_ticks(drawDelta_phys_2)
                    ));

                // The two physical timings are folded into a running sum, and the time spent
                // printing is added to drawDelta_dprint, so both grow across calls.
                drawDelta_phys_3 += drawDelta_phys_1;
                drawDelta_phys_3 += drawDelta_phys_2;

                drawDelta_dprint += MyClk.CurrentRunTime() - dprintDebugStart;
            }

            // The same offset returned here was passed to the fills, borders and glyph placement
            // of this element.
            return offset_pt;
        }
    }
}
