/*
 * Handles drawing and pointer input for a bitmap-backed control, and keeps its rectangle and
 * display name. Drawing picks one of three routes. It can reuse a cached bitmap on the view stack,
 * render a list view into a fresh bitmap and cache it with its real size, or draw straight onto
 * the main canvas. When a bitmap is in hand it is then copied to the canvas, clipped for list
 * views. Mouse down, up, drag and wheel handlers share static state: the mouse-down flag, the
 * down-time tick, the pinch flags and a wheel skip counter. They mostly queue matching sync
 * handlers instead of acting at once, so a down must be recorded before its up is honoured.
 */
using System;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class MyControl_BitMap : MyView
        {
            //- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 
            public void myDrawVS(string indent, MyView_Stk theVS, object mainCanvas)
            {
                // A missing view stack means there is nothing to draw or cache, so the method does
                // nothing at all.
                if (theVS == null)
                {
                    return;
                }
                long startTime = 0;

                //- - - - - - - - ---- - - - -----------     this is actually doing the work of drawing onto the bitmap
                bool didIsListView = false;
                // The width and height scale the view rectangle by the view's scale factor. For
                // example, W 200 with a factor of 1.5 gives w 300. The reuse branch below replaces
                // both with the cached bitmap's own size.
                MyRectangle r = theVS.myRect_RO;
                int x = (int)r.X;
                int y = (int)r.Y;
                int w = (int)(r.W * theVS.myViewScaleFactor);
                int h = (int)(r.H * theVS.myViewScaleFactor);

                // The draw offset moves up by the scroll amount and is then scaled by the display
                // density. The list view blit later uses the negated Y of this point as its
                // vertical position.
                MyPoint pos = new MyPoint(0, -theVS.myScrollBy);
                pos.ScaleBy(DebugStuff.Global.DensityFactor);

                object o = null;
                // The cached bitmap is used only when one exists and the stack's reuse flag is
                // set. The flag is cleared right away, so the next paint re-renders unless
                // something sets it again.
                if ((theVS.myGraphicsBM_vs != null)
                    && theVS.useExistingBM
                    )
                {
                    theVS.clrUseExistingBM(indent);
                    o = theVS.myGraphicsBM_vs;
                    // The cached width and height are the ones stored by setMyGraphicsBM_vs on an
                    // earlier list view render, not the scaled rectangle size.
                    w = theVS.graphicsBM_W_vs;
                    h = theVS.graphicsBM_H_vs;
                    if (APP.Debug_Paint_Minimal)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  {1}  re-use bitmap control myRect: {2}        at: {3}", indent, theVS.namedPtr_rect, myRect.ToString(), pos.ToString()), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2418);
                    }
                }
                else if (isListView)
                {
                    object o2;
                    // getBMandGraphic returns the bitmap in o and a drawing surface for it in o2.
                    // o2 is treated as a System.Drawing.Graphics below, so the surface must be of
                    // that type whenever it is not null.
                    o = getBMandGraphic(indent, w, h, out o2);
                    int h2 = h;
                    int w2 = w;
                    int h3 = h;

                    // The graphics clip bounds give the size actually drawn into. That size is
                    // saved with the bitmap so a later reuse pass blits with matching dimensions.
                    w2 = (int)((System.Drawing.Graphics)o2).ClipBounds.Width;
                    h3 = (int)((System.Drawing.Graphics)o2).ClipBounds.Height;

                    if (isFormsLabel && APP.Debug_Paint_Minimal)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  {1}  '{2}'", indent, theVS.namedPtr_rect, myLabel.myText), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2450);
                    }

                    if (o2 != null)
                    {

                        if (APP.Debug_Paint || APP.Debug_Refresh)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  draw graphic   h: {1}   theVS.myH: {2}    {3}",
                                                        indent, h, theVS.myH, theVS.namedPtr_rect), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2460);
                        }

                        // The list view content is rendered off-screen into the bitmap's graphics.
                        // The bitmap is then cached on the view stack for the copy step below and
                        // for later reuse.
                        MyBase.DoDrawing(indent, o2, theVS);

                        theVS.setMyGraphicsBM_vs(o, w2, h3);
                    }
                    else
                    {
                        if (APP.Debug_Paint_Minimal)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  draw ListView from theVS  {1}", indent, theVS.namedPtr), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2470);
                        }

                        // Without an off-screen surface the list is drawn directly onto the main
                        // canvas. didIsListView is set so the bitmap copy step below is skipped.
                        MyBase.DoDrawing(indent, mainCanvas, theVS);
                        didIsListView = true;
                    }
                }
                else
                {
                    if (APP.Debug_Paint_Minimal)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  draw canvas everything else   {1}", indent, theVS.namedPtr_rect), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2475);
                    }

                    // Controls that are neither reusing a bitmap nor list views draw directly onto
                    // the main canvas and also skip the bitmap copy step.
                    MyBase.DoDrawing(indent, mainCanvas, theVS);
                    didIsListView = true;
                }

                // This step runs only when a bitmap was reused or freshly rendered (o2 not null).
                // It copies that bitmap onto the main canvas.
                if (!didIsListView)
                {
                    if (isListView)
                    {
                        int hp = myPanel.myH;
                        // The clip keeps the control's X, Y and width but takes its height from
                        // the owning panel. This stops the scrolled bitmap from spilling outside
                        // the panel's visible area.
                        MyRectangle rClip = new MyRectangle(myRect.X, myRect.Y, myRect.W, hp);
                        //- - - - - - - - ---- - - - -----------
                        clipGraphics(indent, mainCanvas, rClip, theVS);

                        // y is the negated draw offset Y. If the scaled offset is (0, -80), the
                        // bitmap is drawn at y 80.
                        y = -pos.Y;

                        if (APP.Debug_Paint)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} draw the bm: {1}:{2}  {3}  y:  {4}  theVS.myScrollBy {5}    bm-hash: {6}",
                                                            indent, w, h, NamedPtr, y, theVS.myScrollBy, o.GetHashCode()),
                                                            false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2500);
                        }

                        long drawBitmap_startTime = MyClk.CurrentRunTime_millis();

                        // The clip set above must stay active for this draw and be cleared
                        // afterwards. Leaving it set would clip every later drawing on the shared
                        // canvas.
                        MyPhysicalView.Renderer_DrawBitmap_myBM(indent, mainCanvas, o, 0, y, w, h, null);

                        if (APP.Debug_Paint)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  Renderer_DrawBitmap_myBM ListView took {1, 3} ms        {2}",
                                                        indent, MyClk.CurrentRunTime_millis() - drawBitmap_startTime, theVS.namedPtr), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2513);
                        }

                        //- - - - - - - - ---- - - - -----------
                        clearClip(indent, mainCanvas, null, theVS);

                        if (APP.Debug_Paint_TestLines)
                        {
                            DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} {1} Draw test DarkRed line 3    {2}",
                                                    indent, this == null ? null : NamedPtr, myRect.ToString()), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2524);
                            MyPhysicalView.Renderer_DrawLine(indent, mainCanvas, MyColors.DarkRed, 3,
                                                                    myRect.BottomLeft, myRect.TopRight);
                        }
                    }
                    else
                    {
                        // A non-list view paints the reused bitmap at the scroll- and
                        // density-adjusted offset, with no clip.
                        MyPhysicalView.Renderer_DrawBitmap(indent, mainCanvas, o, pos, theVS);

                        if (APP.Debug_Paint_TestLines)
                        {
                            DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} {1} Draw test Green line 3    {2}",
                                                    indent, this == null ? null : NamedPtr, myRect.ToString()), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2536);
                            MyPhysicalView.Renderer_DrawLine(indent, mainCanvas, MyColors.Green, 3,
                                                                    myRect.BottomLeft, myRect.TopRight);
                        }
                    }
                }

                // This block only logs the panel of the view stack's bitmap control when one is
                // set. It has no effect on drawing.
                if (theVS.myControl_BitMap.myPanel != null)
                {
                    if (APP.Debug_Paint)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1} theVS.myControl_BitMap.myPanel  {2}",
                                                indent, this == null ? null : NamedPtr, theVS.myControl_BitMap.myPanel.NamedPtr), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2559);
                    }
                }

                if (startTime != 0)
                {
                    DebugStuff.MyDebug.DPrint(
                        DebugStuff.Global.sprintf("{0}    ------------ took  {1}    {2, 3} ms       ",
                                                indent, theVS.namedPtr, MyClk.CurrentRunTime_millis() - startTime), false, "myDrawVS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2577);
                }
            }
            //- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 
            public MyControl_Panel myPanel
            {
                get
                {
                    // The panel is held in a backing field with no checks. The list view clip in
                    // myDrawVS reads its height and so needs it set for list views.
                    return __myPanel;
                }
                set
                {
                    __myPanel = value;
                }
            }
            public int myX
            {
                get
                {
                    // myX, myY, myW and myH read straight from the current rectangle, so they
                    // always reflect the last set_* call.
                    return myRect.X;
                }
            }
            public int myY
            {
                get
                {
                    return myRect.Y;
                }
            }
            public int myW
            {
                get
                {
                    return myRect.W;
                }
            }
            public int myH
            {
                get
                {
                    return myRect.H;
                }
            }
            public MySize mySize
            {
                get
                {
                    // The size is derived from the rectangle on each read rather than stored.
                    return myRect.ToSize();
                }
            }

            public void set_Y(int y)
            {
                // A new MyRectangle is built for every change, and the owner link of the old one
                // is read first and written back afterwards. Otherwise the new rectangle would
                // lose its owner.
                object owner = this.myRect.owner;
                myRect = new MyRectangle(myRect.X, y, myRect.ToSize());
                myRect.owner = owner;

                if (APP.Debug_ShowLoc_Forms)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "set_Y", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2596);
                }
            }
            public void set_X(int x)
            {
                // The same owner-preserving rebuild as set_Y, keeping the current Y and size and
                // changing only X.
                object owner = this.myRect.owner;
                myRect = new MyRectangle(x, myRect.Y, myRect.ToSize());
                myRect.owner = owner;
                if (APP.Debug_ShowLoc_Forms)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "set_X", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2600);
                }
            }
            public void set_XY(int x, int y)
            {
                object owner = this.myRect.owner;
                // Position changes together while the size is carried over from the old rectangle.
                myRect = new MyRectangle(x, y, myRect.ToSize());
                myRect.owner = owner;
                if (APP.Debug_ShowLoc_Forms)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "set_XY", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2604);
                }
            }
            public void set_WH(int w, int h)
            {
                object owner = this.myRect.owner;
                // Size changes while the location is kept. Logging uses the size debug flag here,
                // not the location flag used by the position setters.
                myRect = new MyRectangle(myRect.ToLoc(), w, h);
                myRect.owner = owner;

                if (APP.Debug_ShowSize_Forms)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "set_WH", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2612);
                }
            }

            public void set_W(int w)
            {
                object owner = this.myRect.owner;
                // Only the width changes; the height is copied from the current rectangle.
                myRect = new MyRectangle(myRect.ToLoc(), w, this.myRect.Height);
                myRect.owner = owner;

                if (APP.Debug_ShowSize_Forms)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "set_W", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2621);
                }
            }
            public void set_H(int h, bool kNoRecalc = false)
            {
                object owner = this.myRect.owner;
                // When kNoRecalc is true the new rectangle goes to myRect_noCalc instead of
                // myRect. The caller chooses that property's different assignment path.
                if (kNoRecalc)
                {
                    myRect_noCalc = new MyRectangle(myRect.ToLoc(), this.myRect.Width, h);
                }
                else
                {
                    myRect = new MyRectangle(myRect.ToLoc(), this.myRect.Width, h);
                }
                myRect.owner = owner;

                if (APP.Debug_ShowSize_Forms)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "set_H", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2642);
                }
            }

            public void fitsInside(MyControl_Panel container)
            {
                // The control is placed at a default-constructed point and given the container's
                // size. The old owner is not carried over here, unlike the set_* methods.
                myRect = new MyRectangle(new MyPoint(), container.myRect.ToSize());
            }
            public int myBot
            {
                get
                {
                    // The bottom edge is Y plus height. For example, Y 10 with H 30 gives 40.
                    return myY + myH;
                }
            }
            public int myRight
            {
                get
                {
                    // The right edge is X plus width. For example, X 5 with W 100 gives 105.
                    return myX + myW;
                }
            }
            public MyPoint myTopRight
            {
                get
                {
                    // A new point is built on every read, so changing it does not move the
                    // control.
                    return new MyPoint(myRight, myY);
                }
            }

            public MyPoint myBotRight
            {
                get
                {
                    return new MyPoint(myRight, myBot);
                }
            }
            public MyRectangle ___myRect
            {
                get
                {
                    return _____myRect;
                }
                set
                {
                    // The setter stores the value with no owner handling and only logs it when the
                    // size debug flag is on.
                    _____myRect = value;
                    if (APP.Debug_ShowSize_Forms)
                    {
                        DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}", NamedPtr_rect), false, "___myRect", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2695);
                    }
                }
            }
            public MyForms.eForms whichEForm { get; set; }
            public MyForms.MyFormType myForm { get; set; }
            public string NamedPtr_rect
            {
                get
                {
                    // The null-conditional lets this label be built before the rectangle exists.
                    // In that case it ends with just the separator spaces.
                    return NamedPtr + "   " + ___myRect?.ToString();
                }
            }
            public string NamedPtr
            {
                get
                {
                    string preStr = "";
                    // The prefix is the form's own label, or empty when no form is attached. Menu
                    // buttons always use the fixed prefix instead. The result takes the form
                    // prefix__Name__instance number, so the instance number tells apart controls
                    // that share a name.
                    preStr = myForm == null ? "" : myForm.___NamedPtr;
                    if (isMenuButton)
                    {
                        preStr = "Menu";
                    }
                    return preStr + "__" + Name + "__" + myInstNum.ToString();
                }
            }
            public MyColor myBackColor_2
            {
                get
                {
                    return ___myBackColor_2;
                }
                set
                {
                    // The colour is also pushed to the attached view stack when there is one, so
                    // later paints there use it without a separate update.
                    ___myBackColor_2 = value;
                    if (myVS != null)
                    {
                        myVS._myBackgroundColor_2 = value;
                    }
                }
            }
            //- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 


            public void BM_doMouseUp(string indent, MyPoint pt, bool rightButton = false, bool cntrlKey = false, bool shifted = false)
            {

                if (APP.Debug_Hover)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("hover-test pt: {0}   ", pt.ToString()), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2731);
                }
                // This trace line always runs, before the readiness check.
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Entered: ", indent), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2732);

                // Mouse-ups that arrive before global setup is ready are dropped. In that case
                // isMouseDown is left as it was.
                if (DebugStuff.Global.isGlobalReady == false)
                {
                    return;
                }
                // If a tooltip was showing, turning it off uses up this release: the down flag is
                // cleared and no click is queued.
                if (myToolTip_turnOff(indent))
                {
                    MyForms.isMouseDown = false;
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}tool tip was on ignore this Up: ", indent), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2740);
                    return;
                }

                MyForms.MyFormType top = MyForms.getTopInstance(indent);

                if (top != null)
                {
                    // In the editor form a latched application-wide shift state acts as a held
                    // Shift key, so the release goes to the shifted handler.
                    if (top.theType == MyForms.eForms.eForm_Editor)
                    {
                        shifted = shifted | APP.doShift;
                    }
                }

                long elapsed_ticks2 = 0;
                // long.MaxValue marks that no down time was recorded, and then the held time stays
                // 0. Otherwise it is the free-running clock minus the tick saved by
                // BM_doMouseDown. The marker is set again at once so a stray second release cannot
                // reuse the same down time.
                if (TicksAtMouseDown != long.MaxValue)
                {
                    elapsed_ticks2 = APP.getFreeRunClkCurrent() - TicksAtMouseDown;
                }
                TicksAtMouseDown = long.MaxValue;

                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2797);
                DebugStuff.MyDebug.Debug_MouseDown = false;
                DebugStuff.MyDebug.Debug_MouseStopped = false;
                DebugStuff.MyDebug.Debug_MouseDownAt = 0;
                DebugStuff.MyDebug.Debug_MouseStoppedAt = 0;

                APP.setForms_Hover_isDown(indent, false);

                // Cleared on every release. The list view branch below sets it again only when the
                // release lands on a list.
                MyForms.theLastListViewTouched = null;


                //- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
                if (APP.Enable_ShowTouches)
                {
                    string thisName = NamedPtr_rect;
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} this: {1}   usePt: {2}",
                                                indent, thisName, pt.ToString()), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2821);
                    MyView_Stk theVS = myVS;
                    if (theVS == null)
                    {
                        // Falls back to looking up the view stack when the cached one is not set.
                        // The point conversion below needs a stack to apply its scroll.
                        theVS = getMyVS();
                    }

                    if (theVS != null)
                    {
                        MyPoint pt2 = theVS.myConvertToGlobal(indent, pt);
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} raw: {1}   scrollBy: {2}    lastScrollBy: {3}     usePt: {4}",
                                indent, pt.ToString(), theVS.myScrollBy, theVS.lastScrollBy, pt2.ToString()), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2830);
                        if (shifted)
                        {
                            APP.setShowTouchPt_mod(indent, APP.eShowTouchType.eShifted);
                        }
                        else if (rightButton)
                        {
                            APP.setShowTouchPt_mod(indent, APP.eShowTouchType.eRight);
                        }
                        APP.Button_DownAt = MyClk.CurrentRunTime();
                        APP.setSelected_Button(indent, theVS, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2839);
                        APP.setShowTouchPt(indent, pt2);
                        APP.RefreshMe(indent, theVS);
                    }
                }



                // A release without a recorded press is ignored after the bookkeeping above, so no
                // click handler is queued. This includes a down that BM_doMouseDown dropped while
                // pinching.
                if (!isMouseDown)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} not isMouseDown", indent), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2852);
                    return;
                }

                //- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
                if (MyView_Stk.ActivePinching)
                {
                    // Ending a pinch on release also sets WaitForMouseDown. The next
                    // BM_doMouseDown then clears that flag and returns early, so the first touch
                    // after a pinch is not treated as a new press.
                    MyView_Stk.ActivePinching = false;
                    MyView_Stk.ActivePinching_WaitForMouseDown = true;
                    MyForms.isMouseDown = false;
                    APP.Forms_MouseHover_Stop(indent);
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} ActivePinching, ignore the MouseUp", indent), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2864);
                    return;
                }
                //- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
                if (isListView)
                {
                    MyPoint pt2 = pt;
                    for (int jj = 10; jj > 0; jj--)
                    {
                        if (true)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}LV: {1}   MouseUp:     {2}",
                                                    indent, myListView.NamedPtr, pt.ToString()), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2883);
                        }
                    }
                    MyForms.theLastListViewTouched = myListView;
                    if (myListView.List_Panning == false)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} this: {1}   this.myVS: {2}",
                                                    indent, NamedPtr, myVS.namedPtr), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2891);
                        // The raw point is converted to global coordinates through the list's view
                        // stack, which accounts for scrolling. The row is then looked up by that
                        // Y, so the row chosen matches the scrolled content rather than the screen
                        // position.
                        pt2 = myVS.myConvertToGlobal(indent, pt);

                        MyRowStk theRow;
                        // getRowAt also hands back the row stack through an out parameter. It is
                        // used only in the trace line that follows.
                        myListView.setList_SelectedRow(indent, myListView.getRowAt(indent, this, pt2.Y, out theRow));
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} raw: {1}   scrollBy: {2}    lastScrollBy: {3}     usePt: {4}       rowStk: '{5}'",
                                indent, pt.ToString(), myVS.myScrollBy, myVS.lastScrollBy, pt2.ToString(), theRow?.namedPtr), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2897);

                        APP.RefreshMe(indent, myVS);
                    }
                    else
                    {
                        // While the list is panning, the release only logs. No row is selected, so
                        // ending a pan does not also pick the row under the finger.
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} NOT panning  raw: {1}   scrollBy: {2}    lastScrollBy: {3}     usePt: {4}",
                                indent, pt.ToString(), myVS.myScrollBy, myVS.lastScrollBy, pt2.ToString()), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2904);


                    }
                }
                else
                {
                    for (int jj = 5; jj > 0; jj--)
                    {
                        if (true)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}not LV: {1}   MouseUp:   {2}{3}{4}     {5}",
                                                        indent, NamedPtr,
                                                        (rightButton ? "right" : ""),
                                                        (cntrlKey ? "control" : ""),
                                                        (shifted ? "shifted" : ""),
                                                        pt.ToString()), false, "BM_doMouseUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2918);
                        }
                    }
                }



                // With touch events enabled the release is queued rather than handled here. The
                // held time and button flags go with it. Shifted releases are routed to a separate
                // sync handler.
                if (doTouchEvents)
                {
                    if (!shifted)
                    {
                        APP.addMyToDo(indent, APP.eToDo.eBM_mouse, BM_doMouseUp_sync, pt, elapsed_ticks2, rightButton, cntrlKey);
                    }
                    else
                    {
                        APP.addMyToDo(indent, APP.eToDo.eBM_mouse, BM_doMouseShifted_sync, pt, elapsed_ticks2, rightButton, cntrlKey);
                    }
                }
                // The down flag is cleared last, after queuing, on this path as on the early-exit
                // paths above.
                MyForms.isMouseDown = false;

            }
            public static void BM_doMouseScroll(string indent, int delta, bool ctrl_down, MyPoint pt = null)
            {
                if (DebugStuff.Global.isGlobalReady == false)
                {
                    return;
                }
                // The wheel position is stored in shared static state before any filtering, so it
                // is updated even for wheel events that are later skipped.
                Pt_at_scrollWheelEvent = pt;

                MyForms.myToolTip_turnOff(indent);

                // getTop is called once for the editor check and up to three more times for the
                // other forms. The second check is true for the home, picker or register forms.
                bool isInForm_Editor = (MyForms.getTop(indent) == eForms.eForm_Editor);
                bool isInForm_NextPage = (MyForms.getTop(indent) == eForms.eForm_Home)
                                            || (MyForms.getTop(indent) == eForms.eForm_Picker)
                                            || (MyForms.getTop(indent) == eForms.eForm_Register);

                if (ctrl_down)
                {
                    if (isInForm_Editor)
                    {
                        // The post-increment makes only the events where the counter was 0, 3, 6
                        // and so on act. That is one in three wheel notches, which slows zooming.
                        // The same counter is shared with the list scroll path below, so the two
                        // interleave.
                        if (scroll_zoom_skip_cnt++ % 3 == 0)
                        {
                            if (delta > 0)
                            {
                                Form_Editor.BT_Clk__zoomInBut(indent);
                            }
                            else
                            {
                                Form_Editor.BT_Clk__zoomOutBut(indent);
                            }
                        }
                    }
                }
                else
                {
                    if (isInForm_Editor)
                    {
                        // Editor scrolling is not thinned. Each delta goes to a combining queue
                        // entry, so bursts of wheel events can merge there.
                        APP.addMyToDo_combineScroll_Editor(indent, APP.eToDo.eScrollWheel, delta);
                    }
                    else
                    {
                        // Outside the editor the wheel is acted on only while pinching or on the
                        // home, picker or register forms. In other forms it does nothing beyond
                        // storing the point and closing the tooltip.
                        if (MyView_Stk.ActivePinching || isInForm_NextPage)
                        {
                            if (scroll_zoom_skip_cnt++ % 3 == 0)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(" ===================== Scroll: {0}", delta));
                                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task, "BM_doMouseScroll", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 2984);
                                APP.addMyToDo(indent, APP.eToDo.eBM_mouse, BM_doMouseWheelList_sync, delta);
                            }
                        }
                    }

                }




            }
            public void BM_doMouseDown(string indent, MyPoint pt, bool rightButton = false, bool cntrlKey = false, bool shiftKey = false)
            {
                // A new press clears the last touched list view before any checks, including
                // presses that are then rejected.
                MyForms.theLastListViewTouched = null;
                APP.Forms_MouseHover_Stop(indent);

                // A Control-click is turned into a right-click, and the Control flag is cleared,
                // before any further use. The queued handler therefore never sees Control set from
                // a press.
                if (cntrlKey)
                {
                    cntrlKey = false;
                    rightButton = true;
                }

                MyForms.MyFormType theTopInstance = MyForms.getTopInstance(indent);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} this: {1}   this.myForm: {2}   top: {3}",
                                                indent, NamedPtr,
                                                myForm == null ? null : myForm.NamedPtr,
                                                theTopInstance == null ? null : theTopInstance.NamedPtr), false, "BM_doMouseDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3042);
                // A press on a control whose form is not the top form is dropped, because it fell
                // through from a form underneath. Menu buttons and controls with no form are
                // exempt from this check.
                if (isMenuButton == false)
                {
                    if (myForm != null)
                    {
                        if (myForm != theTopInstance)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} touch bleed through, ignore it, this: {1}     top: {2}",
                                                            indent, NamedPtr, theTopInstance == null ? null : theTopInstance.NamedPtr), false, "BM_doMouseDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3051);
                            return;
                        }
                    }
                }
                // A press that arrives while the shared down counter is still non-zero is ignored.
                // No down time is recorded for it.
                if (MyForms.___MouseDownCnt >= 1)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} ___MouseDownCnt {1}     ignore the down as we're still down", indent, MyForms.___MouseDownCnt));
                    return;
                }
                if (DebugStuff.Global.isGlobalReady == false)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} !Global.isGlobalReady", indent));
                    return;
                }

                // The down time saved here is what BM_doMouseUp subtracts from the clock to get
                // the held duration.
                TicksAtMouseDown = APP.getFreeRunClkCurrent();

                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task, "BM_doMouseDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3129);

                for (int jj = 5; jj > 0; jj--)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} setting isMouseDown:     {1}",
                                                indent, pt.ToString()), false, "BM_doMouseDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3131);
                }
                DebugStuff.MyDebug.Debug_MouseDown = true;
                DebugStuff.MyDebug.Debug_MouseStopped = true;
                DebugStuff.MyDebug.Debug_MouseDownAt = MyClk.CurrentRunTime();
                DebugStuff.MyDebug.Debug_MouseStoppedAt = MyClk.CurrentRunTime();

                myToolTip_turnOff(indent);
                APP.setForms_Hover_isDown(indent, true);

                // While a pinch is active, or the first press after one arrives, the press is
                // dropped. It returns before isMouseDown is set, so the matching release is
                // ignored too. The down time, debug flags and hover-down state above have already
                // been updated at this point.
                if (MyView_Stk.ActivePinching || MyView_Stk.ActivePinching_WaitForMouseDown)
                {
                    MyView_Stk.ActivePinching_WaitForMouseDown = false;

                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent), false, "BM_doMouseDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3160);
                    return;
                }
                if (doTouchEvents)
                {


                    // The press is queued with the current run time and button flags.
                    // Shift-presses go to a separate sync handler.
                    if (!shiftKey)
                    {
                        APP.addMyToDo(indent, APP.eToDo.eBM_mouse, BM_doMouseDown_sync, pt, MyClk.CurrentRunTime(), rightButton, cntrlKey);
                    }
                    else
                    {
                        APP.addMyToDo(indent, APP.eToDo.eBM_mouse, BM_doMouseDown_shifted_sync, pt, MyClk.CurrentRunTime(), rightButton, cntrlKey);
                    }

                }
                // The flag that BM_doMouseUp requires is set only after every rejection check has
                // passed.
                MyForms.isMouseDown = true;

            }
            public void BM_doMouseDrag(string indent, MyPoint pt, long tm, bool ctrlDown, bool shifted)
            {
                if (DebugStuff.Global.isGlobalReady == false)
                {
                    return;
                }
                // Drags close the tooltip only when neither touch-hold tooltips nor
                // mouse-down-hold tooltips are enabled. Otherwise a tooltip shown by holding
                // survives small movement.
                if (APP.useTouchHold_ToolTips == false)
                {
                    if (APP.MouseDownHold_ToolTip == false)
                    {
                        MyForms.myToolTip_turnOff(indent);
                    }
                }

                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task, "BM_doMouseDrag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3215);

                // Any drag clears the debug stopped state, even one later ignored for being too
                // small.
                DebugStuff.MyDebug.Debug_MouseStopped = false;
                DebugStuff.MyDebug.Debug_MouseStoppedAt = 0;



                // Without a valid starting point from the press there is no distance to measure,
                // so the drag is dropped.
                if (!APP.isValid(MyView_Stk.Orig_Pt_raw))
                {
                    return;
                }
                MyRectangle workSpace = MyForms.getRectFrom_Pts(MyView_Stk.Orig_Pt_raw, pt);
                // if we didn't move more than 15 pixels, ignore this request
                if ((Math.Abs(workSpace.Width) + Math.Abs(workSpace.Height)) <= 15)
                {
                    return;
                }
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}doMouseDrag:    {1}", indent, workSpace.ToString()), false, "BM_doMouseDrag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3258);

                // Drags during a pinch stop hover handling and are not passed on, so the pinch
                // gesture is not also read as a pan.
                if (MyView_Stk.ActivePinching)
                {
                    APP.Forms_MouseHover_Stop(indent);
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent), false, "BM_doMouseDrag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 3265);
                    return;
                }

                // Unlike press and release, the drag is handled at once rather than queued. It
                // uses the free-running clock for its time and passes fixed false flags, with only
                // the shift state taken from the caller.
                if (doTouchEvents)
                {
                    BM_doMouseDrag_sync(indent, pt, APP.getFreeRunClkCurrent(), false, false, shifted);
                }
            }

        }
    }
}
