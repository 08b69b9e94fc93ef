/*
 * Paints a view stack and then draws overlays on top of it. DoDrawing first draws the child tree
 * through DrawChildList. It then may add a touch-point circle, the selection rectangle with its
 * two grab handles, and a live-help banner; the banner is built as a temporary text field and
 * drawn only for the user space or the picker. DrawNoteShape_base strokes note outlines around a
 * rectangle that is grown by the expand values. Every DrawChildList_recurse overload ends in the
 * seven-argument one, which saves four global debug flags, clears them for MyPageDiag, calls
 * doDrawChildList_recurse and then restores them; myDrawMe does the same around doMyDrawMe for
 * MyNode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DebugStuff;

using TMA_Cloud;

using static DebugStuff.Global;
using static FenvaTra.APP;

namespace FenvaTra
{
  #region MyBase
  public abstract partial class MyBase
  {
    /// <summary>
    /// Strokes the outline for note type ns around rect in colour c. Each edge is pushed outward by
    /// expand_W and expand_H, and the ellipse by expand_WH_ellipse, so the outline clears the
    /// enclosed symbols. Types not matched here fall to default and draw nothing.
    /// </summary>
    public static void DrawNoteShape_base(string indent, object g, NoteShape ns, MyRectangle rect, MyColor c, int lineWidth)
    {
      switch (ns.type)
      {
      case eNoteType.eRectangle_leader:
      case eNoteType.eRectangle:
      {
        MyPoint m_hookSize = new MyPoint(5, 5);
        // Each corner moves away from the centre. With expand_W 4 and expand_H 3, a TopLeft of
        // (100,50) becomes (96,47) and a BottomRight of (200,80) becomes (204,83).
        MyPoint t_corner = rect.TopLeft + new MyPoint(-expand_W, -expand_H);
        MyPoint tr_corner = rect.TopRight + new MyPoint(expand_W, -expand_H);
        MyPoint b_corner = rect.BottomLeft + new MyPoint(-expand_W, expand_H);
        MyPoint br_corner = rect.BottomRight + new MyPoint(expand_W, expand_H);

        // The four segments run top, right, bottom, left, so the last one ends where the first
        // began and the box is closed.
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, t_corner, tr_corner);
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, tr_corner, br_corner);
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, br_corner, b_corner);
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, b_corner, t_corner);
      }
      break;

      case eNoteType.eBrackTop:
      case eNoteType.eBrackTop_leader:
      {
        // Brackets are drawn at double width unless shape-select mode is on. lineWidth is a value
        // parameter, so the doubling never reaches the caller.
        if (!APP.doSelectShape)
        {
          lineWidth *= 2;
        }
        // Adding (0,10) to both ends of the top bar gives the two short legs. These legs hang 10
        // units toward larger Y from the bar.
        MyPoint m_hookSize = new MyPoint(0, 10);
        MyPoint t_corner = rect.TopLeft + new MyPoint(-expand_W, -expand_H);
        MyPoint tr_corner = rect.TopRight + new MyPoint(expand_W, -expand_H); ;
        MyPoint tl_hookDown_corner = t_corner + m_hookSize;
        MyPoint tr_hookDown_corner = tr_corner + m_hookSize;
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, t_corner, tl_hookDown_corner);
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, tr_corner, tr_hookDown_corner);
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, t_corner, tr_corner);
      }
      break;

      case eNoteType.eBrackBot:
      case eNoteType.eBrackBot_leader:
      case eNoteType.eLineBot:
      {
        if (!APP.doSelectShape)
        {
          lineWidth *= 2;
        }
        // The bottom form mirrors the top one: (0,-10) lifts the legs from the ends of the bottom
        // bar.
        MyPoint m_hookSize = new MyPoint(0, -10);
        MyPoint b_corner = rect.BottomLeft + new MyPoint(-expand_W, expand_H);
        MyPoint br_corner = rect.BottomRight + new MyPoint(expand_W, expand_H);
        MyPoint tl_hookDown_corner = b_corner + m_hookSize;
        MyPoint tr_hookDown_corner = br_corner + m_hookSize;

        // eLineBot shares this geometry but skips the legs, so only the bottom bar is drawn.
        if (ns.type != eNoteType.eLineBot)
        {
          MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, b_corner, tl_hookDown_corner);
          MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, br_corner, tr_hookDown_corner);
        }
        MyPhysicalView.Renderer_DrawLine(indent, g, c, lineWidth, b_corner, br_corner);
      }
      break;

      case eNoteType.eEllipse:
      case eNoteType.eEllipse_leader:
      {
        // The ellipse's bounding box grows by the same amount on every side. For example, rect
        // (10,20,100,40) with expand_WH_ellipse 5 becomes (5,15,110,50).
        MyRectangle rEllipse = new MyRectangle(rect.X - expand_WH_ellipse, rect.Y - expand_WH_ellipse, rect.W + expand_WH_ellipse * 2, rect.H + expand_WH_ellipse * 2);
        MyPhysicalView.Renderer_DrawCircle(indent, g, rEllipse, c, lineWidth, false, null, new MyPoint());
      }
      break;

      default: // Not valid in Drawing Compound Shape
        break;
      }
    }

    #region static

    /// <summary>
    /// Draws one view and then its overlays in a fixed order. Children come first, so that the
    /// touch marker, the selection rectangle and the help banner land on top of them.
    /// </summary>
    public static void DoDrawing(string indent, object g, MyView_Stk _this_)
    {
      try
      {
        // A null view returns at once and nothing is drawn.
        if (_this_ == null)
        {
          return;
        }
        long time_DoDraw_entr = APP.getFreeRunClkCurrent();
        // drawDelta_dprint is reset here and added to the entry time further down. Debug-print
        // time gathered during this paint is therefore folded into that timestamp.
        drawDelta_dprint = 0;

        // This offset is added to the selection-handle stem points and is also passed to the
        // border and circle renderers. Nothing in this method reassigns it.
        MyPoint yellowRect_paintPt_rel = new MyPoint();

        DebugStuff.MyDebug.DoAssert(g != null, "MUST have graphic object here");

        if (APP.Debug_Paint_Minimal)
        {
          DebugStuff.MyDebug.DPrint( sprintf( "{0}{1}    ", indent,   Dynamics.NamedPtr_rect( _this_ ) ));
        }

        MyView_Stk target_vs = _this_.Get_myView_Stk();

        string rlsIdx = "";

        // With the null-conditional, rlsIdx becomes null when the stack has no control bitmap,
        // instead of throwing.
        rlsIdx = target_vs.myControl_BitMap?.NamedPtr;

        int tempCt = MyView_Stk.RefreshList.Count;

        if (Debug_DumpAtPaint)
        {
          _this_.DumpAll(indent, 0, true);
        }

        // Passed by ref, so DrawChildList and the recursion beneath it can set an override colour
        // for this paint.
        MyColor backColorOverride = null;

        drawDelta_phys_3 = 0;

        DrawChildList(indent, g, _this_, ref backColorOverride);

        bool bShowSelectionRect = APP.SelectionRect_visible;

        // The touch marker appears only when touch display is enabled and DD__VM_Diag is null. It
        // is drawn only on the view that is the currently selected button.
        if ( APP.Enable_ShowTouches && APP.DD__VM_Diag == null )
        {
          if (APP.ShowTouchPt != null && _this_ == APP.Selected_Button)
          {
            // The colour shows the touch modifier: eShifted gives green, eRight gives dark yellow,
            // and any other value gives indian red.
            MyColor c = (APP.ShowTouchPt_mod == APP.eShowTouchType.eShifted)
                      ? MyColors.Green
                      : (APP.ShowTouchPt_mod == APP.eShowTouchType.eRight)
                        ? MyColors.DarkYellow
                        : MyColors.IndianRed;
            long time_b00 = MyClk.CurrentRunTime();

            int lc_boxSize = SysConst.kHeaderButton_H;
            // The box is centred on the touch point. With kHeaderButton_H 40 and a touch at
            // (200,300), the box is (180,280,40,40), and the circle is drawn inside it.
            int box_x = APP.ShowTouchPt.X - lc_boxSize / 2;
            int box_y = APP.ShowTouchPt.Y - lc_boxSize / 2;

            int boxWidth = lc_boxSize;
            int boxHeight = lc_boxSize;

            int lineWidth = SysConst.kDef_SelectBox_LineWidth * 4;

            MyRectangle rOutLine = new MyRectangle(box_x, box_y, boxWidth, boxHeight);
            MyPhysicalView.Renderer_DrawCircle(indent, g, rOutLine, c, lineWidth, false, _this_, yellowRect_paintPt_rel);

          }
        }
          #region show selectionRect

          // The selection rectangle is drawn only when the settings checkbox is ticked and the
          // visible flag is also set.
          if ( MyForms.Form_Settings.isCkd_SelectionRect && APP.SelectionRect_visible)
        {
          MyColor c = MyColors.Blue;
          long time_b00 = MyClk.CurrentRunTime();

          if (APP.Debug_Paint_Verbose)
          {
            MyDebug.DPrint(sprintf("{0}Draw APP.selectionRect_TopLt: {1}       at:    {2}", indent, APP.selectionRect_TopLt.ToString(), yellowRect_paintPt_rel?.ToString()));
          }

          // The size is BotRt minus TopLt. For example, TopLt (10,20) and BotRt (110,70) give a
          // 100 by 50 rectangle anchored at (10,20).
          MyRectangle r    = new MyRectangle(selectionRect_TopLt, new MySize(APP.selectionRect_BotRt.X - APP.selectionRect_TopLt.X, APP.selectionRect_BotRt.Y - APP.selectionRect_TopLt.Y));

          int offsetPt = SysConst.kSelectRectOffsetPt_WH;

          // Resting(no grab) position: 
          APP.setRect_TL_Button(indent, new MyRectangle(r.TopLeft.X     - offsetPt / 2, r.TopLeft.Y     - offsetPt * 2, offsetPt, offsetPt, offsetPt / 2, 0));
          // Together with the call above, this sets the resting handle boxes, each offsetPt
          // square. The top-left box is centred on the left edge's X and starts 2*offsetPt above
          // the top. The bottom-right box is centred on the right edge's X and starts offsetPt
          // below the bottom. With offsetPt 20 and the rectangle above, the TL box starts at
          // (0,-20) and the BR box at (100,90).
          APP.setRect_BR_Button(indent, new MyRectangle(r.BottomRight.X - offsetPt / 2, r.BottomRight.Y + offsetPt    , offsetPt, offsetPt, offsetPt / 2, 0));

          // Each stem runs offsetPt from a corner toward its handle box: upward from top-left and
          // downward from bottom-right.
          MyPoint TL_top = new MyPoint(r.TopLeft.X, r.TopLeft.Y - offsetPt);
          MyPoint TL_Lt  = new MyPoint(r.TopLeft);

          MyPoint BR_Rt  = new MyPoint(r.BottomRight);
          MyPoint BR_Bot = new MyPoint(r.BottomRight.X, r.BottomRight.Y + offsetPt);

          // The stem points are shifted by the same offset that is handed to the border renderer,
          // so stems and border stay aligned.
          TL_top += yellowRect_paintPt_rel;
          TL_Lt += yellowRect_paintPt_rel;
          BR_Rt += yellowRect_paintPt_rel;
          BR_Bot += yellowRect_paintPt_rel;

          // A handle counts as grabbed while it is in the draggable state or while the pointer is
          // down on it.
          bool isGrab_TL = APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_TL) || APP.DD__isState(APP.eDD__State.DownOn_SelectRect_TL);
          bool isGrab_BR = APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_BR) || APP.DD__isState(APP.eDD__State.DownOn_SelectRect_BR);

          MyPhysicalView.Renderer_DrawBorder(indent, g, r, c, SysConst.kDef_SelectBox_LineWidth, eBorderType.All, _this_, yellowRect_paintPt_rel);    // Large rect
          MyPhysicalView.Renderer_DrawLine(indent,   g, c, SysConst.kDef_SelectBox_LineWidth, TL_top, TL_Lt); // Center vertical line. TL to BR 
          MyPhysicalView.Renderer_DrawLine(indent,   g, c, SysConst.kDef_SelectBox_LineWidth, BR_Rt, BR_Bot); // Center

          // Records only the selection-rectangle drawing time, measured from time_b00.
          drawDelta_border = MyClk.CurrentRunTime() - time_b00;
        }
        #endregion

        time_DoDraw_entr += drawDelta_dprint;


        // The help banner is drawn for the user-space view, and also when the waiting icon is on
        // while the picker form is topmost.
        if (_this_ == APP.UserSpace_VS || ( APP.doWaitingIcon && MyForms.getTop(indent) == MyForms.eForms.eForm_Picker) )
        {
          if ( APP.Debug_Paint_Minimal_1)
          {
            MyDebug.DPrint( sprintf( "{0}Drawing APP.UserSpace_VS should be at the end APP.DD__TT_OpMenu {1}   APP.ClipBoard_multiRow_xml: '{2}'", indent, APP.DD__TT_OpMenu, APP.ClipBoard_multiRow_xml) );
          }
          // The X anchor starts 50 left of the window centre and then gets a per-platform shift.
          // With MyWidth 1200 it is 550, which becomes 50 on Windows and 650 on iOS.
          int wordy_txt_X_ctr = MyMainWindow.MyWidth / 2 - 50;
          int wordy_txt_Y_btm = 200;

          int wordy_txt_X_ctr_adj = wordy_txt_X_ctr;
          int wordy_txt_Y_btm_adj = wordy_txt_Y_btm;

          if (APP.isMAC) { wordy_txt_X_ctr_adj -= 200; }
          else if (APP.isIOS) { wordy_txt_X_ctr_adj += 100; }
          else if (APP.isWin) { wordy_txt_X_ctr_adj -= 500; }
          else if (APP.isDrd) { wordy_txt_X_ctr_adj -= 300; }

          ML.EntityPair liveHelp_IconPair = null;
          string        liveHelp_Msg   = null;
          string        liveHelp_Pre   = null;
          string        liveHelp_Mtm   = null;
          string        liveHelp_Post  = " (Esc to end)";

          // A message from the active op menu takes priority over the mode and clipboard fallbacks
          // below.
          if( APP.DD__TT_OpMenu != null )
          {
            liveHelp_Msg = APP.DD__TT_OpMenu.getLiveHelp_Msg_atDraw( indent );
          }

          // The fallback chain runs only when the op menu gave no message and at least one edit
          // mode or clipboard payload is present. The first flag that matches wins, so the order
          // of the branches sets the priority.
          if ( ! isValid( liveHelp_Msg ) )
          {
            if ( APP.doSpecialEditMode        || APP.doShift            || isValid( ClipBoard_eqRow_xml )
                || isValid(ClpBrd_forLatePaste_xml) || isValid( ClipBoard_Drawing_xml )
                || isValid( ClipBoard_Shapes_xml ) )
            { 
              if ( APP.doSelectShape)                     { liveHelp_Msg = "Select symbol(s) corner/side/end.     Del/backspace to delete." + liveHelp_Post; }
              else if ( APP.doBrackTop)                   { liveHelp_Msg = "Select symbols for top bracket"                                   + liveHelp_Post; }
              else if ( APP.doBrackBot)                   { liveHelp_Msg = "Select symbols for bottom bracket"                                + liveHelp_Post; }
              else if ( APP.doLineBot)                    { liveHelp_Msg = "Select symbols for bottom line"                                   + liveHelp_Post; }
              else if ( APP.doEllipse)                    { liveHelp_Msg = "Select symbols for ellipse"                                       + liveHelp_Post; }
              else if ( APP.doRectangle)                  { liveHelp_Msg = "Select symbols for rectangle"                                     + liveHelp_Post; }
              else if ( APP.doBrackTopLeader)             { liveHelp_Msg = "Select symbols for top bracket with line"                         + liveHelp_Post; }
              else if ( APP.doBrackBotLeader)             { liveHelp_Msg = "Select symbols for bottom bracket with line"                      + liveHelp_Post; }
              else if ( APP.doEllipseLeader)              { liveHelp_Msg = "Select symbols for ellipse with line"                             + liveHelp_Post; }
              else if ( APP.doRectangleLeader)            { liveHelp_Msg = "Select symbols for rectangle with line"                           + liveHelp_Post; }
              else if ( APP.doLine)                       { liveHelp_Msg = "Select 2 symbols to draw line. Note: visible line will show when over a valid symbol/shape." + liveHelp_Post; }
              else if ( APP.doForcedScrolling)            { liveHelp_Msg = "Scroll Vertically"; }
              else if ( APP.doForcedScrollHorz)           { liveHelp_Msg = "Scroll Horizontally"      + liveHelp_Post; }
              else if ( APP.doShift)                      { liveHelp_Msg = "Shift lock is Set"; }
              else if (APP.haveClipboardXml)                               { liveHelp_Msg = "Place cursor, touch [" + MyForms.kCmdCtrl + "-V] or "; liveHelp_IconPair = Entity.But_FilePaste; liveHelp_Mtm = " to paste:  "; liveHelp_Pre = APP.ClipBoard_xml; }
              else if (isValid(ClipBoard_Shapes_xml))     { liveHelp_Msg = "Touch drawing to paste copied shapes. "; }
              else if (isValid(ClipBoard_Drawing_xml))    { liveHelp_Msg = "Touch row to paste drawing. "; }

              else if (isValid(ClpBrd_forLatePaste_xml))  {
                // A late-paste payload is accepted only when it starts with a row element.
                // Anything else is logged and cleared, so later paints stop offering it.
                if (ClpBrd_forLatePaste_xml.StartsWith("<my_eqrow_cmt")
                    || ClpBrd_forLatePaste_xml.StartsWith("<my_eqrow>")
                    || ClpBrd_forLatePaste_xml.StartsWith("<my_eqrow ")) {
                  liveHelp_Msg = "Place cursor, touch [" + MyForms.kCmdCtrl + "-V] or ";
                  liveHelp_IconPair = Entity.But_FilePaste;
                  liveHelp_Mtm = " to paste row:  ";
                  liveHelp_Pre = APP.ClpBrd_forLatePaste_xml; 
                } else  {
                  MyDebug.DPrint(sprintf("{0}    APP.ClpBrd_forLatePaste_xml: '{1}'", indent, APP.ClpBrd_forLatePaste_xml), MyDebug.kNoTrim);
                  APP.ClpBrd_forLatePaste_xml = null;
                }
              }
              else if (isValid(ClipBoard_multiRow_xml))
              {
                // The banner counts the parsed entries and previews the first one. When the parsed
                // list is not valid, the multi-row clipboard is logged and cleared instead.
                MyLinkedList<string> lst = CloudML.ParseListOfXmlStrings(indent, APP.ClipBoard_multiRow_xml);
                int rows = lst.Count;
                liveHelp_Msg = "Touch row to insert " + rows.ToString() + " rows:        ";
                if ( isValid( lst ) )
                  liveHelp_Pre = lst.First();
                else
                {
                  MyDebug.DPrint(sprintf("{0}    APP.APP.ClipBoard_multiRow_xml: '{1}'", indent, APP.ClipBoard_multiRow_xml), MyDebug.kNoTrim);
                  lst = CloudML.ParseListOfXmlStrings(indent, APP.ClipBoard_multiRow_xml);
                  APP.set_ClipBoard_multiRow_xml(indent, null);
                }
              }
              else if ( isValid( ClipBoard_eqRow_xml ) )
              {
                liveHelp_Msg = "Touch row to paste row:         ";
                liveHelp_Pre = APP.ClipBoard_eqRow_xml;
              }
              else if ( isValid( ClipBoard_Cmt_xml ) )
              {
                liveHelp_Msg = "Touch row to paste comment row:   ";
                liveHelp_Pre = APP.ClipBoard_Cmt_xml;
              }
              else if (APP.haveClipboardShapesXml)        { liveHelp_Msg = "Touch drawing to paste shape: " + liveHelp_Post; }
              else
              {
                // Cursor and select-replace op menus get an arrow-key hint. Any other state
                // asserts, because it means a special-edit flag has no message.
                if ( APP.DD__TT_OpMenu != null && ( APP.DD__TT_OpMenu.isTT_Cursor || APP.DD__TT_OpMenu.isTT_SelReplaceTarget ) ) { liveHelp_Msg = "Use Arrows for to select insertion point" + liveHelp_Post; }  
                else                                       { MyDebug.DoAssert(false, "doSpecialEditMode is missing one of the 'mode' flags" ); }
              }
            }
          }

          string liveHelp_MsgFull = null;
          // The banner is built when the message, the middle text or the preview is present, even
          // if only one of them is.
          if ( isValid( liveHelp_Msg ) || isValid( liveHelp_Mtm ) || isValid( liveHelp_Pre ) )
          {
            if ( APP.Debug_Paint_Minimal_1 )
            {
              MyDebug.DPrint( sprintf( "{0}{1}     draw Annotate: '{2}'", indent, Dynamics.NamedPtr( _this_ ), liveHelp_MsgFull ) );
            }

            MyTextField tf_live = new MyTextField( indent, "special-edit" );
            tf_live.myInnerMargins = new MySize( 1, 1 );
            tf_live.myMargins = new MySize( 20, 5 );

            MyStack txtStk = null;
            MyStack iconStk = null;
            MyStack txtStk_mtm = null;
            MyStack fwdStk = null;

            if ( isValid( liveHelp_Pre ) )
            {
              // The preview XML is cut down to displayable content and its element names are
              // rewritten to mrow so ML can rebuild it as a stack. my_eqrow_cmt is replaced before
              // my_eqrow; in the reverse order it would become mrow_cmt.
              liveHelp_Pre = ML.RemoveElement(indent, liveHelp_Pre, "my_row_button");
              liveHelp_Pre = ML.RemoveElement(indent, liveHelp_Pre, "my_row_note");
              liveHelp_Pre = ML.RemoveElement(indent, liveHelp_Pre, "my_eqlabel"); // Remove old unused outdated row labels

              liveHelp_Pre = liveHelp_Pre.Replace( "my_cell", "mrow" );
              liveHelp_Pre = liveHelp_Pre.Replace( "my_eq_cmt", "mrow" );
              liveHelp_Pre = liveHelp_Pre.Replace( "my_eqrow_cmt", "mrow" );
              liveHelp_Pre = liveHelp_Pre.Replace( "my_eqrow", "mrow" );
            }

            // The parts are created independently, then added in a fixed order: text, paste icon,
            // middle text, preview. That order is their left-to-right order in the banner.
            if ( isValid( liveHelp_Msg ) ) { txtStk = MyForms.makeStackfromString( indent, liveHelp_Msg, eHorzAlign.Left ); }
            if ( liveHelp_IconPair != null ) { iconStk = MyForms.makeStackforIcon( indent, Entity.But_FilePaste ); iconStk.Set_fixed_Height( indent, SysConst.kDef_GrabBar_Height ); }
            if ( isValid( liveHelp_Mtm ) ) { txtStk_mtm = MyForms.makeStackfromString( indent, liveHelp_Mtm, eHorzAlign.Left ); }
            if ( isValid( liveHelp_Pre ) ) { fwdStk = (MyStack)ML.MakeFromXml( indent, ML.mrow( liveHelp_Pre, "" ) ); fwdStk?.setChildFont_Temp( indent ); }

            tf_live.Set_fixed_Height( indent, SysConst.kDef_GrabBar_Height );

            if ( txtStk != null ) { tf_live.myAddChild( indent, txtStk ); }
            if ( iconStk != null ) { tf_live.myAddChild( indent, iconStk ); }
            if ( txtStk_mtm != null ) { tf_live.myAddChild( indent, txtStk_mtm ); }
            if ( fwdStk != null ) { tf_live.myAddChild( indent, fwdStk ); }

            tf_live.SetChildren_FontSize( indent, SysConst.kDef_SpecialEdit_FontSize );
            // Size and location are computed before centring, because centring reads myW.
            MyView_Stk.calcSizeLoc_withTempVS( indent, tf_live );
            // The banner is centred on the editor's main panel. A panel 800 wide and a banner 300
            // wide give X 250. The width then grows by 50 after X is fixed, so the extra space
            // extends to the right.
            tf_live.myLoc_X =  MyForms.Form_Editor._this_._myMainPnl.myW / 2 - tf_live.myW / 2;
            tf_live._myBackgroundColor = MyColors.DarkSlateGray;
            tf_live.SetChildren_FontColor( indent, MyColors.GhostWhite );
            tf_live.myLoc_Y = 0;

            tf_live.Set_Width(indent, tf_live.myW + 50);

            // Uses the three-argument overload, which gives the banner its own empty DoLast list
            // and no back-colour override.
            DrawChildList_recurse(indent, g, tf_live);
          }

        }
        else if (MyForms.getTop(indent) == MyForms.eForms.eForm_Picker && _this_.isListRowStkVS)
        {
          string helpMsg = "";
          if (isValid(helpMsg))
          {
            // This banner uses the same style as the edit banner, but it is pinned at X 0, has
            // taller margins and draws through the overload that takes explicit top and local_g
            // flags.
            MyTextField tf_live = new MyTextField(indent, "special-edit");
            tf_live.myInnerMargins = new MySize(1, 1);
            tf_live.myMargins = new MySize(20, 10);
            tf_live.SetMyString(indent, helpMsg, "");

            tf_live.SetChildren_FontSize(indent, SysConst.kDef_SpecialEdit_FontSize);
            MyView_Stk.calcSizeLoc_withTempVS(indent, tf_live);
            tf_live.myLoc_X = 0;
            tf_live._myBackgroundColor = MyColors.DarkSlateGray;
            tf_live.SetChildren_FontColor(indent, MyColors.GhostWhite);
            tf_live.myLoc_Y = 0;
            MyColor b = null;
            DrawChildList_recurse(indent, g, tf_live, ref b, false, false);
          }

        }
      }   // try
      catch (Exception exc)
      {
        // Exceptions during painting are dumped and not rethrown, so the paint call always returns
        // normally.
        DebugStuff.Global.DumpException(exc);
      }
    }

    #endregion static

    /// <summary>
    /// Returns true for any arguments.
    /// </summary>
    public static bool OptimizedDrawMe(string indent, MyBase _this_)
    {
      return true;
    }

    /// <summary>
    /// Paint entire Drawing ChildList
    /// Needed before draw, so that the Backing Image can be updated before drawing (stomping) it
    /// </summary>
    /// <param name="g"></param>
    public static void DrawChildList(string indent, object g, MyBase _this_, ref MyColor backColorOverride )
    {
      long time_DrawAll_entr = MyClk.CurrentRunTime();
      bool bOuterMost = true;
      // Marks this call as the outermost draw through the top flag. The recursion then builds its
      // own DoLast list via the six-argument overload.
      DrawChildList_recurse( indent, g, _this_, ref backColorOverride, bOuterMost, false );
    }

    public static void DrawChildList_recurse( string indent, object g, MyBase _this_ )
    {
      // Each call gets a fresh DoLast list and a null back-colour override. Deferred draws from
      // one banner or subtree are therefore not mixed with those of another call.
      MyLinkedList<DoLast> draw_LastList = new MyLinkedList<DoLast>( "" );
      MyColor backColorOverride = null;
      DrawChildList_recurse( indent, g, _this_, ref backColorOverride, false, false, draw_LastList );
    }

    public static void DrawChildList_recurse(string indent, object g, MyBase _this_, ref MyColor backColorOverride, bool top, bool local_g)
    {
      MyLinkedList<DoLast> draw_LastList = new MyLinkedList<DoLast>("");
      
      DrawChildList_recurse(indent, g, _this_, ref backColorOverride, top, local_g, draw_LastList);
    }

    /// <summary>
    /// var g is: a) MyView_Stk to create graphics, b) Pen(or Drawn) to actually draw with
    /// </summary>
    /// <param name="g"></param>
    public MyPoint myDrawMe(string indent, object g, ref MyColor backColorOverride, MyLinkedList<DoLast> draw_LastList)
    {
      // Saves the four debug flags so they can be restored after doMyDrawMe. For MyNode they are
      // cleared while it draws, which keeps the debug output on rect and drawme from looping.
      bool save_sw_Paint_ver = APP.___Debug_Paint_Verbose;
      bool save_sw_Paint = APP.______Debug_Paint;
      bool save_sw_Paint1 = APP.______Debug_Paint_Minimal;
      bool save_sw_Cache = APP.___Debug_BitmapCache;

      if (this is MyNode) // HACK to prevent loops of debug on rect and drawme
      {
        bool off = false;
        APP.___Debug_Paint_Verbose = off;
        APP.______Debug_Paint = off;
        APP.______Debug_Paint_Minimal = off;
        APP.___Debug_BitmapCache = off;
      }

      MyPoint rc = doMyDrawMe(indent, g, ref backColorOverride, draw_LastList);

      APP.___Debug_Paint_Verbose = save_sw_Paint_ver;
      APP.______Debug_Paint = save_sw_Paint;
      APP.______Debug_Paint_Minimal = save_sw_Paint1;
      APP.___Debug_BitmapCache = save_sw_Cache;
      return rc;
    }

    /// <summary>
    /// var g is: a) MyView_Stk to create graphics, b) Pen(or Drawn) to actually draw with
    /// </summary>
    /// <param name="g"></param>
    /// <param name="top">if we are at top draw, i.e. Drawing() where "this == Drawing"</param>
    public static void DrawChildList_recurse(string indent, object g, MyBase _this_, ref MyColor backColorOverride, bool top, bool local_g, MyLinkedList<DoLast> draw_LastList)
    {
      // Uses the same save, clear and restore pattern as myDrawMe, but triggered by MyPageDiag.
      // The flags are always forced to false there, and the caller's values come back once
      // doDrawChildList_recurse returns.
      bool save_sw_Paint_ver = APP.___Debug_Paint_Verbose;
      bool save_sw_Paint = APP.______Debug_Paint;
      bool save_sw_Paint1 = APP.______Debug_Paint_Minimal;
      bool save_sw_Cache = APP.___Debug_BitmapCache;

      if (_this_ is MyPageDiag) // HACK to prevent loops of debug on rect and drawme
      {
        bool off = true;
        off = false;
        APP.___Debug_Paint_Verbose = off;
        APP.______Debug_Paint = off;
        APP.______Debug_Paint_Minimal = off;
        APP.___Debug_BitmapCache = off;
      }

      doDrawChildList_recurse(indent, g, _this_, ref backColorOverride, top, local_g, draw_LastList);

      APP.___Debug_Paint_Verbose = save_sw_Paint_ver;
      APP.______Debug_Paint      = save_sw_Paint;
      APP.______Debug_Paint_Minimal = save_sw_Paint1;
      APP.___Debug_BitmapCache      = save_sw_Cache;

    }
  } // class MyBase
  #endregion MyBase
}
