/*
 * Lays out a tree of MyBase nodes and applies zoom scaling to it. CalcSizeLayout checks the UI
 * thread and hands off to doCalcSizeLayout. That method redoes row labels, sets rect owners, works
 * out minimum sizes, and then runs DoCalcAll_Recurse down the tree. After that it centres children
 * vertically, places drawing XYs, tries multiline wrap and sets each page's section Ys, then
 * records pre-scaled rects. The APP debug flags are saved before the pass and restored after it,
 * and timesCalled numbers the recursion steps. ScaleMe walks the same tree separately to push a
 * zoom scaler into sizes, locations, drawing grids and nodes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Runtime.CompilerServices;


using DebugStuff;

namespace FenvaTra
{
  // ///////////////////// Scene 3 SetXYs /////////////////////
  public abstract partial class MyBase : MyUniveralBase
  {
    #region CalcSizeLayout: Scene 3 -------------------------------- CalcSizeLayout() ----
    /// <summary>
    /// Public entry for a layout pass: it bumps CalcSizeLayout_Counter and asserts on the wrong
    /// thread unless skipVerifyUIThread is set. It returns whatever doCalcSizeLayout returns and
    /// prints the elapsed time when debug calcs are allowed.
    /// </summary>
    public bool CalcSizeLayout(string indent,
                               eDebug debug_action = eDebug.Turn_Off,
                               bool skipResetMins = false,
        bool skipPrescaledValues = false,
        bool forceMins = false,
        bool skipVerifyUIThread = false,
        bool skip_xys = false,
        [CallerMemberName] string m = "",
        [CallerFilePath] string s = "",
        [CallerLineNumber] int n = 0)
    {
      // Start tick for the delta printed in the Leave line.
      long t = MyClk.CurrentRunTime();

      CalcSizeLayout_Counter++;

      if (!skipVerifyUIThread && !MyDebug.VerifyMainThread(indent))
      {
        for (int i = 0; i < 20; i++)
        {
          MyDebug.DPrint($"{indent}  ASSERT:   Wrong thread, crash here");
        }
        MyDebug.DoAssert(false, "Wrong thread, crash here");
      }

      // The caller info m, s and n is passed on explicitly, so the Enter log names the real caller
      // and not this wrapper.
      bool retBool = doCalcSizeLayout(indent, debug_action, skipResetMins, skipPrescaledValues, forceMins, skip_xys, m, s, n);

      if (APP.Debug_Allow_DebugCalcs)
      {
        string delta = MyClk.calcDeltaTime_ticks(t);

        MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this), -70}======================= CalcSizeLayout Leave ==== {delta} ====== ");
      }

      return retBool;
    }
    /// <summary>
    /// Runs one full layout pass. The phases run in this order: row labels, rect owners, min-size
    /// reset, min sizes, recursive calc, vertical centering, drawing XYs, wrap, section Ys, then
    /// pre-scaled values. The keyboard exit returns false, and the other paths return timingOut,
    /// which starts as false.
    /// </summary>
    private bool doCalcSizeLayout(string indent,
        eDebug debug_action = eDebug.Turn_Off,
        bool skipResetMins = false,
        bool skipPrescaledValues = false,
        bool forceMins = false,
        bool skip_xys = false,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
      // time moves forward phase by phase through addCurTime and calcDeltaTime, while
      // timeLayout_debug keeps the pass start for the total.
      long time = MyClk.CurrentRunTime();
      long timeLayout = time;
      long timeLayout_debug = time;

      // Marks a MyPageDiag as laid out before any of the work begins.
      if (this is MyPageDiag && !(this as MyPageDiag).isCalculatedLayout)
      {
        (this as MyPageDiag).isCalculatedLayout = true;
      }
      if (APP.Debug_doCalcSizeLayout_whereFrom && Get_myPageDiag() != null)
      { MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr_rect(this), -70}======================= CalcSizeLayout Enter =========="); }
      bool timingOut = false;
      bool isCascaded = false;
      bool drawingResized = false;


      // Row labels are redone before sizing. A diag does all of its pages, and a view stack does
      // the pages of each MyPageDiag child; ToArray takes a snapshot of each list.
      if (this is MyPage)
        (this as MyPage).DoRowLabels(indent);
      else if (this is MyPageDiag)
        foreach (MyPage page in (this as MyPageDiag)._myPageList.ToArray())
          page.DoRowLabels(indent);
      else if (this is MyView_Stk && (this as MyView_Stk).Count > 0)
        foreach (MyBase mb in (this as MyView_Stk).ChildListToArray())
        {
          if (mb is MyPageDiag)
            foreach (MyPage page in (mb as MyPageDiag)._myPageList.ToArray())
              page.DoRowLabels(indent);
        }
      try
      {
        // For a page whose diag is cascaded, sections are skipped during recursion and the post
        // passes after it are skipped too.
        if (this is MyPage && (this as MyPage).Get_myPageDiag() != null && (this as MyPage).Get_myPageDiag().isCascaded)
        {
          isCascaded = true;
          MyDebug.DPrint($"{indent}{namedPtr,-70} MyPage is Cascaded");
        }
        // These debug flags are saved so they can be restored near the end of the try block.
        bool saveAllow_DebugCalcs = APP.Debug_Allow_DebugCalcs;

        bool saveEnableDPrints = MyDebug.IsDebugDPrintsEnabled();
        long free_run_debug_ticks = APP.getFreeRunClkCurrent();
        bool saveShowLocX = APP.___Debug_ShowLoc_x;
        bool saveShowLocY = APP.___Debug_ShowLoc_y;
        bool saveShowSetSizeWNodes = APP.___Debug_ShowSetSize_w_nodes;
        bool saveShowSetSizeHNodes = APP.___Debug_ShowSetSize_h_nodes;
        bool saveShowSetSizeH = APP.___Debug_ShowSetSize_h;
        bool saveShowSetSizeW = APP.___Debug_ShowSetSize_w;
        // Only one branch applies. Performance mode silences DPrints and keeps the earlier state
        // for restoring, the override forces calc and width debug on, and otherwise debug_action
        // decides. For example, the default Turn_Off turns calc debug off for this pass.
        if (APP.PerformanceMode)
        {
          saveEnableDPrints = MyDebug.Disable_DebugDPrints(indent);
        }
        else if (APP.Debug_Allow_DebugCalcs_Override == true)
        {
          APP.___Debug_Allow_DebugCalcs = true;
          APP.___Debug_ShowSetSize_w = true;
        }
        else
        {
          switch (debug_action)
          {
            case eDebug.Turn_On:
              APP.___Debug_Allow_DebugCalcs = true;
              break;
            case eDebug.Turn_Off:
              APP.___Debug_Allow_DebugCalcs = false;
              break;
            case eDebug.Leave_Alone:
            default:
              break;
          }
        }
        #region Debug_Special

        bool isAppRow = (Get_myView_Stk() == APP.UserSpace_VS);
        #endregion
        // Points every node's myRect.owner back at its node before any sizing runs.
        DoCalcAll_SetRectOwner(indent);

        if (APP.Debug_calcSizeLayout_Page)
          APP.___Debug_Allow_DebugCalcs = true;

        if (APP.Debug_Allow_DebugCalcs)
          MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr_rect(this),-70}======================= CalcSizeLayout Enter ========== {debug_action}" +
            $"    debug_state: {saveEnableDPrints}" +
            $"        from: {memberName}({sourceLineNumber})");

        // A keyboard is laid out only while APP.DoingKeyboardCalc is set; otherwise the pass stops
        // here and returns false.
        if (this is MyKeyboard && !APP.DoingKeyboardCalc)
        {
          if (APP.Debug_Allow_DebugCalcs)
            MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-70}======================= CalcSizeLayout leave for keyboard ========== ");
          return false;
        }
        #region initPerformanceMetrics ------------

        initPerformanceMetrics(indent);
        #endregion

        // Minimums are reset unless the caller asked to skip that or the skipMultiLine member is
        // set.
        if (!skipResetMins && !skipMultiLine)
          ResetSizeLocMins(indent, forceMins, true);
        if (APP.PerformanceMetrics)
          MyDebug.DPrint($"{indent}time for          ResetSizeLocMins { MyClk.calcDeltaTime(ref time)}");

        #region CalcMinSz  --------------------------------------------------------------
        // The fixed maxima bound the min-size work: the height minimum is computed against v_max,
        // and the recursive width pass starts from the top with h_max.
        int h_max = fixedMax_W();
        int v_max = fixedMax_H();
        int v_min = CalcMinSz_H(indent, v_max);
        // All three min-size phases add their time into the same timeFor_ChildList_Expand bucket.
        addCurTime(ref time, ref timeFor_ChildList_Expand);


        // Calc min sz h for any SHRINK stk
        CalcMinSz_W_rcrs(indent, h_max, top: true);
        addCurTime(ref time, ref timeFor_ChildList_Expand);


        (this as MyStack)?.ClrChildren_fixedTemp(indent);
        ExpandForMargins_rcrs(indent);
        addCurTime(ref time, ref timeFor_ChildList_Expand);
        #endregion -----------------------
        // Restarting at 1 numbers each recursion step in the calcIndent prefix: this node logs
        // calcRcr{1}, and the first non-node child logs calcRcr{2}.
        timesCalled = 1;

        DoCalcAll_Recurse(indent, skipResetMins, false, isCascaded: isCascaded);
        // The post passes run only for a pass that is not cascaded.
        if (!isCascaded)
        {
          #region Adjust Ys for Multiline ------------
          CenterChild_v_recur(indent, APP.Debug_Allow_DebugCalcs);

          // If this reports a resized drawing, the whole pass runs again after the try block.
          if (!skip_xys)
            drawingResized = CalcDrawing_XYs(indent, APP.Debug_Allow_DebugCalcs);

          // Multiline wrap is tried only on a full pass, where mins were reset, and only for
          // stacks.
          if (!skipResetMins && (this is MyStack))
          {
            if (APP.Debug_Allow_DebugCalcs)
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(this)}  check if can do DoMultiline_Wrap: ");
            bool rc = DoMultiline_Wrap(indent, this as MyStack);
          }
          // Section Ys are recomputed per page: all pages of a diag, the pages of diag children of
          // a view stack that starts with a diag, or else the page owning this node.
          if (this is MyPageDiag)
            foreach (MyPage page in (this as MyPageDiag)._myPageList.ToArray())
              page.DoCalc_Ys_Sec_inPage(indent, APP.Debug_Allow_DebugCalcs);
          else if (this is MyView_Stk)
          {
            if ((this as MyView_Stk).Count > 0 && (this as MyView_Stk).ChildFirst() is MyPageDiag)
              foreach (MyBase mb in (this as MyView_Stk).ChildListToArray())
              {
                if (mb is MyPageDiag)
                  foreach (MyPage page in (mb as MyPageDiag)._myPageList.ToArray())
                    page.DoCalc_Ys_Sec_inPage(indent, APP.Debug_Allow_DebugCalcs);
              }
          }
          else
            Get_myPage()?.DoCalc_Ys_Sec_inPage(indent, APP.Debug_Allow_DebugCalcs);
        #endregion
        }
        // Puts DPrints back to the state saved above, which in performance mode is the state from
        // before they were disabled.
        MyDebug.Restore_DebugDPrints(indent, saveEnableDPrints);
        DumpPerformanceMetrics(indent);


        string time_str = MyClk.calcDeltaTime_ticks(timeLayout_debug);
        if (this == APP.UserSpace_VS && APP.Debug_Allow_DebugCalcs)
          MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr(this)}     calcSizeLayout took: {time_str}   ");

        // Restores every debug flag this pass could have changed, whatever debug_action or the
        // override set.
        APP.___Debug_Allow_DebugCalcs = saveAllow_DebugCalcs;
        APP.___Debug_ShowLoc_x = saveShowLocX;
        APP.___Debug_ShowLoc_y = saveShowLocY;
        APP.___Debug_ShowSetSize_w_nodes = saveShowSetSizeWNodes;
        APP.___Debug_ShowSetSize_h_nodes = saveShowSetSizeHNodes;
        APP.___Debug_ShowSetSize_h = saveShowSetSizeH;
        APP.___Debug_ShowSetSize_w = saveShowSetSizeW;

        // Records each node's rect through SetPreScaledRect once layout is complete, unless the
        // caller opts out.
        if (skipPrescaledValues == false)
          SavePreScaledValues(indent);
      }
      catch (Exception ex)
      {
        // Failures are logged and swallowed, so an exception skips the restore steps above and the
        // method still returns false.
        MyDebug.DPrint_Output($"{indent} msg: {ex.Message}");
        MyDebug.DPrint_Output($"{indent} stk: {ex.StackTrace}");
        Global.DumpException(ex);
      }
      // A drawing's grid spacing follows its width, laid out above, so a drawing given a new
      // height by it (calc_XYWHs) is laid out again, for its row and the rows below to take it.
      if (drawingResized)
        doCalcSizeLayout(indent, debug_action, skipResetMins, skipPrescaledValues, forceMins, skip_xys, memberName, sourceFilePath, sourceLineNumber);
      return timingOut;
    }
    #endregion

    /// <summary>
    /// Pads the node's name to 40 columns so log lines line up.
    /// </summary>
    public static string Indent_NamedPtr(string indent, object obj)
    {
      string ret = $"{indent}{Dynamics.NamedPtr(obj), -40} ";
      return ret;
    }

    #region Performance timing -------------
    /// <summary>
    /// Adds the time since the last mark to a bucket and moves the mark forward. For example, with
    /// time 100 and the clock at 130, timeFor grows by 30 and time becomes 130 for the next phase.
    /// </summary>
    private static void addCurTime(ref long time, ref long timeFor)
    {
      long newTime = APP.getFreeRunClkCurrent();
      timeFor += newTime - time;
      time = newTime;
    }
    #endregion


    public void SavePreScaledValues(string indent)
    {
      SavePreScaled_recur(indent);
    }

    /// <summary>
    /// Depth-first, with each parent saved before its children and the indent growing by four
    /// spaces per level.
    /// </summary>
    public void SavePreScaled_recur(string indent)
    {
      SetPreScaledRect(indent);
      if (HasChildren())
        foreach (MyBase sib in this.ChildListToArray())
          sib.SavePreScaled_recur(indent+"    ");
    }
    public void SetPinchScaleReturn(string indent, float scaler)
    {
      if (APP.Debug_EqEditTouches)
        MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr_rect(this),-40} setting PinchScaleReturn: {scaler} --------------------------------------------");
      PinchScaleReturn = scaler;
    }

    /// <summary>
    /// Rescales using the stack's own scaledBy; a node that is not a stack is left unchanged.
    /// </summary>
    public void ScaleMe(string indent, bool debug_this = false)
    {
      if (this is MyStack)
      {
        float scaler = (this as MyStack).scaledBy;

        ScaleMe(indent, scaler, top: true, debug_this: debug_this);
      }

    }

    /// <summary>
    /// Applies a zoom scaler down the tree, leaving out keyboards and keys. Stacks record scaledBy,
    /// except drawings, MyEqRowDrw and diags; other nodes get a fixed scaler. Sizes are scaled for
    /// every node except drawings, and locations only below the top and not for scrollable pages.
    /// Row notes of right cells and MyNode zoom are handled as well.
    /// </summary>
    public void ScaleMe(string indent, float scaler, bool top = true, bool debug_this = false)
    {
      if (this is MyKeyboard)
        return;
      if (this is MyKey)
        return;
      if (this is MyStack)
      {
        if (!(this is MyDrawing)
          && !(this is MyEqRowDrw)
          && !(this is MyPageDiag))
          (this as MyStack).scaledBy = scaler;
      }
      else
        SetFixedScaler(indent, scaler);

      indent = indent + "|    ";
      if (debug_this && top)
        MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr_rect(this),-40} Enter Recurse: scaler: {scaler} --------------------------------------------");
      if (!(this is MyKeyboard) && !(this is MyDrawing))
        ScaleMySize(indent, scaler, debug_this);
      if (_myXmlElement == "mfenced")
        _myAttr.setScaler_mfence(indent, scaler, (this as MyStack));

      if (debug_this)
        MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(this),-40} after ScaleMySize        myPreScaledRect: {myPreScaledRect.ToString()}");
      if (!top)
      {
        if (!(this is MyScrollablePage))
          ScaleMyLoc(indent, scaler, debug_this);
      }


      // With integer math and the multiply done first, a spacing change from 10 to 20 turns a
      // height of 200 into 200*20/10 = 400, so the drawing keeps the same number of grid rows.
      if (this is MyDrawing)
      {
        var diag = (MyDrawing)this;

        // The drawing is not sized by the zoom; its height keeps as many grids at the new spacing.
        int spacing_was = diag.grid_Spacing;
        diag.setGrid_Scaler(indent, scaler);
        diag.Set_fixed_Height(indent, diag.myH * diag.grid_Spacing / spacing_was);

        // Only text-box shapes pass the scaler on to their kids.
        if (diag.HasChildren())
        foreach (MyBase sib in diag.ChildListToArray())
        {
          if (sib is MyDrawnShape)
          {
            var txt = (MyDrawnShape)sib;
            if (txt.myShape == eDrawMode_Shape.eTextBox)
              txt.SetKids_myZoomScaler(scaler);
          }
        }
      }


      if (HasChildren())
      foreach (MyBase sib in this.ChildListToArray())
      {
        // Grab bars, resize bars and diag or shape buttons are not scaled.
        if (!(sib is MyGrabBar) && !(sib is MyResizeBar) && !(sib is MyDiagButton) && !(sib is MyShapeButton))
        {
          sib.ScaleMe(indent + "    ", scaler, false, debug_this);

          if (sib is MyCell && (sib as MyCell).isRightCell)
          {
            MyRowNote rowNote = sib.GetChild_myRowNote();
            MyRowButton but = sib.GetChild_myRowButton();
            // When the cell has a row button, the button's note takes the place of the note found
            // directly on the cell.
            if (but != null)
              rowNote = but.myRowNote;
            if (rowNote != null)
            {
              rowNote.ScaleMe(indent + "    ", scaler, false, debug_this);
              MyRowButton open = rowNote.myOpenBut;
              // The note's open, close and empty buttons get the scaler set directly, not through
              // ScaleMe.
              open._myFixedScaler = scaler;
              MyRowButton close = rowNote.myCloseBut;
              close._myFixedScaler = scaler;
              MyRowButton empty = rowNote.myOpenBut_empty;
              empty._myFixedScaler = scaler;
            }
          }
        }
      }

      if (this is MyNode)
      {
        MyNode node = (MyNode)this;
        node.SetZoomScaler(indent, scaler);
      }
    }
    /// <summary>
    /// Computes Xs and then Ys for this node before recursing, so each parent is placed before its
    /// children.
    /// </summary>
    public void calc_Xs_Yz(string indent)
    {
      Calc_Xs(indent, true);
      Calc_Ys(indent, true);
      if (HasChildren())
        foreach (MyBase sib in ChildListToArray())
          sib.calc_Xs_Yz(indent + "   ");
    }

    private void DoCalcAll_SetRectOwner(string indent)
    {
      myRect.owner = this;
      if (HasChildren())
        foreach (MyBase child in ChildListToArray())
          child.DoCalcAll_SetRectOwner($"{indent}   ");
    }
    /// <summary>
    /// Per-node layout step, run in a fixed order: matched sizes, stretch, shrink, dock right, Xs,
    /// Ys, stretch again, dock left, then recursion. MyNode children are not recursed into, and in
    /// a cascaded pass a section returns before doing anything.
    /// </summary>
    private void DoCalcAll_Recurse(string indent, bool skipResetMins, bool top = true, bool isCascaded = false)
    {
      if (isCascaded && this is MySection)
        return;
      if (this is MyPage)
        (this as MyPage).matchLabelWidths(indent);

      long t = APP.getFreeRunClkCurrent();
      long u = APP.getFreeRunClkCurrent();

      MyBase firstKid = null;
      try
      {
        // The prefix shows the current step number, and the counter is incremented for the next
        // node.
        string calcIndent = $"calcRcr{{{timesCalled++}}}{indent}";
        CalcMatchedSizes(calcIndent);
        CalcStretchedSizes(calcIndent);//top-down
        ChildList_Shrink(calcIndent);
        CalcDockedRight(calcIndent);

        // knead (Calc_Xs and Calc_Ys) and stretch
        //  k, k, s, k
        //  
        // this has caused stretched items to remain wrong Xs,Ys a couple times and it revealed a defect
        Calc_Xs(calcIndent, true);
        Calc_Ys(calcIndent, true);

        // Stretching runs again once positions exist, so stretched items get sizes that match the
        // newly computed Xs and Ys.
        CalcStretchedSizes(calcIndent);//top-down
        CalcDockedLeft(calcIndent);

        MyBase[] kids = ChildListToArray();
        if (APP.isValid(kids))
        {
          for (int i = 0; i < kids.Length; i++)
          {
            // The current child is kept outside the loop so the handler below can name it.
            firstKid = kids[i];
            if (!(firstKid is MyNode))
              firstKid.DoCalcAll_Recurse($"{indent}|  ", skipResetMins, false, isCascaded: isCascaded);
          }
        }
      }
      catch (Exception ex)
      {
        // A failure in this node's own steps is logged with a dump of the subtree, and the
        // recursion into its remaining children is skipped.
        Global.DumpException(ex);

        DebugStuff.MyDebug.DPrint_Output($"{indent} this: {namedPtr} ");
        DebugStuff.MyDebug.DPrint_Output($"{indent}   lb: {firstKid?.namedPtr} ");
        DumpAll($"{indent}Exception: ", 0, true);
      }
    }
  }
}
