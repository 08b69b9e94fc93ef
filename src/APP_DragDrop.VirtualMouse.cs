using System;
using System.Windows.Input;
using DebugStuff;
using static FenvaTra.APP;

namespace FenvaTra
{
 public static partial class APP
 { 
  /// <summary>
  /// Returns adjusted pt if DD__VM is active - so the rest of the code can act as if
  /// the touch event had occurred at the adjusted point <br/>
  /// If the point touched a VM button, that will be dealt with here,
  /// but, it will return null unless the button was touched DOWN, not moved,
  /// nor like Left-Right clk
  /// </summary>
  private static MyPoint DD__ProcessVM( ref string indent, ref eDD__Event theEvent
   , MyPoint touchedPt, MyView_Stk theVS, out bool RtButtonPressed)
  {
   bool IsHover    = theEvent == eDD__Event.Hover;

   RtButtonPressed = false;
   if (isDoing_VirtualMouse)
   {
    MyView_Stk myVS = theVS ?? UserSpace_VS;
    MyPoint rel_pt_out = null;
    MyBase topMostBase = myVS.FindTopMost_myBase(indent, touchedPt, ref rel_pt_out, false, false);
    
    if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}==== VM =====>>  Event: {1}   topMostBase: {2}      DD__VM_State: {3}    DD__State: {4}        pt: {5}  rel_pt_out {6}      ",
     indent, theEvent, Dynamics.NamedPtr((object) topMostBase), APP.DD__VM_State, APP.DD__getStateStr, touchedPt.ToString(), rel_pt_out?.ToString()));
    MyBase.Get_Parents(indent, topMostBase, out MyTip_VirtualMouse theVM,out MyVM_ArrowButton aDownUp, out MyVM_RightClkButton aRtClk, out MyVM_LeftClkButton aLtClk, out MyVM_MoveButton aMove, 
     !IsHover);
    
    // state should already be moving mouse or drag moves, as well as "sub-states" of moving and draggin
    if (APP.DD__VM_State == eDD__VirtualMouse.MovingMouse || APP.DD__VM_State == eDD__VirtualMouse.DraggingMouse)
    {
     switch(theEvent)
     {
      case eDD__Event.TouchDown:
       // A touch-down while already moving or dragging is treated as acting at the virtual
       // pointer. The Timer case then returns null if only the mouse is being moved.
       touchedPt = APP.DD__VM_CurrentVirtualPt;
       goto case eDD__Event.Timer;

      case eDD__Event.TouchUp:
      case eDD__Event.TouchUpRightClk:
      {
       // Lifting after a plain move ends the move without acting on the screen. Lifting after a
       // drag delivers the release at the virtual pointer.
       if (DD__VM_State == eDD__VirtualMouse.MovingMouse)
       {
        if (!IsHover)
         DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
          "{0}return null as we're moving the mouse, i.e. not touching the 'screen'", indent));
        touchedPt = null;
       }
       else
       {
        touchedPt = APP.DD__VM_CurrentVirtualPt;
       }

       // The state is reset before the jump to the Timer case. That case therefore sees none and
       // returns touchedPt, which is null after a plain move.
       DD__setVM_State(indent, eDD__VirtualMouse.none);
      }
      goto case eDD__Event.Timer;

      case eDD__Event.Panning: // i.e. dragging the mouse
      {
       if (DD__Debug)
        DebugStuff.MyDebug.DPrint_whereFrom(
         DebugStuff.Global.sprintf("{0}{1} touchedPt: {2}  APP.DD__VM_OrigDownPt: {3}   APP.DD__VM_OrigTopLeft: {4}", indent, APP.DD__VM_State, touchedPt.ToString(), DD__VM_OrigDown_rawPt.ToString(), DD__VM_OrigTopLeft_raw.ToString()));
       // The overlay moves by the raw finger offset from where the drag started. For example, a
       // start at (200,300), a finger now at (230,280) and an original top-left of (50,60) give a
       // new top-left of (80,40).
       MyPoint tmpDelta = touchedPt - DD__VM_OrigDown_rawPt;
       MyPoint tmpOrigTopLeft = DD__VM_OrigTopLeft_raw + tmpDelta;
       if (DD__Debug)
        DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}{1} newTopLeft: {2}", indent,
         APP.DD__VM_State, tmpOrigTopLeft.ToString()));
       int newTopX = tmpOrigTopLeft.X;
       int newTopY = tmpOrigTopLeft.Y;
       int scnW = UserSpace_VS.myW;
       int scnH = UserSpace_VS.myH;
       var whichPoint = eDD_VM_whichPoint.none;
       eDD_VM_whichPoint orgWhichPoint = DD__VM_whichPoint;
       var isL = orgWhichPoint == eDD_VM_whichPoint.topLeft || orgWhichPoint == eDD_VM_whichPoint.topRight;
       var isTop = orgWhichPoint == eDD_VM_whichPoint.topLeft || orgWhichPoint == eDD_VM_whichPoint.bottomLeft;
       int rgtWhen = (int) (scnW * .8f);
       int LeftWhen = (int) (scnW * .1f);
       int botWhen = (int) (scnH * .7f);
       int topWhen = (int) (scnH * .10f);
       // Edge thresholds are fractions of the user-space size: left below 10% of width, right
       // above 80%, top below 10% of height, bottom above 70%. With a width of 1000 and a height
       // of 800, that is left under 100, right over 800, top under 80 and bottom over 560.
       if (newTopX < LeftWhen)
       {
        // Near the left edge: stays none if the pointer already faces topLeft, otherwise picks
        // topLeft or bottomLeft from the current isL flag.
        whichPoint = orgWhichPoint == eDD_VM_whichPoint.topLeft
         ? eDD_VM_whichPoint.none
         : isL
          ? eDD_VM_whichPoint.topLeft
          : eDD_VM_whichPoint.bottomLeft;
       }

       // This test runs after the left test, so on a screen narrow enough for both to hold, the
       // right-edge choice wins.
       if (newTopX > rgtWhen)
       {
        whichPoint = orgWhichPoint == eDD_VM_whichPoint.topRight ? eDD_VM_whichPoint.none : isL ? eDD_VM_whichPoint.topRight : eDD_VM_whichPoint.bottomRight;}
       

   // Only a new left/right choice updates isL and isTop, so the vertical tests below work from the
   // freshly chosen corner.
   if (whichPoint !=  eDD_VM_whichPoint.none )
    {
     isL= (whichPoint == eDD_VM_whichPoint.topLeft  ||  whichPoint == eDD_VM_whichPoint.topRight );
     isTop = (whichPoint == eDD_VM_whichPoint.topLeft  ||  whichPoint == eDD_VM_whichPoint.bottomLeft );
    }

    
       // Near the top, a choice is made only when isL is false; when isL is true, whichPoint keeps
       // whatever the horizontal tests set, which may be none.
       if (newTopY < topWhen)
       {
        whichPoint = isL
         ? whichPoint
         : isTop
          ? eDD_VM_whichPoint.topLeft
          : eDD_VM_whichPoint.topRight;
       }

       // Near the bottom, the rule is the mirror of the top test: a choice is made only when isL
       // is true.
       if (newTopY > botWhen)
       {
        whichPoint = !isL
         ? whichPoint
         : isTop
          ? eDD_VM_whichPoint.bottomLeft
          : eDD_VM_whichPoint.bottomRight;
       }

       // A none result leaves the pointer direction as it was, so the pointer only changes when an
       // edge rule picks a corner.
       if (whichPoint != eDD_VM_whichPoint.none)
        DD__VM_Diag.setPointerDirection(indent, whichPoint  );

       // The new top-left is clamped at zero so the overlay cannot be pushed past the left or top
       // of the screen. There is no clamp on the right or bottom here.
       tmpOrigTopLeft.X = Math.Max(0,tmpOrigTopLeft.X);
       tmpOrigTopLeft.Y = Math.Max(0,tmpOrigTopLeft.Y);
       
       Page_MyMove(indent, DD__VM_Diag, tmpOrigTopLeft, null);
       // After the move, the reported point becomes the virtual pointer's position, not the
       // finger's.
       touchedPt = DD__VM_CurrentVirtualPt;
      }
      goto case eDD__Event.Timer;

      // do it all
      case eDD__Event.Timer:
       // Every case in this state switch ends here; a moving-mouse state never passes a point on
       // to the caller.
       if (DD__VM_State == eDD__VirtualMouse.MovingMouse)
       {
        if (!IsHover)  DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
         "{0}return null as we're moving the mouse, i.e. not touching the 'screen'", indent));
        return null;
       }

       return touchedPt;

      default:
       if (!IsHover)
        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Should never be here", indent));
       DebugStuff.MyDebug.DoAssert(false, "Should never be here, unknown event with Mouse/Drag Move state, got: " +
                                      theEvent.ToString());
       return null;
     }    
    }
    
    
    // A touch outside the overlay, with no move or drag in progress, passes through unchanged.
    if (theVM == null)
    {
     // note == _VM_State would have been dealt with above is NOT in middle of VM process
     if (!IsHover)  DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}NOT in VM, touched elsewhere  {1}     {2}",
      indent, theEvent, APP.DD__VM_State.ToString()));
     return touchedPt; // note this is sort of the NULL return case
    }

    switch (theEvent)
    {
     case eDD__Event.TouchDown:
      // ok, we are over the virtual mouse window control - either the "mouse" part of the control or one of the buttons
      if (aMove != null)
      {
       // START - Mouse Move here  
       if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}moving (NOT DRAGGING ANYTHING) the VM, change the VM state to MouseMove", indent));
       CurrentKeyHighlighted = aMove;
       DD__setVM_OrigDown_rawPt(indent, touchedPt);
       DD__setVM_OrigTopLeft_raw(indent, APP.DD__VM_Diag.TopLeft);
       DD__setVM_State(indent, eDD__VirtualMouse.MovingMouse);
       touchedPt = DD__VM_CurrentVirtualPt;
       // just in case I need to go back and look at the original point as mapped into the VM - doesn't concern 
       // doing anything with the VM, as "moving" doesn't propogate over to "the outside" - unless of course
       // they went to the button, and then it does
       DD__setVM_OrigVirtualDownPt(indent,touchedPt);
       // Grabbing the move area only starts repositioning the overlay; nothing reaches the page,
       // so null is returned.
       return null;
      }
      else if (aLtClk != null)
      {
       // START - Down Left-Button here - down down - starts a drag if moved, else a left click  
       if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Down Button on the VM, change the VM state to DownMove", indent));
       CurrentKeyHighlighted = aLtClk;
       DD__setVM_OrigDown_rawPt(indent, touchedPt);
       DD__setVM_OrigTopLeft_raw(indent, APP.DD__VM_Diag.TopLeft);
       // Left down enters TouchDown. A later Panning event turns it into a drag; a TouchUp without
       // panning acts as a left click.
       DD__setVM_State(indent, eDD__VirtualMouse.TouchDown);
       if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} APP.DD__VM_Diag.TopRight.X  {1}           {2}", indent, APP.DD__VM_Diag.TopRight.ToString(),APP.DD__VM_Diag.namedPtr_rect));
       touchedPt = DD__VM_CurrentVirtualPt;
       // just in case I need to go back and look at the original point as mapped into the VM - doesn't concern 
       // doing anything with the VM, as "moving" doesn't propogate over to "the outside" - unless of course
       // they went to the button, and then it does
       DD__setVM_OrigVirtualDownPt(indent,touchedPt);
       if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  Down Left-Button on the VM, fall through and do the down state with current virtual point: {2}", indent,
        APP.DD__VM_whichPoint.ToString() , touchedPt.ToString()));
      }
      else if (aRtClk != null)
      {
       // fall through, but special case for this one, within the either/or above - so long as this is the beginning aspect
       // do the left down - later phase may differentiate the right from the regular left
       CurrentKeyHighlighted = aRtClk;
       DD__setVM_OrigDown_rawPt(indent, touchedPt);
       DD__setVM_OrigTopLeft_raw(indent, APP.DD__VM_Diag.TopLeft);
       DD__setVM_State(indent, eDD__VirtualMouse.TouchDown);
       // Right down starts the same way as left down. The caller is told through RtButtonPressed,
       // and the release is retagged as TouchUpRightClk.
       RtButtonPressed = true ;
       if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}   Down Right-Button on the VM, fall through and do the double click (not implemented yet) state with current virtual point: {1}", indent, touchedPt.ToString()));
       touchedPt = DD__VM_CurrentVirtualPt;
       // just in case I need to go back and look at the original point as mapped into the VM - doesn't concern 
       // doing anything with the VM, as "moving" doesn't propogate over to "the outside" - unless of course
       // they went to the button, and then it does
       DD__setVM_OrigVirtualDownPt(indent,touchedPt);
      }
      else
      {
       DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Shouldn't be here, must have touched one of the buttons", indent));
       // Only this path skips setting the global origin and the refresh below, and it returns the
       // raw touched point.
       break;
      }
      // The global origin is set to the virtual pointer, so later moves are measured from where
      // the pointer was, not from the finger.
      MyView_Stk.setOrig_Global_Pt(indent, touchedPt);
      addMyToDo(indent, eToDo.eRefreshMB, CurrentKeyHighlighted.Get_myView_Stk());
      break;


     
     
     
     // here do all of them, which means at the end, theEvent is set to the VM State which should(?) be one of he Touch States
     case eDD__Event.Timer:
      touchedPt = DD__VM_CurrentVirtualPt;
      if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Timer event on the VM, fall through and do the event with current virtual point: {1}", indent, touchedPt.ToString()));
      break;

     case eDD__Event.TouchUp:
      // The right button is told apart only by which overlay button is under the finger at
      // release, and the caller sees this through the rewritten theEvent and indent.
      if (aRtClk != null)
      {
       indent = $"TouchUpRight: ";
       theEvent = eDD__Event.TouchUpRightClk;
      }
      DD__setVM_OrigDown_rawPt(indent, null);
      DD__setVM_OrigTopLeft_raw(indent, null);
      DD__setVM_State(indent, eDD__VirtualMouse.none);
      touchedPt = DD__VM_CurrentVirtualPt;
      DD__setVM_OrigVirtualDownPt(indent, null); // but reset regardless, just in case any calles look at it down the line in the progress of this call
      if (!IsHover) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}TouchUp event on the VM, fall through and do the event with current virtual point: {1}", indent, touchedPt.ToString()));
      break;

     case eDD__Event.Panning:
      // Panning right after a button down marks the start of a drag. The next Panning is then
      // handled by the move/drag branch above.
      if (APP.DD__VM_State == eDD__VirtualMouse.TouchDown)
      {
       DD__setVM_State(indent, eDD__VirtualMouse.DraggingMouse);
      }

      touchedPt = DD__VM_CurrentVirtualPt;
      return null;

    case eDD__Event.Hover:
     return null;
     
     // A double click on the overlay clears all virtual-mouse tracking and is not passed on.
     case eDD__Event.DblClk:
      DD__setVM_OrigDown_rawPt(indent, null);
      DD__setVM_OrigTopLeft_raw(indent, null);
      DD__setVM_State(indent, eDD__VirtualMouse.none);
      touchedPt = DD__VM_CurrentVirtualPt;
      DD__setVM_OrigVirtualDownPt(indent,null) ;
      return null;
    }
   }
   
   return touchedPt;    
  }

  public static bool DD__VM_Toggle(string indent, MyPoint pt)
  {
   // Each call toggles the overlay. It returns true when the overlay has just been shown and false
   // when it has just been hidden.
   if (DD__VM_Diag == null)
   {
    DD__setVM_Diag(indent,new MyTip_VirtualMouse(indent) )  ;
    bool showDebug = false;
    Dialog_On(indent, APP.UserSpace_VS, DD__VM_Diag, pt, eHorzAlign.Center,
     eVertAlign.Bottom, showDebug);
    // While the overlay is open, the editor's mouse-button view is held; it is released when the
    // overlay closes.
    Selected_ButtonHold_1 = MyForms.Form_Editor._myMouseBut?.myVS ;
    addMyToDo(indent,eToDo.eRefreshMB, DD__VM_Diag.Get_myView_Stk());
    return true;
   }

   Dialog_Off(indent, DD__VM_Diag);
   DD__setVM_Diag(indent, null);
   Selected_ButtonHold_1 = null;
   // below can be used for _MAIN so long as it's distinct from VirtualMouse - but we're done with it anyway
   addMyToDo(indent, eToDo.eRefreshMB, APP.UserSpace_VS);
   if (MyForms.Form_Editor._myMouseBut != null)
    RefreshMe("", MyForms.Form_Editor._myMouseBut.myVS);
   return false;

  }

  public static void DD__KeyPred_Toggle(string indent, MyPoint pt)
  {
   if (DD__KeyPred_Diag == null)
   {
    DD__setKeyPred_Diag(indent,new MyTip_KeyPred(indent) )  ;
    bool showDebug = false;
    Dialog_On(indent, UserSpace_VS, DD__KeyPred_Diag, pt, eHorzAlign.Center, eVertAlign.Bottom, showDebug);
    return;
   }

   Dialog_Off(indent, DD__KeyPred_Diag);
   DD__setKeyPred_Diag(indent, null);
  }


  public static void DD__turnReplaceTTNote_Off(string indent)
  {
   MyForms.leave_myToolTipIsOn = false;
   MyForms.getTopInstance(indent).TurnDiag_Off(indent);
  }


  // PURE HACK - to keep long press from happening 

  static get_set<long> this___DD__TouchHoldDownOccurred_at;
  /// <summary>
  /// Is -1 if it has never occurred, thus, any code that checks for a specific millisec ms count can NEVER
  /// find a match.  Holddown situation will clear/reset to -1 on Diag/Menu other than this type of Holddown 
  /// </summary>
  private static get_set<long> ___DD__TouchHoldDownOccurred_at => this___DD__TouchHoldDownOccurred_at ?? (this___DD__TouchHoldDownOccurred_at = new get_set<long>(false));
  public static long DD__TouchHoldDownOccurred_at=>___DD__TouchHoldDownOccurred_at.get;

  public static MyForms.MyControl_Button MouseDown_OnButton = null;
  public static long DD__setTouchHoldDownAt(string indent, long t)
  {
   // A time of zero also clears the button under the press and the mouse tooltip; any other value
   // only stores the time.
   if (t == 0)
   {
    MouseDown_OnButton = null;
    setMouseTT_atPt(indent, null);
    MouseDown_OnButton = null;
   }
   return ___DD__TouchHoldDownOccurred_at.set_fromOnly(indent,t);
  }

  /// <summary>
  ///  This method does facilitate for a virtual mouse, but also will adjust pt if a different view is being
  ///  displayed, such as preferences view.   That aspect of the method MAY NOT be needed any longer
  /// </summary>
  public static void DD__ProcessState(string indent, eDD__Event theEvent
   , MyPoint touchedPt, out eKeyBehavior keyBehavior, MyView_Stk theVS, out MyBase topMostBase, int delta_ms = 0,bool ctrlDown = false
   , bool shifted = false)
  {
   keyBehavior = eKeyBehavior.DoNothing;
   topMostBase = null;
   // Exceptions are logged and swallowed, so the out values keep the defaults set above (DoNothing
   // and null) if processing fails early.
   try
   {
    __DD__ProcessState(indent, theEvent, touchedPt,  out keyBehavior, theVS,  out topMostBase, delta_ms, ctrlDown,
     shifted);
   }
   catch (Exception e)
   {
    Global.DumpException_no_Assert(e);
   }
  }
 }
}
