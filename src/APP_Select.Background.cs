/*
 * Background helpers for the static APP class: they write wait messages into the labels of the top
 * form, keep a lazily created refresh list and a one-second timer, drive keyboard navigation of
 * the visible top menu, and dispatch queued to-do items. BG__HandleToDoTasks takes at most one
 * item from BG__ToDoSync_FIFO per call. The keyboard-initialisation stages chain by queuing the
 * next stage, so they run over successive calls. HandleToDoTasks sends a keystroke to the globally
 * selected text box only when that box belongs to one of the text-box controls passed in.
 * menuControl acts only while the current top menu is visible.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Security.Principal;
using System.Timers;
using MathNet.Numerics;
using static FenvaTra.Dynamics;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;
using static FenvaTra.MyKeyboard;
using static FenvaTra.MyForms;
using static FenvaTra.Entity;

namespace FenvaTra
{
    public static partial class APP
    {
        #region background misc stuff

        /// <summary>
        /// Picks one of four message labels of the top form by whichMsg % 4: remainders 1, 2 and 3
        /// go to labels 1 to 3, and remainder 0 goes to label 4. So whichMsg 5 writes label 1 and 8
        /// writes label 4. A negative whichMsg gives a negative remainder in C# (-1 % 4 is -1),
        /// which falls to default and changes no label.
        /// </summary>
        public static void UpdateWaitingMsg(string indent, int whichMsg, string newMsg)
        {
            // With no open form there is nothing to update, so the message only goes to the debug
            // log.
            var elem = MyForms.getTopInstance(indent);
            if (elem!=null)
            {
                DPrint($"{indent}{elem.NamedPtr}  {newMsg}");
                switch (whichMsg % 4)
                {
                    case 1:
                        elem._myMsgLbl_1.myText = newMsg;
                        break;
                    case 2:
                        elem._myMsgLbl_2.myText = newMsg;
                        break;
                    case 3:
                        elem._myMsgLbl_3.myText = newMsg;
                        break;
                    case 0:
                        elem._myMsgLbl_4.myText = newMsg;
                        break;
                    default:
                        break;
                }
            } else
                DPrint($"{indent}no form open?????");
        }

        #region refreshTimer
        /// <summary>
        /// Backing field for RefreshList; the getter creates the list on first access, so Add and
        /// Remove never run against null.
        /// </summary>
        static MyLinkedList<MyDialogBase> ___RefreshList = null;
        static MyLinkedList<MyDialogBase> RefreshList
        {
            get
            {
                if (___RefreshList == null)
                    ___RefreshList = new MyLinkedList<MyDialogBase>("");

                return ___RefreshList;
            }
        }
        /// <summary>
        /// Registration only adds or removes the dialog in RefreshList; nothing here reads the
        /// list.
        /// </summary>
        public static void addRefreshTimer(string indent, MyDialogBase diag) => RefreshList.Add(diag);
        public static void removeRefreshTimer(string indent, MyDialogBase diag) => RefreshList.Remove(diag);


        #endregion

        #region myProgTimer
        /// <summary>
        /// Backing field for myProgTimer; the getter creates it with a 1000 ms interval the first
        /// time it is read.
        /// </summary>
        private static System.Timers.Timer ___myProgTimer = null;
        public static System.Timers.Timer myProgTimer
        {
            get
            {
                if (___myProgTimer == null)
                    ___myProgTimer = new System.Timers.Timer(1000);

                return ___myProgTimer;
            }

        }
        /// <summary>
        /// Reading myProgTimer creates the timer if needed, so this stops the existing or newly
        /// made timer.
        /// </summary>
        public static void killProgTimer() { if (myProgTimer != null) myProgTimer.Stop(); }
        /// <summary>
        /// Tick handler; it only writes a banner line to the debug output.
        /// </summary>
        static void MyProgTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            DPrint_Output($" ============= MyProgTimer_Elapsed ==================================================================");
        }

        /// <summary>
        /// Stops the timer, attaches MyProgTimer_Elapsed and restarts it. Each call adds another
        /// subscription, so after n calls the banner prints n times per tick.
        /// </summary>
        public static void BackgroundMethod(string indent)
        {
            killProgTimer();
            myProgTimer.Elapsed += new ElapsedEventHandler(MyProgTimer_Elapsed);
            myProgTimer.Start();
        }

        #endregion

        #endregion

        /// <summary>
        /// checks whether the current top menu of the top form is visible
        /// </summary>
        public static bool isCheckTopForMenu(string indent, out MyFormType top)
        {
            /*
             * first we need to know which of several possible menus is "top" and
             * whether it is already visible.
             * 
             * this method is only to be called for menu operations
             */

            top = MyForms.getTopInstance("");
            // The out parameter is assigned before this check, so callers get the top form, or
            // null, even when the result is false.
            if (top == null) return false;

            // CurrentTopMenu chooses which menu counts as top; the result is true only if that
            // menu exists and its dialog is visible.
            var menuStruct = CurrentTopMenu(indent);
            if (menuStruct != null && menuStruct.isMyDiagVisible())
                return true;

            return false;
        }


        /// <summary>
        /// Routes one navigation key to the visible top menu. It returns true as soon as such a
        /// menu exists, whatever the key. Because retVal is set before the switch and the catch
        /// does not reset it, an exception during the action still returns true.
        /// </summary>
        public static bool menuControl(string indent, eToDo todo)
        {
            bool retVal = false;
            try
            {
                var menuStruct = CurrentTopMenu(indent);
                if (menuStruct != null && menuStruct.isMyDiagVisible())
                {
                    retVal = true;

                    // Dumps the whole menu state to the debug log before each action, so the log
                    // shows the state the key acted on.
                    MyMenuItem.DumpAll_menus(indent);

                    switch (todo)
                    {
                        case eToDo.eButton_Up:
                            #region user clicks up
                            {
                                // Up and Down each delegate to MyMenuDialog with the current menu
                                // structure.
                                MyMenuDialog.getNext_MMI_Up(indent, menuStruct);
                            }
                            #endregion
                            break;
                        case eToDo.eButton_Down:
                            #region down
                            {
                                MyMenuDialog.getNext_MMI_Down(indent, menuStruct);
                            }
                            #endregion
                            break;
                        case eToDo.eButton_Left:
                            #region left
                            {
                                // Left calls turnOffDeepest on the menu structure.
                                MyMenuDialog.turnOffDeepest(indent, menuStruct);
                            }
                            #endregion
                            break;
                        case eToDo.eButton_Right:
                            #region right
                            {
                                // Right reacts only when the deepest selected item has a submenu.
                                // Items without one, or no item at all, leave the menu unchanged
                                // apart from the final refresh.
                                var mySelMI = MyMenuDialog.getDeepestItem(indent, menuStruct, out var mmd);

                                if (mySelMI != null)
                                {
                                    if (mySelMI.hasSubMenu)
                                    {
                                        //need to open its submenu, which is controlled by onUp
                                        mySelMI.myMethod.onUp.Invoke(mySelMI);

                                        // After onUp has opened the submenu, its first button is
                                        // highlighted and redrawn. First() throws on an empty
                                        // button stack; the outer catch logs that.
                                        var mmd2 = mySelMI.mySubMenuDiag;
                                        var firstMMI = mmd2._myStackOfButtons.First();
                                        mmd2.itemHighlighted = firstMMI;
                                        mmd2.refreshMe_BM(indent);
                                    }
                                }
                            }
                            #endregion
                            break;

                        // Enter and Space share one path: they invoke the item's onUp, pass the
                        // returned key behaviour to ProcessKeyBehaviorRet, then redraw the item.
                        case eToDo.eButton_Enter:
                        case eToDo.eButton_Space:
                            #region space or enter = either "click" or "menu_close"
                            {
                                DebugStuff.MyDebug.DPrint_whereFrom($"{indent} ");
                                var mySelMI = MyMenuDialog.getDeepestItem(indent, menuStruct, out var mmd);

                                if (mySelMI != null)
                                {
                                    var kb = mySelMI.myMethod.onUp.Invoke(mySelMI);
                                    ProcessKeyBehaviorRet(indent, kb);

                                    mySelMI.refreshMe_BM(indent);
                                }
                            }
                            #endregion
                            break;
                        default:
                            break;
                    }

                    // The top form is redrawn after every key handled here, including keys that
                    // fall to default.
                    MyForms.getTopInstance(indent)?.refreshMe(indent);

                }

            }
            catch (Exception e) { DumpException(e); }

            return retVal;

        }


        #region HandleToDoTasks
        /// <summary>
        /// Runs MiscTasks_background on every call, even when the queue is empty. It then returns
        /// false for an empty queue. Otherwise it processes one dequeued item and returns true, or
        /// false if that item's handler threw.
        /// </summary>
        public static bool BG__HandleToDoTasks()
        {
            bool retVal = false;

            MiscTasks_background();

            if (BG__ToDoSync_FIFO.Count == 0)
                return retVal;

            string indent_long;
            string indent_short;

            bool bDoOutp = true;

            // Only one item is taken per call; the rest wait for later calls.
            var td = BG__ToDoSync_FIFO.Dequeue();
            indent_short = td._myIndent;
            indent_long = td.namedPtr + ": ";
            // Items of kind eDoNothing are processed without the start and done banners.
            if (bDoOutp && td._myBG__ToDo != eBG__ToDo.eDoNothing)
                DPrint($"{indent_long}Process BG__HandleToDoTasks =======  {td.ToString()} ==============================================================================="
                        , false
                        );

            retVal = true;
            try
            {
                switch (td._myBG__ToDo)
                {

                    // Keyboard setup is split into stages Init_Keyboards, then 0, 1, 2 and 3. Each
                    // stage queues the next, so one stage runs per call in that order.
                    case APP.eBG__ToDo.eInit_Keyboards:
                        Init_Keyboards(indent_long);
                        addMyToDo(indent_long, eBG__ToDo.eInit_Keyboards0);
                        break;

                    case APP.eBG__ToDo.eInit_Keyboards0:
                        Init_Keyboards0(indent_long);
                        addMyToDo(indent_long, eBG__ToDo.eInit_Keyboards1);
                        break;

                    case APP.eBG__ToDo.eInit_Keyboards1:
                        Init_Keyboards1(indent_long);
                        addMyToDo(indent_long, eBG__ToDo.eInit_Keyboards2);
                        break;

                    case APP.eBG__ToDo.eInit_Keyboards2:
                        Init_Keyboards2(indent_long);
                        addMyToDo(indent_long, eBG__ToDo.eInit_Keyboards3);
                        break;

                    case APP.eBG__ToDo.eInit_Keyboards3:
                        Init_Keyboards3(indent_long);
                        // The last keyboard stage queues UI start-up, which uses the eToDo enum
                        // rather than eBG__ToDo.
                        addMyToDo(indent_long, eToDo.eUI_Init_start);
                        break;

                    case APP.eBG__ToDo.eSync_Cloud:
                        // Sync_Cloud_Complete is set only after UpdateCloudFileList returns. If it
                        // throws, the flag keeps its old value and the exception is logged.
                        getFilePicker(indent_long).UpdateCloudFileList(indent_long + "eUpdateCldDir: ");

                        Sync_Cloud_Complete = true;

                        break;

                    // A ping does nothing, but it still counts as a processed item and returns
                    // true.
                    case APP.eBG__ToDo.eBackground_Ping:
                        break;

                    default:
                        break;

                }
            }
            catch (Exception e) { DumpException(e); retVal = false; }


            // The done banner is printed after an exception too, because the catch does not return
            // early.
            if (bDoOutp && td._myBG__ToDo != eBG__ToDo.eDoNothing)
                DPrint($"{indent_long}   Done ===========================  {td.ToString()} ==============================================================================="
                        , false
                        );

            return retVal;

        }
        /// <summary>
        /// Applies a keystroke or edit command to Selected_MyTextBox. It does so only when that box
        /// is the first child of the view stack of one of tb0 to tb7; null optional boxes drop out
        /// through the ?. chains. The result is true only for the insert, cursor-movement, delete
        /// and paste cases.
        /// </summary>
        public static bool HandleToDoTasks(string indent
                , MyToDo td, MyFormType __this__
                , MyControl_TextBox tb0
                , MyControl_TextBox tb1 = null, MyControl_TextBox tb2 = null, MyControl_TextBox tb3 = null
                , MyControl_TextBox tb4 = null, MyControl_TextBox tb5 = null, MyControl_TextBox tb6 = null, MyControl_TextBox tb7 = null
                )
        {
            bool retVal = false;

            // With neither a selected text box nor a selected comment there is nothing to act on,
            // so the result is false.
            if (Selected_MyTextBox == null && Selected_MyComment == null)
            {
                DPrint_eyeCatcher($"{indent}   APP.Selected_MyTextBox == null  ");
                return retVal;
            }
            else if ((Selected_MyTextBox != null && Selected_MyTextBox == tb0?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb1?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb2?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb3?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb4?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb5?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb6?.getMyVS()?.ChildFirst())
                || (Selected_MyTextBox != null && Selected_MyTextBox == tb7?.getMyVS()?.ChildFirst())
                )
            {
                // When only Selected_MyComment is set, every term above needs Selected_MyTextBox
                // to be non-null, so control reaches the else branch and logs that the box is not
                // selected.
                var todo = td._myToDo;
                switch (todo)
                {
                    // Any keyboard that is already shown is turned off before the one numbered by
                    // td._myInt is turned on.
                    case eToDo.eOpenKeyboard:
                        Keyboard_Off(indent);
                        Keyboard_On(td._myInt);
                        break;

                    // Escape goes two levels up, from the text box to its view stack and then to
                    // that stack's view stack. It clears selection recursively there and refreshes
                    // that outer stack. The result stays false.
                    case eToDo.eButton_Escape:
                        var parent = Selected_MyTextBox.Get_myView_Stk();
                        var stk = parent?.Get_myView_Stk();
                        stk?.ForceClrIsSelected_recur(indent, null);
                        RefreshMe(indent, parent?.Get_myView_Stk());
                        break;

                    case eToDo.eButton_Ctrl_A:
                        //select all in the view of the selected textbox
                        void SelectAllInView()
                        {
                            parent = Selected_MyTextBox.Get_myView_Stk();
                            stk = parent?.Get_myView_Stk();
                            stk?.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                            RefreshMe(indent, parent?.Get_myView_Stk());
                        }

                        SelectAllInView();
                        break;

                    // Copy joins the ASCII_Math of the selected children in text-stack order. For
                    // example, children x, + and 1 with + and 1 selected copy "+1". If nothing is
                    // selected, or the box text is not valid, the whole string from GetMyString is
                    // copied instead.
                    case eToDo.eButton_Ctrl_C:
                        {
                            var tb = Selected_MyTextBox.myControl_TextBox;
                            if (tb == null)
                                break;

                            var myString = "";
                            var tbMyText = tb.myText;
                            if (isValid(tbMyText))
                            {
                                var textStack = tb.getTextStack();
                                if (textStack != null)
                                {
                                    foreach (var myp in textStack.ChildList())
                                        if (myp.isSelected)
                                            myString += myp.ASCII_Math;
                                }
                            }
                            if (!isValid(myString))
                                myString = Selected_MyTextBox.GetMyString();

                            Set_SysClipboard(indent, myString);
                        }
                        break;

                    case eToDo.eButton_Ctrl_V:
                        {
                            // Paste converts the clipboard text to XML with ParseWords_toXml
                            // before inserting it. The ?. lets a null parse result pass to the
                            // insert unchanged.
                            var myString = Get_SysClipboard(indent);
                            var parmString = ParseWords_toXml(indent, myString);
                            // Drops an mo element holding a single space when it comes right
                            // before a closing mrow_wrapper.
                            parmString = parmString?.Replace(@"<mo> </mo></mrow_wrapper>", @"</mrow_wrapper>");

                            DPrint($"{indent}Insert from clipboard  '{myString}'");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, parmString);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_LeftParen:
                        {
                            // Each bracket or operator key builds a fresh node from its Entity
                            // constant and inserts it at the selected box.
                            var myNode = MyNode.FromEntity_Node(Entity.lpar, "");
                            DPrint($"{indent}Insert the lpar");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_Minus:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.minus, "");
                            DPrint($"{indent}Insert the lpar");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_LeftBrack:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.lbrack, "");
                            DPrint($"{indent}Insert the lbrack");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_LeftBrace:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.lbrace, "");
                            DPrint($"{indent}Insert the lbrace");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_Caret:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.topHat, "");
                            DPrint($"{indent}Insert the caret");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_Slash:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.fracsl, "");
                            DPrint($"{indent}Insert the forward slash");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_Underscore:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.UnderScr, "");
                            DPrint($"{indent}Insert the underscore");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;

                    case eToDo.eButton_Space:
                        {
                            var myNode = MyNode.FromEntity_Node(Entity.Space, "");
                            DPrint($"{indent}Insert the space");
                            Selected_MyTextBox.HandleKeystroke_Insert(indent, myNode);
                            retVal = true;
                        }
                        break;
                    // A plain character arrives already built in td._myBase and is inserted as it
                    // is.
                    case eToDo.eButton_Char:
                        Selected_MyTextBox.HandleKeystroke_Insert(indent, td._myBase);
                        retVal = true;
                        break;

                    // The boolean passed to the cursor handlers is true for the shifted key and
                    // false for the plain one.
                    case eToDo.eButton_Left_Shifted:
                        Selected_MyTextBox.HandleKeystroke_Left(indent, true);
                        retVal = true;
                        break;

                    case eToDo.eButton_Left:
                        Selected_MyTextBox.HandleKeystroke_Left(indent, false);
                        retVal = true;
                        break;

                    case eToDo.eButton_Right_Shifted:
                        Selected_MyTextBox.HandleKeystroke_Right(indent, true);
                        retVal = true;
                        break;

                    case eToDo.eButton_Right:
                        Selected_MyTextBox.HandleKeystroke_Right(indent, false);
                        retVal = true;
                        break;

                    case eToDo.eButton_BackSpace:
                        Selected_MyTextBox.HandleKeystroke_BackSpace(indent);
                        retVal = true;
                        break;

                    case eToDo.eButton_Delete:
                        Selected_MyTextBox.HandleKeystroke_Delete(indent);
                        retVal = true;
                        break;

                    // Shift+Delete calls the same handler as Delete.
                    case eToDo.eButton_Shift_Delete:
                        Selected_MyTextBox.HandleKeystroke_Delete(indent);
                        retVal = true;
                        break;

                    case eToDo.eButton_Shift_Home:
                        Selected_MyTextBox.HandleKeystroke_Home(indent, true);
                        retVal = true;
                        break;

                    case eToDo.eButton_Home:
                        Selected_MyTextBox.HandleKeystroke_Home(indent, false);
                        retVal = true;
                        break;

                    case eToDo.eButton_Shift_End:
                        Selected_MyTextBox.HandleKeystroke_End(indent, true);
                        retVal = true;
                        break;

                    case eToDo.eButton_End:
                        Selected_MyTextBox.HandleKeystroke_End(indent, false);
                        retVal = true;
                        break;

                    // The keys from here to default are accepted but do nothing, so the method
                    // returns false for them.
                    case eToDo.eButton_Up:
                        break;
                    case eToDo.eButton_Down:
                        break;
                    case eToDo.eButton_Up_Shifted:
                        break;
                    case eToDo.eButton_Down_Shifted:
                        break;
                    case eToDo.eButton_Enter_Shifted:
                        break;
                    case eToDo.eButton_Enter:
                        break;
                    case eToDo.eButton_Connect_Start:
                        break;
                    case eToDo.eButton_Connect:
                        break;
                    case eToDo.eButton_Connect_verify:
                        break;
                    case eToDo.eButton_Question:
                        break;
                    case eToDo.eButton_Ctrl_Tab:
                        break;
                    case eToDo.eButton_Ctrl_End:
                        break;
                    case eToDo.eButton_Ctrl_Home:
                        break;
                    case eToDo.eButton_Ctrl_Shift_S:
                        break;
                    case eToDo.eButton_Ctrl_K:
                        break;
                    case eToDo.eButton_Ctrl_D:
                        break;
                    case eToDo.eButton_Ctrl_M:
                        break;
                    case eToDo.eButton_Ctrl_N:
                        break;
                    case eToDo.eButton_Ctrl_R:
                        break;
                    case eToDo.eButton_Ctrl_Shifted_S:
                        break;
                    case eToDo.eButton_Ctrl_S:
                        break;
                    default:
                        break;
                }

            }
            else
                DPrint_eyeCatcher($"{indent}   our textBox's NOT selected:  {Dynamics.NamedPtr(td._myBase)}");

            // Reaching this line without entering a handled case leaves retVal false.
            return retVal;
        }


        #endregion

    }

}
