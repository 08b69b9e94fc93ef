/*
 * Handles clicks for the monitor form. Click_Handler receives a string built as "Form_Monitor_", a
 * two-letter kind such as BT, LV, PN or LB, "_Clk__" and a control name, and dispatches it to a
 * static handler. Button handlers forward to shared helpers, passing the singleton's theType so
 * the helper knows which form acted. Many panel handlers are empty, so clicks on those panels are
 * consumed without effect.
 */
using DebugStuff;
using System.Windows.Forms;


namespace FenvaTra
{
  public partial class MyForms
  {
    public partial class Form_Monitor : MyFormType
    {
      public static void BT_Clk__connectedBut(string indent)
      {
        // Unlike the other handlers, this one ignores the incoming indent and passes a fresh one
        // from MyDebug.GetIndent.
        doConnectedButton(MyDebug.GetIndent("BT_Clk__connectedBut"), _this_.theType);
      }
      public static void BT_Clk__homeBut(string indent)
      {
        // Does not navigate directly. It hands APP.addMyToDo an eOpenHomePage item tagged with the
        // form type and the handler name.
        APP.addMyToDo(indent, APP.eToDo.eOpenHomePage, _this_.theType, "BT_Clk__homeBut");
      }
      public static void BT_Clk__statusBut(string indent)
      {
        // The status button only requests the server states; this handler does no other work.
        getServerStates(indent);
      }
      public static void PN_Clk__headerPnl(string indent)
      {
        // A click on the header panel clears the selection in every list through the singleton's
        // clearListSelections.
        _this_.clearListSelections(indent);
      }
      public static void PN_Clk__contentPnl(string indent)
      {
      }

      public static void PN_Clk__groupsListPnl(string indent)
      {
      }
      public static void PN_Clk__groupsPnl(string indent)
      {
      }
      public static void PN_Clk__contactsPnl(string indent)
      {
      }
      public static void PN_Clk__contactsListPnl(string indent)
      {
      }
      public static void PN_Clk__iconWait(string indent)
      {
      }
      public static void BT_Clk__backBut(string indent)
      {
        doBackButton(indent, _this_.theType);
      }
      public static void BT_Clk__hamburgerBut(string indent)
      {
        doHamburgerButton(indent, _this_.theType);

      }
      public static void PN_Clk__waitPnl(string indent)
      {
      }
      public static void PN_Clk__msgIcon(string indent)
      {
      }
      public static void PN_Clk__msgPnl(string indent)
      {
      }
      /// <summary>
      /// Returns true for every string it recognizes, including the two label cases that do
      /// nothing. Only unmatched strings fall to the default case and return false, which tells the
      /// caller the click was not handled here.
      /// </summary>
      public override bool Click_Handler(string indent, string method_str)
      {
        bool retVal = true;
        MyDebug.DPrint(Global.sprintf("{0} method_str:  {1}  ", indent, method_str));
        switch (method_str)
        {
          case "Form_Monitor_BT_Clk__backBut": BT_Clk__backBut(indent); break;
          // The forward button bypasses any local handler and goes straight to
          // MyForms.doForwardButton.
          case "Form_Monitor_BT_Clk__forwardBut": MyForms.doForwardButton(indent); break;

          case "Form_Monitor_BT_Clk__connectedBut": BT_Clk__connectedBut(indent); break;
          case "Form_Monitor_BT_Clk__hamburgerBut": BT_Clk__hamburgerBut(indent); break;
          case "Form_Monitor_BT_Clk__homeBut": BT_Clk__homeBut(indent); break;
          case "Form_Monitor_BT_Clk__statusBut": BT_Clk__statusBut(indent); break;
          case "Form_Monitor_BT_Clk__openPickerBut": BT_Clk__openPickerBut(indent); break;

          case "Form_Monitor_LV_Clk__contactList": LV_Clk__contactList(indent); break;
          case "Form_Monitor_LV_Clk__groupsList": LV_Clk__groupsList(indent); break;

          case "Form_Monitor_PN_Clk__contactsListPnl": PN_Clk__contactsListPnl(indent); break;
          case "Form_Monitor_PN_Clk__contactsPnl": PN_Clk__contactsPnl(indent); break;
          case "Form_Monitor_PN_Clk__contentPnl": PN_Clk__contentPnl(indent); break;
          case "Form_Monitor_PN_Clk__headerPnl": PN_Clk__headerPnl(indent); break;
          case "Form_Monitor_PN_Clk__iconPanel": PN_Clk__iconPanel(indent); break;
          case "Form_Monitor_PN_Clk__mainPnl": PN_Clk__mainPnl(indent); break;
          case "Form_Monitor_PN_Clk__groupsListPnl": PN_Clk__groupsListPnl(indent); break;
          case "Form_Monitor_PN_Clk__groupsPnl": PN_Clk__groupsPnl(indent); break;

          // Label clicks are accepted and return true without any action.
          case "Form_Monitor_LB_Clk__groupsLbl": break; // information label does not require action
          case "Form_Monitor_LB_Clk__contactsLbl": break; // information label does not require action

          default: retVal = false; break;
        }
        return retVal;
      }
    }
  }
}
