/*
 * Dispatches one queued click or swipe, described by an APP.MyToDo, to the code that handles it. A
 * nonzero menu id is tried first, and when it resolves to a method the event ends there. Otherwise
 * the method string is scanned for marker substrings, and its second underscore-delimited token
 * picks which form's live instance gets the event. That form either turns help off, shows help or
 * tips, or passes the event to its own Click_Handler, whose result decides whether the
 * message-box, swipe and menu-dialog fallbacks run. Whatever stays unhandled is logged unless it
 * matches a known quiet pattern.
 */
using System;


using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualBasic;

using DebugStuff;

using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Timers;

namespace FenvaTra
{
  public class MyEvent
  {
    /// <summary>
    /// td supplies the method string and form type, an optional menu id with its menu item, and,
    /// for swipes, the swiped control in _myObject.
    /// </summary>
    public static void callEventMethod_synced ( string indent, APP.MyToDo td )
    {
      string methodToInvoke_str = td._myMethodStr;
      MyForms.MyFormType myForm = td._myFormType;

      // A null form ends the event before the menu path or any string dispatch; the message-box
      // fallbacks below call methods on this form.
      if ( myForm == null )
      {
        MyDebug.DPrint ( Global.sprintf ( "{0}clicked: {1} with myForm is null, do nothing and return",
          indent, methodToInvoke_str ) );
        return;
      }

      // Starts true, so the menu path and a matched form case whose instance is null both count as
      // handled. Before the fallbacks, only Click_Handler's result and the default case can make
      // it false.
      bool done = true;
      if ( td._myInt != 0 )
      {
        // A nonzero _myInt is looked up as a menu method. When one is found, its key-behavior
        // result goes to APP.ProcessKeyBehaviorRet and nothing else runs. A zero id, or one with
        // no method, falls through to the string dispatch.
        var fp = MyMenuItem.getMethod ( td._myInt );
        if ( fp != null )
        {
          var kbRet = fp ( td._myMenuItem );
          done = true;

          APP.ProcessKeyBehaviorRet ( indent, kbRet );
          return;
        }
      }

      MyDebug.DPrint_whereFrom ( Global.sprintf ( "{0}{1}  clicked: {2}",
        indent, myForm.NamedPtr, methodToInvoke_str ) );

      // A click on a check box label is renamed to the button's name, so it is dispatched exactly
      // as a click on the button.
      if ( methodToInvoke_str.Contains ( "CheckBoxLabel" ) )
      {
        methodToInvoke_str  = methodToInvoke_str.Replace("CheckBoxLabel", "CheckBoxButton");
      }

      // All marker flags are set before any branching, and several can be true at once. Each form
      // case tests the header panel first, then help, then tips.
      bool TB_Foc__ = false;
      bool tipsBut = false;
      bool helpBut = false;
      bool headerPnl = false;
      if ( methodToInvoke_str.Contains ( "_TB_Foc__" ) )
      {
        TB_Foc__ = true;
      }
      if ( methodToInvoke_str.Contains ( "__tipsBut" ) )
      {
        tipsBut = true;
      }
      if ( methodToInvoke_str.Contains ( "__helpContentsBut" ) )
      {
        helpBut = true;
      }
      if ( methodToInvoke_str.Contains ( "__nonKeyboardPnl" ) ||
          methodToInvoke_str.Contains ( "__headerPnl" ) )
      {
        headerPnl = true;
      }

      // Icon button clicks are handled before the form lookup and end the event.
      if ( methodToInvoke_str.Contains ("__iconBut" ) )
      {
        MyForms.doIconButton ();
        return;
      }

      // Touch-behavior clicks close all menus first but still go on to the form dispatch.
      if ( methodToInvoke_str.Contains ("__touchBehaviorBut"))
        APP.AllMenus_Off ( indent );

      // downcast form adn invoke the event method
      string className = methodToInvoke_str.Remove ( 0, methodToInvoke_str.IndexOf ( "_" ) + 1 );
      // The class name is the text between the first and second underscore, e.g. "BT_About_x"
      // gives "About". A name with no second underscore gives an empty class name, which falls to
      // the default case.
      className = className.IndexOf ( "_" ) >= 0 ? className.Remove ( className.IndexOf ( "_" ) ) : "";
      // The token is prefixed with "Form_" and matched case-sensitively against eleven form names.
      switch ( "Form_" + className )
      {
        case "Form_About":
          {
            // _this_ is the form's current instance. When it is null nothing is done and done
            // stays true, so neither the fallbacks nor the unknown-method report follow.
            var myForm_inst = MyForms.Form_About._this_;
            if ( myForm_inst != null )
            {
              // Header and non-keyboard panel clicks turn help off. This test comes first, so it
              // wins over help or tips markers in the same string.
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                // The form's own Click_Handler decides done; false sends the event on to the
                // generic fallbacks below.
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                // After a text-box focus click, the keyboard opens only if AutoOpenKeyboard allows
                // it. On iOS, a refresh of the top form's keyboard is also queued through
                // APP.addMyToDo.
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_Monitor":
          {
            // Same order as Form_About: help off, help, tips, then Click_Handler with the focus
            // keyboard step.
            var myForm_inst = MyForms.Form_Monitor._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent);
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_Register":
          {
            // Register follows the same pattern; its back and next actions are also reached by
            // bitmap swipes further down.
            var myForm_inst = MyForms.Form_Register._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_Profile":
          {
            // Same instance check and branch order as Form_About.
            var myForm_inst = MyForms.Form_Profile._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }


            break;
          }

        case "Form_Editor":
          {
            // Editor follows the same pattern; bitmap swipes on the editor switch keyboards in the
            // fallback block below.
            var myForm_inst = MyForms.Form_Editor._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_BugReport":
          {
            // Same instance check and branch order as Form_About.
            var myForm_inst = MyForms.Form_BugReport._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_Enter":
          {
            // Same instance check and branch order as Form_About.
            var myForm_inst = MyForms.Form_Enter._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_Home":
          {
            // Same instance check and branch order as Form_About.
            var myForm_inst = MyForms.Form_Home._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }

        case "Form_Picker":
          {
            // Same instance check and branch order as Form_About.
            var myForm_inst = MyForms.Form_Picker._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }

            break;
          }
        case "Form_Signin":
          {
            // Same instance check and branch order as Form_About.
            var myForm_inst = MyForms.Form_Signin._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
                if ( TB_Foc__ )
                {
                  if ( MyKeyboard.AutoOpenKeyboard () )
                  {
                    MyKeyboard.KeyboardOn ( indent );
                    if ( APP.isIOS )
                    {
                      APP.addMyToDo ( indent, APP.eToDo.eRefreshMB,
                          MyForms.getTopInstance ( indent )._myKeyboardPB.getMyVS () );
                    }
                  } // if AutoOpenKeyboard
                }
              } // else each of the check expressions
            }
            break;
          }

        case "Form_Settings":
          {
            // Same null check and header, help and tips order as the other cases; only the focus
            // keyboard step is absent.
            var myForm_inst = MyForms.Form_Settings._this_;
            if ( myForm_inst != null )
            {
              if ( headerPnl )
              {
                myForm_inst.TurnHelp_Off ( indent );
              }
              else if ( helpBut )
              {
                MyForms.doHelpButton ( indent, myForm_inst.theType );
              }
              else if ( tipsBut )
              {
                MyForms.doTipsButton ( indent, myForm_inst.theType );
              }
              else
              {
                // The settings form has no text boxes, so no keyboard to open on a focus.
                done = myForm_inst.Click_Handler ( indent, methodToInvoke_str );
              } // else each of the check expressions
            }
            break;
          }

        default:
          // An unrecognized class name, including the empty one, leaves done false so the
          // fallbacks below see the string.
          done = false;
          break;
      } // switch className

      // Handle general stuff like messages, etc.
      if ( !done )
      {
        // Message-box buttons are found by substring and act on td's form, not on the instance
        // picked by the switch. Both OK and Cancel are marked handled.
        if ( methodToInvoke_str.Contains ( "_BT_Clk__msgOKBut" ) ||
              methodToInvoke_str.Contains ( "_BT_Clk__msgCancelBut" ) )
        {
          // kludge 
          bool msgOk = false;
          if ( methodToInvoke_str.Contains ( "_BT_Clk__msgOKBut" ) )
            msgOk = true;

          if ( msgOk )
            myForm.doMsgOKBut ();
          else
            myForm.doMsgCancelBut ();

          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "_BT_Clk__msgCustomBut_0" ) )
        {
          // Custom buttons 0 to 5 each call their own doMsgCustomBut method on the same form and
          // mark the event handled.
          myForm.doMsgCustomBut_0 ();
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "_BT_Clk__msgCustomBut_1" ) )
        {
          myForm.doMsgCustomBut_1 ();
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "_BT_Clk__msgCustomBut_2" ) )
        {
          myForm.doMsgCustomBut_2 ();
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "_BT_Clk__msgCustomBut_3" ) )
        {
          myForm.doMsgCustomBut_3 ();
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "_BT_Clk__msgCustomBut_4" ) )
        {
          myForm.doMsgCustomBut_4 ();
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "_BT_Clk__msgCustomBut_5" ) )
        {
          myForm.doMsgCustomBut_5 ();
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "PN_Swipe_" ) )
        {

          // Panel swipes are only logged. done is set true whether or not _myObject is a panel.
          if ( td._myObject != null )
          {
            if ( td._myObject is MyForms.MyControl_Panel )
            {
              MyDebug.DPrint ( Global.sprintf ( "{0} swiped Panel: {1}",
                  indent, ((MyForms.MyControl_Panel)td._myObject).NamedPtr ) );
            }
          }
          done = true;
        }
        else if ( methodToInvoke_str.Contains ( "BM_Swipe_" ) )
        {
          // Bitmap swipes count as handled only for an Editor or Register bitmap. On any other
          // form, or without a bitmap object, done stays false and the unknown-method report below
          // can run.
          done = false;
          if ( td._myObject != null )
          {
            if ( td._myObject is MyForms.MyControl_BitMap )
            {
              MyForms.MyControl_BitMap mybm = (MyForms.MyControl_BitMap)td._myObject;

              MyDebug.DPrint ( Global.sprintf ( "{0} swiped BitMap: {1}",
                  indent, mybm.NamedPtr ) );

              if ( mybm.myForm is MyForms.Form_Editor )
              {
                if ( methodToInvoke_str.Contains ( "Swipe_Right" ) )
                {
                  // On the editor, a right swipe calls getNextKeyboard with false and a left swipe
                  // with true. Other directions are logged but still count as handled.
                  MyForms.Form_Editor.getNextKeyboard ( indent, false );
                }
                else if ( methodToInvoke_str.Contains ( "Swipe_Left" ) )
                {
                  MyForms.Form_Editor.getNextKeyboard ( indent, true );
                }
                else
                {
                  MyDebug.DPrint ( Global.sprintf ( "{0}ignore swipe: {1}",
                      indent, mybm.NamedPtr ) );
                }
                done = true;
              }
              else if ( mybm.myForm is MyForms.Form_Register )
              {
                if ( methodToInvoke_str.Contains ( "Swipe_Right" ) )
                {
                  // On the register form, a right swipe goes back and a left swipe goes next.
                  MyForms.Form_Register.BT_Clk__backBut ( indent );
                }
                else if ( methodToInvoke_str.Contains ( "Swipe_Left" ) )
                {
                  MyForms.Form_Register.BT_Clk__nextBut ( indent );
                }
                else
                {
                  MyDebug.DPrint ( Global.sprintf ( "{0}ignore swipe: {1}",
                      indent, mybm.NamedPtr ) );
                }
                done = true;
              } // if type
            } // if BitMap
          } // if myObject
        } // if bitmap swipe

        // This test is not chained to the branches above, so any string containing the menu dialog
        // name is marked handled even when none of them matched.
        if ( methodToInvoke_str.Contains(MyMenuDialog.kMenuDiagName))
        {
          // not sure if MyMenuDialog has a back_ptr to MyForm, if so we can get rid of this.
          done = true;
        }
      }

      if ( !done )
      {
        // Diagnostic panel and message panel clicks are expected here and are dropped without
        // output.
        if ( methodToInvoke_str.EndsWith ( "__diagPnl" ) ||
            methodToInvoke_str.Contains("PN_Clk__msg"))
        {
          // this kludge to kill some of the expected unknown 
          // return silently
        }
        else
        { // unknown methodToInvoke, should be no-op
          // Any other unhandled string is reported through MyDebug.DPrint five times in a row.
          for ( int ii = 0; ii < 5; ii++ )
          {
            MyDebug.DPrint ( Global.sprintf ( "{0}Unknown methodToInvoke_str: {1}",
                indent, methodToInvoke_str ), false );
          }
        }
      }
    } // callEventMethod_synced
  } // class MyEvent
} // namespace FenvaTra
