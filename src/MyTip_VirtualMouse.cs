/*
 * Builds an on-screen mouse made of a pointer arrow, a row of left-click and right-click buttons,
 * and a wide drag button, stacked in the column col_stk. BuildRowStkFlds creates and sizes every
 * button, builds the reusable arrowRow and buttonRow, fixes the column's size, and then calls
 * setPointerDirection. setPointerDirection empties col_stk and refills it from the global
 * APP.DD__VM_whichPoint. The top corners place the arrow above the buttons and the bottom corners
 * place it below. The right-hand corners go through arrowRow, where an empty spacer pushes the
 * arrow to the right. BuildRowStkFlds must run first, because setPointerDirection reads the stacks
 * and buttons it creates.
 */
using DebugStuff;

namespace FenvaTra
{
  public class MyTip_VirtualMouse : MyToolTip
  {
    public MyVM_MoveButton          _myVM_DragButton;

    public MyVM_RightClkButton      _myVM_RightClkButton;
    public MyVM_LeftClkButton       _myVM_LeftClkButton;

    public MyVM_ArrowButton         _myVM_ArrowButtonTL;
    public MyVM_ArrowButton         _myVM_ArrowButtonTR;
    public MyVM_ArrowButton         _myVM_ArrowButtonBL;
    public MyVM_ArrowButton         _myVM_ArrowButtonBR;

    public MyButton                 _myVM_Space;

    MyColor kVM_BorderColor = MyColors.Black;
    int kVM_BorderWidth = 3;

    /// <summary>
    /// arrowRow is used only for the right-hand corners, and buttonRow is reused in every layout.
    /// </summary>
    MyStack arrowRow, buttonRow, col_stk;

    public MyTip_VirtualMouse (string indent)
      : base (indent, "virtMouse", null)
    {
      skipCalc_XY = true;
      skipMultiLine = true;
    }
    public override void newButtonSelected (string indent, MyRowStk rowStk, MyOp.eTouchType touchType)
    {

    }

    public override void handleTouchUp (string indent, MyRowStk rowStk)
    {
    }
    public override void handleEnter (string indent, MyRowStk rowStk)
    {
    }
    /// <summary>
    /// A non-none argument is stored globally, while none keeps the stored direction. If the stored
    /// direction is still none, topLeft is used, so a layout is always chosen.
    /// </summary>
    public void setPointerDirection (string indent, APP.eDD_VM_whichPoint which = APP.eDD_VM_whichPoint.none)
    {
      col_stk.ChildClearAll (indent);
      if (which != APP.eDD_VM_whichPoint.none)
        APP.DD__setVM_whichPoint (indent, which);

      if (APP.DD__VM_whichPoint == APP.eDD_VM_whichPoint.none)
        APP.DD__setVM_whichPoint (indent, APP.eDD_VM_whichPoint.topLeft);

      // Any arrow would serve here, because all four arrows get the same size in BuildRowStkFlds.
      int nPointerH = _myVM_ArrowButtonBR.myH;
      int nButtonH = _myVM_LeftClkButton.myH;
      bool bMoveButtonFirst = false;

      switch (APP.DD__VM_whichPoint)
      {
      case APP.eDD_VM_whichPoint.topLeft:
        col_stk.myAddChild (indent, _myVM_ArrowButtonTL);
        col_stk.myAddChild (indent, buttonRow);
        col_stk.myAddChild (indent, _myVM_DragButton);
        break;
      case APP.eDD_VM_whichPoint.topRight:
        // arrowRow is shared by topRight and bottomRight, so it is emptied before the spacer and
        // arrow are re-added in that order, leaving the arrow at the right.
        arrowRow.ClearList (indent);
        arrowRow.myAddChild (indent, _myVM_Space);
        arrowRow.myAddChild (indent, _myVM_ArrowButtonTR);
        col_stk.myAddChild (indent, arrowRow);
        col_stk.myAddChild (indent, buttonRow);
        col_stk.myAddChild (indent, _myVM_DragButton);
        break;
      case APP.eDD_VM_whichPoint.bottomLeft:
        col_stk.myAddChild (indent, buttonRow);
        col_stk.myAddChild (indent, _myVM_DragButton);
        col_stk.myAddChild (indent, _myVM_ArrowButtonBL); 
        // The arrow sits at the bottom here, so the button rows start at the top of the column.
        bMoveButtonFirst = true;
        break;
      case APP.eDD_VM_whichPoint.bottomRight:
        arrowRow.ClearList (indent);
        arrowRow.myAddChild (indent, _myVM_Space);
        arrowRow.myAddChild (indent, _myVM_ArrowButtonBR);
        col_stk.myAddChild (indent, buttonRow);
        col_stk.myAddChild (indent, _myVM_DragButton);
        col_stk.myAddChild (indent, arrowRow);
        bMoveButtonFirst = true;
        break;
      default:
        break;
      }

      // Assuming myH reflects the sizes given by setupButton, with kVirtualMouseButton_WH 40 the
      // arrow is 20 high and the buttons 40. Top layouts then put buttonRow at y 20 and the drag
      // button at y 60; bottom layouts put them at 0 and 40.
      int nButtonRow_Y, nMoveButton_Y;
      if ( ! bMoveButtonFirst)
      { nButtonRow_Y = nPointerH;
        nMoveButton_Y = nPointerH + nButtonH;
      }
      else
      { nButtonRow_Y = 0;
        nMoveButton_Y = nButtonH;
      }

      buttonRow.myLoc_Y = nButtonRow_Y;
      _myVM_DragButton.myLoc_Y = nMoveButton_Y;
    }
    public override bool BuildRowStkFlds (string indent)
    {
      // A single column is created, and col_stk is taken as the first child of _myHorzStk.
      createStacks (indent, 1);

      col_stk = (MyStack)_myHorzStk.ChildFirst();

      int nButtonWidth, nButtonHeight;
      MyTouches multitouches = new MyTouches (APP.DoNothing, APP.DoNothing);

      // Button width is 75% of kVirtualMouseButton_WH, truncated by the int cast: 40 gives 30, and
      // 50 gives 37. Button height is the full value.
      int nHeight = (int)(SysConst.kVirtualMouseButton_WH * .75f);

      nButtonWidth = nHeight; nButtonHeight = SysConst.kVirtualMouseButton_WH;

      int nMoveButton_Height = nButtonHeight;

      MyRectangle aRect = new MyRectangle (11, 11);

      _myVM_ArrowButtonTL = new MyVM_ArrowButton (indent, new MyXml (ML.mo (Entity.MouseTL)), "Arrow", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));
      _myVM_ArrowButtonTR = new MyVM_ArrowButton (indent, new MyXml (ML.mo (Entity.MouseTR)), "Arrow", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));
      _myVM_ArrowButtonBL = new MyVM_ArrowButton (indent, new MyXml (ML.mo (Entity.MouseBL)), "Arrow", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));
      _myVM_ArrowButtonBR = new MyVM_ArrowButton (indent, new MyXml (ML.mo (Entity.MouseBR)), "Arrow", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));

      _myVM_LeftClkButton = new MyVM_LeftClkButton (indent, new MyXml (ML.mo (Entity.EmptySpace)), "LeftClk", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));

      _myVM_RightClkButton = new MyVM_RightClkButton (indent, new MyXml (ML.mo (Entity.EmptySpace)), "RightClk", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));

      _myVM_DragButton = new MyVM_MoveButton (indent, new MyXml (ML.mo (Entity.EmptySpace)), "Drag", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));

      _myVM_Space = new MyDiagButton (indent, new MyXml (ML.mo (Entity.EmptySpace)), "empty", new MyRectangle (11, 11),
      new MyTouches (APP.DoNothing, APP.DoNothing));

      MyDebug.DPrint ($"{_myVM_DragButton.namedPtr} _myVM_DragButton: {_myVM_DragButton.myRect.ToString()}", false);

      bool setBorder = true;

      int nW, nH;
      // The drag button is two button widths by the full height (60 by 40 with 40). The corner
      // radius is a third of the button width (10), and it is shared by the drag button and both
      // click buttons.
      nW = nButtonWidth * 2; nH = nMoveButton_Height;
      int nMoveButtonRadius = (nButtonWidth / 3);
      setupButton (indent, _myVM_DragButton, new MySize (nW, nH), SysConst.kDef_Dialog_BackColor, setBorder);
      _myVM_DragButton.SetRadius (nMoveButtonRadius);

      nW = nButtonWidth; nH = nButtonHeight;
      setupButton (indent, _myVM_RightClkButton, new MySize (nW, nH), SysConst.kDef_Dialog_BackColor, setBorder);
      _myVM_RightClkButton.SetRadius (nMoveButtonRadius);

      setupButton (indent, _myVM_LeftClkButton, new MySize (nW, nH), SysConst.kDef_Dialog_BackColor, setBorder);
      _myVM_LeftClkButton.SetRadius (nMoveButtonRadius);

      _myVM_LeftClkButton.SetChildren_FontColor (indent, SysConst.kDef_OpMenu_BackColor);

      _myVM_RightClkButton.SetChildren_FontColor (indent, SysConst.kDef_OpMenu_BackColor);

      _myVM_DragButton.SetChildren_FontColor (indent, SysConst.kDef_OpMenu_BackColor);

      // Arrows are half a button width by half the drag height (15 by 20). The spacer is 1.5
      // widths (45), so spacer plus arrow fill arrowRow's two-width span of 60.
      nW = (int)(nButtonWidth * .5f); nH = (int)(nMoveButton_Height * .5f);
      setupButton (indent, _myVM_ArrowButtonTL, new MySize (nW, nH), null, false);
      setupButton (indent, _myVM_ArrowButtonTR, new MySize (nW, nH), null, false);
      setupButton (indent, _myVM_ArrowButtonBL, new MySize (nW, nH), null, false);
      setupButton (indent, _myVM_ArrowButtonBR, new MySize (nW, nH), null, false);

      nW = (int)(nButtonWidth * 1.5f); setupButton (indent, _myVM_Space, new MySize (nW, nH), null, false);

      _myVM_ArrowButtonTL.myLoc_Y = 0;
      _myVM_ArrowButtonTR.myLoc_Y = 0;

      // The bottom arrows sit below the drag and click heights, at 80 in the example.
      _myVM_ArrowButtonBL.myLoc_Y = nMoveButton_Height + nButtonHeight;
      _myVM_ArrowButtonBR.myLoc_Y = nMoveButton_Height + nButtonHeight;

      nW = nButtonWidth + nButtonWidth; nH = (int)(nMoveButton_Height * .5f);
      arrowRow = new MyStack (indent, "arrows_horz", new MyRectangle (0, 0, nW, nH),
            true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
      arrowRow.Set_fixed_Size (indent);

      // Two button widths by one button height; the left-click button goes at x 0 and the
      // right-click button at x nButtonWidth.
      nW = nButtonWidth + nButtonWidth; nH = nButtonHeight;
      buttonRow = new MyStack (indent, "inner_horz", new MyRectangle (0, 0, nW, nH), true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
      buttonRow.Set_fixed_Size (indent);

      buttonRow.myAddChild (indent, _myVM_LeftClkButton);
      buttonRow.myAddChild (indent, _myVM_RightClkButton);

      _myVM_LeftClkButton.myLoc_X = 0;
      _myVM_LeftClkButton.myLoc_Y = 0;

      _myVM_RightClkButton.myLoc_X = nButtonWidth;
      _myVM_RightClkButton.myLoc_Y = 0;

      // The column is two click widths by the sum of the arrow, drag and click heights, 60 by 100
      // in the example, which fits any of the four layouts.
      nW = (_myVM_LeftClkButton.myW * 2);
      nH = (_myVM_ArrowButtonTL.myH + _myVM_DragButton.myH + _myVM_LeftClkButton.myH);

      // Borders and backgrounds are cleared on the tip, its horizontal stack and the column, so
      // only the buttons carry their own borders and colors.
      _myHorzStk._myBorderLineWidth = 0;
      col_stk._myBorderLineWidth = 0;
      _myBorderLineWidth = 0;

      _myHorzStk._myBackgroundColor = null;
      col_stk._myBackgroundColor = null;
      _myBackgroundColor = null;

      col_stk.Set_fixed_Size (indent, new MySize (nW, nH));

      // Storing topLeft and then passing none means every build ends in the topLeft layout,
      // replacing any previously stored direction.
      APP.DD__setVM_whichPoint (indent, APP.eDD_VM_whichPoint.topLeft);
      setPointerDirection (indent, APP.eDD_VM_whichPoint.none);

      _myHorzStk.DumpAll (indent);

      return true;
    }
    /// <summary>
    /// Same as the key-tip version, with one extra call: SetChildSingleNodeSize runs after the
    /// fixed size is set.
    /// </summary>
    void setupButton (string indent, MyStack but, MySize sz, MyColor color, bool hasBorder = false)
    {
      but._myBackgroundColor = color;

      if (hasBorder)
      { but._myBorderColor = kVM_BorderColor;
        but._myBorderLineWidth = kVM_BorderWidth;
      }
      else
      { but._myBorderColor = null;
        but._myBorderLineWidth = 0;
      }

      but.Set_fixed_MinSize (indent, sz);
      but.Set_fixed_Size (indent, sz);
      but.SetChildSingleNodeSize (indent);
    }
  }
}
