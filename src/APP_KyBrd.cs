/*
 * Gathers app-wide helpers on the static APP class: turning the on-screen keyboard off and sizing
 * its keys to the device, turning typed characters into math nodes, speaking text aloud, closing
 * every menu and popup, wrapping message boxes into queued to-do items, and a long family of null,
 * empty and range checks. Much of it works through static state held elsewhere: the keyboard list
 * and current index on MyKeyboard, the top form instance from MyForms, and lastControl for speech.
 * A typed node is either queued to combine with the active node or offered through the
 * drag-and-drop op menu. The SendMsgBox overloads collect their lines into a list and queue it
 * with addMyToDo as an eSendErrMsg item, and doSendMsgBox_synced opens such a list on the top
 * form. Menu closing hides each menu with refresh suppressed and then refreshes the top form at
 * most once at the end.
 */
using System;
using System.Collections.Generic;

using DebugStuff;
using TMA_Cloud;
using static TMA_Cloud.CloudML;


// ==================================================
namespace FenvaTra
{
    public static partial class APP
    {
        #region Keyboard - - - - - - - - - - - - - - - - - - - - - - - - -

        //----------------------------------------------------------
        public static int Keyboard_Off( string indent )
        {
            // Returns -1 when no keyboards exist at all. Otherwise it returns the index that was
            // current before the call, which is also -1 when no keyboard was shown, so a caller
            // can keep the result and restore that keyboard later.
            if (MyKeyboard.List_Kybrds == null || MyKeyboard.List_Kybrds.Count == 0)
                return -1;

            // Editor shift state is cleared before the keyboard check, so it is reset even when no
            // keyboard is currently shown.
            MyForms.Form_Editor.ClearDoShift(indent);

            int old_CurKybrd_Index = MyKeyboard.CurKybrd_Index;
            if (MyKeyboard.CurKybrd_Index != -1)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}CurrentKeyboard: {1}      {2}", indent, MyKeyboard.CurKybrd_Index, MyForms.getTopInstance(indent)?.NamedPtr));
                MyDebug.DoAssert(MyKeyboard.CurKybrd_Index < MyKeyboard.List_Kybrds.Count,
                                        Global.sprintf(indent + "{0} index too high, only have {1} keyboard indexes ", MyKeyboard.CurKybrd_Index, MyKeyboard.List_Kybrds.Count - 1));

                // Order matters: the keyboard removes itself while its index is still valid, then
                // CurrentKeyboard is cleared, the index is saved in Last_CurKybrd_Index for a
                // later restore, and only then set to -1 so later calls see no keyboard. Finally
                // the top form is told the keyboard is off and redrawn.
                MyKeyboard.List_Kybrds[MyKeyboard.CurKybrd_Index].RemoveMe(indent);
                CurrentKeyboard = null;
                MyKeyboard.Last_CurKybrd_Index = MyKeyboard.CurKybrd_Index;
                MyKeyboard.CurKybrd_Index = -1;
                MyForms.getTopInstance(indent).SetKeyboard(indent, false);
                MyForms.getTopInstance(indent)?.refreshMe(indent);
            }
            return old_CurKybrd_Index;
        }
        //----------------------------------------------------------
        public static bool SetupKeyboardSizes()
        {
            string indent = MyDebug.GetIndent();

            // The shorter device side is used, so the key width fits whichever way the device is
            // turned.
            isSmallDevice(out int deviceW, out int deviceH, out bool isLandscape);
            int AvailWidth = Math.Min(deviceW, deviceH);
            // Key width is the available width minus numberKeysAccross + 2 margins, divided by the
            // key count with integer division. Example: 800 pixels, a margin of 4 and 10 keys give
            // (800 - 4 * 12) / 10 = 752 / 10 = 75.
            int gkw = ((AvailWidth - SysConst.kDefLayout_Key_Margin_X * (MyKeyboard.numberKeysAccross + 2))) / MyKeyboard.numberKeysAccross;
            // The width is only ever lowered here: when the computed width reaches the default,
            // isSmallKeyboard and UseKey_Width keep their prior values. The method returns true on
            // every path.
            if (gkw < SysConst.kDefLayout_Key_Width)
            {
                SysConst.isSmallKeyboard = true;
                SysConst.UseKey_Width = gkw;
            }
            MyDebug.DPrint(Global.sprintf("{0}SysConst.UseKey_Width {1}    ", indent, SysConst.UseKey_Width));
            return true;
        }
        //--------------------------------------------
        public static void CheckPhysicalKybrd()
        {
            // Queries WMI for the names of Win32_Keyboard devices and prints each name that is not
            // empty to the debug output; nothing is stored or returned.
            System.Management.ManagementObjectSearcher objSearcher = new System.Management.ManagementObjectSearcher("Select Name from Win32_Keyboard");
            foreach (System.Management.ManagementObject devID in objSearcher.Get())
            {
                if (! devID.GetPropertyValue("Name").Equals(""))
                    MyDebug.DPrint(Global.sprintf("KB Name: {0}", devID.GetPropertyValue("Name")));
            }
        }
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        #endregion Keyboard
        // --------------------------------------------------
        #region Touch and Key ------------------------------
        // ==================================
        private static MyQueue<TouchInfo> ___Touch_FIFO;
        /// <summary>
        /// The queue is created on the first read of this property and the same instance is
        /// returned on every later read.
        /// </summary>
        public static MyQueue<TouchInfo> Touch_FIFO
        {
            get
            {
                if (___Touch_FIFO == null)
                    ___Touch_FIFO = new MyQueue<TouchInfo>();
                return ___Touch_FIFO;
            }
        }
        //--------------------------------------------------        
        public static void myKeyPress(string indent, char c, bool shift = false, bool ctrl = false, bool alt = false)
        {
            // In the editor, with a cell or drawing selected, a typed hyphen becomes the minus
            // sign (the minus entity, as the minus key inserts) before it is turned into a math node.
            if (c == '-' && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
                if (Selected_Cell != null || Selected_Drawing != null)
                    c = '−';

            // The character is split into operator text (mo) or identifier/number text (mi_mn),
            // wrapped into markup by CreateXml, and parsed into a node by MakeFromXml.
            MyXml.char2_mo_mi_mn(c.ToString(), out string mo, out string mi_mn, out bool isLowerCase);
            string xml = ML.CreateXml(mo, mi_mn, "");
            bool didSomething = false;
            MyBase NODE = ML.MakeFromXml(indent, xml, false, null, ref didSomething);
            // A null node means the character could not be turned into a node; it is logged and
            // nothing is inserted.
            if (NODE != null)
                myKeyPress(indent, NODE);
            else
            {
                MyDebug.DPrint(Global.sprintf("{0} invalid character: '{1}'", indent, c));
                MyBase NODE2 = ML.MakeFromXml(indent, xml, false, null, ref didSomething);     // turn off debugging to see failure
            }
        }
        //--------------------------------------------------
        /// <summary>
        /// The typed node, from a key of the physical keyboard or of the on-screen one.
        /// </summary>
        public static void myKeyPress(string indent, MyBase NODE)
        {
            // With an active node, the typed node is queued as an eButton_Char to-do so it is
            // combined into that node. Without one, the op menu is offered on the topmost page at
            // the default point, with the node's xml as its reason.
            if (ActiveNode != null)
                addMyToDo_combine_char(indent, APP.eToDo.eButton_Char, NODE);

            else
            {
                string s1 = NODE.getXml();

                //----------------------------
                DD__OpMenu_setReason(indent, null, getTopmostMyPage(), new MyPoint(), s1);
                // Only when the op menu actually opens does the drag state move to NeedTarget with
                // an op_menu draggable, so the next touch picks where the typed node goes.
                if (DD__OpMenu_Open(indent, null))
                {
                    DD__setState(indent, eDD__State.NeedTarget);
                    DD__setStateDraggable(indent, eDD__StateDraggable.op_menu);
                }
                //----------------------------
            }
        }
        //--------------------------------------------------        
        public static void myKeyDown(string indent, char c, bool shift, bool ctrl, bool alt)
        {
            // Key-down events are only logged; typing is handled through myKeyPress.
            MyDebug.DPrint(Global.sprintf("{0}  key: {1}   shift: {2}   Alt: {3}   Ctrl: {4}", indent, c, shift, alt, ctrl));
        }
        #endregion Touch and Key
        // ==================================================
        #region Speak
        // ----------------------------------------------------
        private static System.Speech.Synthesis.SpeechSynthesizer ___synthesizer;
        /// <summary>
        /// One synthesizer is created lazily and shared by every Speak call.
        /// </summary>
        public static System.Speech.Synthesis.SpeechSynthesizer synthesizer
        {
            get
            {
                if (___synthesizer == null)
                    ___synthesizer = new System.Speech.Synthesis.SpeechSynthesizer();
                return ___synthesizer;
            }
        }
        //----------------------------------------------------------
        public static void Speak_clear(string indent)
        {
            // Forgetting the last control makes the next Speak for any control speak again,
            // including the one spoken last.
            lastControl = null;
        }
        //----------------------------------------------------------
        public static bool Speak(string indent, string sayThis, object theControl = null)
        {
            bool didSomething = false;
            // Repeats are suppressed per control: text tied to the same control as the previous
            // call is not spoken. Example: Speak(x, "OK", btnA) speaks and returns true, a second
            // call with btnA returns false, a call with btnB speaks, and after Speak_clear btnA
            // speaks again. A null control always speaks.
            if (theControl == null ||
                    !theControl.Equals(lastControl))
            {
                synthesizer.Volume = 100;                       // 0 to 100
                synthesizer.Rate = -2;                          // -10 to 10
                // SpeakAsync returns at once, so the caller is not held up while the text is
                // spoken.
                synthesizer.SpeakAsync(sayThis);
                didSomething = true;
            }
            // A null control leaves lastControl as it was, so a call without a control does not
            // reset repeat suppression.
            if (theControl != null)                             // only continue checking it it is non-zero
                lastControl = theControl;
            return didSomething;
        }
        #endregion Speak
        // ==================================================
        #region Menus - - - - - - - - - - - - - - - - - - - - - - - - - -

        // --------------------------------------------
        public static MenuStruct CurrentTopMenu(string indent)
        {
            // Returns null when there is no top form or the top form has no menu dialog.
            MenuStruct rtn = null;
            MyForms.MyFormType top = MyForms.getTopInstance(indent);
            if (top != null)
            {
                MyMenuDialog topDialog = MyForms.MyFormType.getTopMenuDiag(indent, top);
                rtn = topDialog?.myMenuStruct;
            }
            return rtn;
        }
        /// <summary>
        /// Hides this item's sub-menu dialog and clears its highlight, then walks every item of its
        /// sub-structure; the walk continues into SubStruct even when this item has no sub-menu
        /// dialog. The indent grows per level only for debug output.
        /// </summary>
        private static void MenuDiag_off_recurse(string indent, MyMenuItem md)
        {
            if (md.mySubMenuDiag != null)
            {
                md.mySubMenuDiag.setVisible(indent, false, md.mySubMenuDiag.NamedPtr);
                md.mySubMenuDiag.itemHighlighted = null;
            }
            if (md.SubStruct != null)
                foreach (var x in md.SubStruct.MenuList)
                    MenuDiag_off_recurse(indent + "    ", x);
        }
        /// <summary>
        /// The four wrappers cover each combination of leaving popup dialogs open and skipping the
        /// final refresh.
        /// </summary>
        public static bool AllMenus_Off(string indent) => __AllMenus_Off(indent, false, false);
        public static bool AllMenus_Off_leaveDiags(string indent) => __AllMenus_Off(indent, true, false);
        public static bool AllMenus_Off_leaveDiags_NR(string indent) => __AllMenus_Off(indent, true, true);
        public static bool AllMenus_Off_noRefresh(string indent) => __AllMenus_Off(indent, false, true);
        //--------------------------------------------
        public static bool __AllMenus_Off(string indent, bool leaveDiags, bool no_refresh)
        {
            bool didSomething = false;
            if (Debug_Menus)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} here: ", indent), MyDebug.kNoTrim);

            // Unlocking the font and cell color locks means color menus are not held on their last
            // color once all menus close.
            ColorFontLocked = false;                 // unlock the color menu colors
            ColorCellLocked = false;

            // Each menu is closed with its own refresh suppressed, so the screen is redrawn at
            // most once, at the end, instead of once per open menu.
            bool no_refresh_here = true;
            closeMenu(indent, TopMenu, no_refresh_here);
            closeMenu(indent, TopMenu_BugReport, no_refresh_here);
            closeMenu(indent, TopMenu_Editor, no_refresh_here);
            closeMenu(indent, TopMenu_Enter, no_refresh_here);
            closeMenu(indent, TopMenu_Home, no_refresh_here);
            closeMenu(indent, TopMenu_NewAcct, no_refresh_here);
            closeMenu(indent, TopMenu_Picker, no_refresh_here);
            closeMenu(indent, TopMenu_PickerRecents, no_refresh_here);
            closeMenu(indent, TopMenu_Profile, no_refresh_here);
            closeMenu(indent, TopMenu_Register, no_refresh_here);
            closeMenu(indent, TopMenu_Settings, no_refresh_here);
            closeMenu(indent, TopMenu_Signin, no_refresh_here);
            closeMenu(indent, TopToolTip, no_refresh_here);
            closeMenu(indent, TopSave, no_refresh_here);
            closeMenu(indent, TopPDF_multiPage, no_refresh_here);

            closeMenu(indent, RowColors, no_refresh_here);
            closeMenu(indent, CellColors, no_refresh_here);
            closeMenu(indent, FontColors, no_refresh_here);
            closeMenu(indent, Keyboard, no_refresh_here);
            closeMenu(indent, NoteShapes, no_refresh_here);

            // Popup dialogs are cleared too, visible or not, unless the caller asked to leave them
            // or DD__OPMenu_Cursor is set.
            if (!leaveDiags && !DD__OPMenu_Cursor)             // clear all popup dialogs, even if not visible
                closeDialogsOnEscape(indent);

            // Usualy the last thing to execute, after other actions, to refresh the screen
            if (!no_refresh)
                MyForms.getTopInstance(indent)?.refreshMe(indent);

            return didSomething;
        }

        //----------------------------------------------------------
        public static void closeMenu(string indent, MenuStruct menu, bool no_refresh = false)
        {
            // Nothing happens for a null menu, a menu without a top dialog, or one that is already
            // hidden, so closing a closed menu costs little and never triggers a refresh.
            if (menu != null && menu.MenuList_TopDialog != null)
                if (menu.MenuList_TopDialog.isVisible())
                {
                    menu.MenuList_TopDialog.setVisible(indent, false);
                    menu.MenuList_TopDialog.itemHighlighted = null;
                    // Every item's sub-menus are hidden recursively, so no nested dialog stays
                    // visible after its parent closes.
                    foreach (var x in menu.MenuList)
                        MenuDiag_off_recurse(indent, x);

                    if (!no_refresh)
                        MyForms.getTopInstance(indent)?.refreshMe(indent);
                }
        }

        //--------------------------------------------
        public static eKeyBehavior DoNothing(object o)
        {
            // A key-behavior callback whose result is always DoNothing, for keys that should have
            // no effect.
            return eKeyBehavior.DoNothing;
        }

        #endregion Menus - - - - - - - - - - - - - - - - - - - - - - -
        #region Check for Server - - - - - - - - - - - - - - - - - - -
        //--------------------------------------------
        public static bool isConnected()
        {
            // Reports the cloud user connection state as given by xCloud.isConnected_User.
            bool connected = (TMA_Cloud.xCloud.isConnected_User());
            return connected;
        }
        //--------------------------------------------
        public static bool notConnected(string indent, string msg1, string msg2 = "", string msg3 = "", string msg4 = "")
        {
            bool ret = false;
            // Returns true when not connected, after queuing an OK box, so a caller can write if
            // (notConnected(...)) return. The unused message defaults are "" rather than null, so
            // they are still added as lines of the box.
            if (!(TMA_Cloud.xCloud.isConnected_User()))
            {
                SendMsgBox_OK(indent, msg1, msg2, msg3, msg4, MyForms.MyFormType.myDoNothing_OK);
                ret = true;
            }

            return ret;
        }      // End of notConnected
        #endregion Check for Server - - - - - - - - - - - - - - - - -
        #region Send Msg Box - - - - - - - - - - - - - - - - - - - - -
        //--------------------------------------------
        public static bool defaultMsg_OK(string indent)
        {
            // Default OK callback: does nothing and returns true; it is substituted whenever a
            // caller passes no onOK.
            return true;
        }
        //--------------------------------------------
        public static bool defaultMsg_GoToSignin(string indent)
        {
            // The sign-in dialog is queued as a to-do rather than opened inside the message box
            // callback.
            APP.addMyToDo(indent, APP.eToDo.eSigninDiag_atOpen);
            return true;
        }
        //--------------------------------------------
        public static void SendMsgBox_OK_Cancel(string indent, MyForms.MyErrorMsgs msgs, Func<string, bool> onOK = null, Func<string, bool> onCancel = null)
        {
            // The caller's location is captured here, before the to-do is queued, so the box
            // records where it was requested rather than where the to-do queue later runs it.
            MyDebug.DPrint_whereFrom(Global.sprintf(indent + "'{0}'", msgs.ToString()), false);
            string whereFrom = MyDebug.getWhereFrom("", false);    // record where we came from before further processing

            //===============================
            addMyToDo(indent, eToDo.eSendErrMsg, msgs.myMsgs, onOK, onCancel, whereFrom);
        }
        //--------------------------------------------
        public static void SendMsgBox_Startup(string indent)
        {
            // The top form is used without a null check, so a top form must exist when this is
            // called.
            MyForms.MyFormType top;
            top = MyForms.getTopInstance(indent);
            top.TurnMsg_Startup(indent);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str)
        {
            // The OK-only overloads pass myDoNothing_OK, no cancel callback, and null for the
            // lines they do not take; nulls are dropped when the list is built.
            SendMsgBox_OK_Cancel(indent, str, null, null, null, MyForms.MyFormType.myDoNothing_OK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, string str1)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, null, null, MyForms.MyFormType.myDoNothing_OK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, string str1, string str2)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, str2, null, MyForms.MyFormType.myDoNothing_OK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, string str1, string str2, string str3)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, str2, str3, MyForms.MyFormType.myDoNothing_OK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, Func<string, bool> onOK)
        {
            // These overloads take the caller's onOK but still pass no cancel callback.
            SendMsgBox_OK_Cancel(indent, str, null, null, null, onOK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, string str1, Func<string, bool> onOK)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, null, null, onOK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, string str1, string str2, Func<string, bool> onOK)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, str2, null, onOK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK(string indent, string str, string str1, string str2, string str3, Func<string, bool> onOK)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, str2, str3, onOK, null);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK_Cancel(string indent, string str, Func<string, bool> onOK, Func<string, bool> onCancel)
        {
            // The OK/Cancel overloads fill the lines they do not take with null and pass both
            // callbacks through.
            SendMsgBox_OK_Cancel(indent, str, null, null, null, onOK, onCancel);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK_Cancel(string indent, string str, string str1, Func<string, bool> onOK, Func<string, bool> onCancel)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, null, null, onOK, onCancel);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK_Cancel(string indent, string str, string str1, string str2, Func<string, bool> onOK, Func<string, bool> onCancel)
        {
            SendMsgBox_OK_Cancel(indent, str, str1, str2, null, onOK, onCancel);
        }
        //--------------------------------------------
        static public void SendMsgBox_OK_Cancel(string indent, string str, string str1, string str2, string str3, Func<string, bool> onOK, Func<string, bool> onCancel)
        {
            MyDebug.DPrint_whereFrom(Global.sprintf(indent + "'{0}', '{1}', '{2}', '{3}' ", str, str1, str2, str3), false);
            // A null onOK is replaced, so the queued item always has an OK callback; onCancel may
            // stay null.
            if (onOK == null)
                onOK = defaultMsg_OK;

            // Add strings, in order, to array list
            MyArrayList<string> arr = new MyArrayList<string>();
            // The first line is always added, even when null, while each later line is added only
            // when non-null, so a null in the middle moves later lines up. Example: ("A", null,
            // "C") gives the list ["A", "C"].
            arr.Add(str);
            if (str1 != null)
                arr.Add(str1);
            if (str2 != null)
                arr.Add(str2);
            if (str3 != null)
                arr.Add(str3);

            string whereFrom = MyDebug.getWhereFrom("", false);    // record where we came from before further processing

            //===============================
            addMyToDo(indent, eToDo.eSendErrMsg, arr, onOK, onCancel, whereFrom);
        }
        //--------------------------------------------
        static public void SendMsgBox_WaitForOK(string indent, string str, string str1 = null, string str2 = null, string str3 = null)        // onCancel is null
        {
            // Builds the line list by the same rule as SendMsgBox_OK_Cancel.
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}  '{1}'  '{2}'  '{3}'  '{4}'", indent, str, str1, str2, str3), false);

            // Add strings, in order, to array list
            MyArrayList<string> arr = new MyArrayList<string>();
            arr.Add(str);
            if (str1 != null)
                arr.Add(str1);
            if (str2 != null)
                arr.Add(str2);
            if (str3 != null)
                arr.Add(str3);

            // Opens the OK box at once through OpenMsgBox_OKBut and then also queues the same
            // lines as an eSendErrMsg to-do with myDoNothing_OK.
            MyForms.OpenMsgBox_OKBut("", arr.ToArray());

            string whereFrom = MyDebug.getWhereFrom("", false);    // record where we came from before further processing
            addMyToDo(indent, eToDo.eSendErrMsg, arr, MyForms.MyFormType.myDoNothing_OK, null, whereFrom);
        }

        //--------------------------------------------
        public static void doSendMsgBox_synced(string indent, MyArrayList<string> list, Func<string, bool> onOk, Func<string, bool> onCancel, string whereFrom)
        {
            // The lines are joined with ", " only for the debug line; a list with no entries
            // leaves the text empty.
            string s1 = "";
            if (isValid(list, 1))
            {
                string comma = "";
                foreach (var x in list)
                {
                    s1 += comma + x;
                    comma = ", ";
                }

            }
            MyDebug.DPrint(Global.sprintf("{0}  {1}               td._whereFrom: {2}", indent, s1, whereFrom));

            MyForms.MyFormType top = MyForms.getTopInstance(indent);
            // The callbacks go straight to the top form's box; the top form is assumed to exist.
            top.doOpenMsgBox(indent, list.ToArray(), onOk, onCancel);
            //===============================
        }
        #endregion Send Msg Box - - - - - - - - - - - - - - - - - - - -
        #region isValid - - - - - - - - - - - - - - - - - - - - - - - -
        /// <summary>
        /// Most checks in this family mean non-null and not empty; the ones that differ say so
        /// where they are declared.
        /// </summary>
        public static bool isValid(byte[] ary) { return ary != null && ary.Length != 0; }

        public static bool isValid(MyLinkedList<TMA_Cloud.FS_Attribute> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<MyArrayList<object>> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<object> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<byte[]> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(object[] ary) { return ary != null && ary.Length != 0; }

        /// <summary>
        /// Group objects are valid when not null; nothing inside them is checked.
        /// </summary>
        public static bool isValid(TMA_Cloud.CloudML.MyGroup obj) { return obj != null; }
        /// <summary>
        /// Accepts any non-empty text containing an '@', so "a@" passes.
        /// </summary>
        public static bool isEmail(string name)
        {
            return isValid(name) && name.Contains("@");
        }
        public static bool isValid(TMA_Cloud.Group g)
        { return g != null; }


        /// <summary>
        /// A long is valid when it is not zero; negative values count as valid.
        /// </summary>
        public static bool isValid(long xx) { if (xx != 0) return true; return false; }

        public static bool isValid(System.Collections.Generic.List<int> list) { return list != null && list.Count > 0; }

        public static bool isValid(MyLinkedList<string> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<long> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<object> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<Guid> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyArrayList<int> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyArrayList<uint> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyArrayList<MyGroupContact> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyArrayList<MyGroup> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<MyGroup> list) { return list != null && list.Count > 0; }

        public static bool isValid(MyLinkedList<ShapeCursor> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyBase[] ary) { return ary != null && ary.Length != 0; }

        public static bool isValid(MyLinkedList<MyFilePicker.FromToPair_Fi> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<MyArrayList<MyBase>> ary) { return ary != null && ary.Count != 0; }

        /// <summary>
        /// These type checks return false for null and for any object of another type.
        /// </summary>
        public static bool isValid_MyNode(object obj)
        {
            if (obj == null) return false;
            return (obj is MyNode);
        }

        public static bool isValid_MyCell(object obj)
        {
            if (obj == null) return false;
            return (obj is MyCell);
        }
        public static bool isValid_MyEqRow(object obj)
        {
            if (obj == null) return false;
            return (obj is MyEqRow);
        }
        public static bool isValid_MyComment(object obj)
        {
            if (obj == null) return false;
            return (obj is MyComment);
        }

        public static bool isValid_MyStack(object obj)
        {
            if (obj == null) return false;
            return (obj is MyStack);
        }
        public static bool isValid(MyLinkedList<MyDrawnShape.MyGraphEq> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<MyDrawing> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<MyCell> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyArrayList<MyKey> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<MyBase.NoteShape> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyLinkedList<MyBase.NoteShape> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<MyBase.NoteShape_corner> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyArrayList<MyBase.PointPair> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(System.Collections.Generic.List<MyRowStk> ary) { return ary != null && ary.Count != 0; }
        public static bool isValid(MyLinkedList<MyForms.MyControl_Button> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<MyFilePicker.SharedGroupContacts> list) { return list != null && list.Count > 0; }
        public static bool isValid(MyLinkedList<MyForms.MyFormType.Help_EntText> list) { return list != null && list.Count > 0; }
        /// <summary>
        /// True when idx lies in the range 0 to Count - 1 of a non-null list; -1, the "no keyboard"
        /// index, is always out of range.
        /// </summary>
        public static bool isInRange(int idx, System.Collections.Generic.List<MyKeyboard> ary) { return ary != null && 0 <= idx && idx < ary.Count; }
        /// <summary>
        /// A childCnt above zero demands that exact child count, while zero or less only needs a
        /// non-null stack. Example: a stack of 3 children is valid for childCnt 0 or 3 but not for
        /// 2.
        /// </summary>
        public static bool isValid(MyStack mb, int childCnt = 0)
        {
            if (mb != null)
                if (childCnt > 0)
                {
                    if (mb.Count == childCnt)       // if we know what it should be, check it
                        return true;
                }
                else
                    return true;
            return false;
        }

        /// <summary>
        /// Only null and "" are rejected; a string of spaces counts as valid.
        /// </summary>
        public static bool isValid(string str)
        {
            if (str != null && !str.Equals(""))
                return true;
            else return false;
        }
        /// <summary>
        /// A size is valid when its width or height is above 1, so 1 x 1 is invalid while 2 x 0 is
        /// valid.
        /// </summary>
        public static bool isValid(MySize sz) { return sz != null && (sz.Width > 1 || sz.Height > 1); }
        /// <summary>
        /// isNonZero and isValid for points apply the same test, so the origin (0, 0) reads as
        /// invalid.
        /// </summary>
        public static bool isNonZero(MyPoint pt) { return pt != null && (pt.X != 0 || pt.Y != 0); }
        public static bool isValid(MyPoint pt) { return pt != null && (pt.X != 0 || pt.Y != 0); }
        /// <summary>
        /// A rectangle is valid when its width or height is not zero; its position is ignored and
        /// negative sizes pass.
        /// </summary>
        public static bool isValid(MyRectangle rect) { return rect != null && (rect.W != 0 || rect.H != 0); }
        /// <summary>
        /// Floats are compared within Global.EPSILON: a difference of exactly EPSILON still counts
        /// as equal, and isZero and isEqualZero apply the same tolerance.
        /// </summary>
        public static bool isNotEqual(float x, float y) { return Math.Abs(x - y) > Global.EPSILON; }
        public static bool isNotEqual_1f(float x) => isNotEqual(x, 1.0f);
        public static bool isEqualZero(float x) { return Math.Abs(x) <= Global.EPSILON; }
        public static bool isEqualZero(double x) { return Math.Abs(x) <= Global.EPSILON; }
        public static bool isZero(float x) { return Math.Abs(x) <= Global.EPSILON; }



        // - - - - - - - - - - - - - - - - - - - 
        public static bool isValid(MyLinkedList<MyGroup> list, int cnt = 1)     // returns true if array is at least size 1
        {
            // These overloads need at least cnt entries; the default of 1 means non-empty, and cnt
            // 0 only needs a non-null list.
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }

        public static bool isValid(MyLinkedList<MyFileInfo> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        public static bool isValid(MyLinkedList<string> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyArrayList<string> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyCntx.MyNoticeEntry> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        public static bool isValid(MyBase mb) { return mb != null; }

        public static bool isValid(List<MyDrawnShape> list, int cnt = 1)
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        public static bool isValid(MyLinkedList<MyBase> list, int cnt = 1)
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyRowStk> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyPageDiag> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyOp.eOp> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyGroupContact> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyPage> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyArrayList<MyBase> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyNode> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyArrayList<MyPoint> list, int cnt = 1)     // returns true if array is at least size 1
        {
            if (list == null || list.Count < cnt)
                return false;
            return true;
        }
        //--------------------------------------------
        public static bool isValid(MyLinkedList<MyToken> list, int cnt = 1) { return list != null && !(list.Count < cnt); }
        public static bool isValid(MyLinkedList<FencedToks> list, int cnt = 1) { return list != null && !(list.Count < cnt); }
        //--------------------------------------------
        public static bool isNonZero(MyLinkedList<MyToken> list, int cnt = 1) { return list != null && !(list.Count < cnt); }
        public static bool isNonZero(MyLinkedList<FencedToks> list, int cnt = 1) { return list != null && !(list.Count < cnt); }
        public static bool isValid(MyArrayList<FencedToks> list, int cnt = 1) { return list != null && !(list.Count < cnt); }
        public static bool isNonZero(MyToken[] list, int MinSize = 1) { return list != null && !(list.Length < MinSize); }
        public static bool isNonZero(FencedToks[] list, int MinSize = 1) { return list != null && !(list.Length < MinSize); }     // returns true if array is at least MinSize
        public static bool isNonZero(FencedToks term, int MinSize = 1) { return term != null && !(term.Count < MinSize); }     // returns true if array is at least MinSize
        public static bool isNonZero(MyLinkedList<MyBase> list, int MinSize = 1) { return list != null && !(list.Count < MinSize); }     // returns true if array is at least size 1
        /// <summary>
        /// Needs a non-empty outer list whose first inner list is non-empty; later inner lists are
        /// not checked.
        /// </summary>
        public static bool isValid(MyLinkedList<MyLinkedList<MyBase>> list) { return list != null && list.Count != 0 && list.First().Count != 0; }
        public static bool isValidXml(string str)
        {
            bool rtn = false;
            try
            {
                // Null, empty text, text with an empty <mi></mi> element, and any text containing
                // '&' are rejected before parsing, so markup with entity references is never
                // accepted here. Otherwise the text counts as valid only if Get_XmlDocElement
                // parses it without throwing.
                if (str != null && str != "" && !str.Contains("<mi></mi>") && !str.Contains("&"))
                {
                    System.Xml.XmlElement qq = Get_XmlDocElement(indent: "", my_xml: new MyXml(str));
                    rtn = true;
                }
            }
            catch (Exception e)
            {
                // Any parse exception is logged with the text and stack trace and the result stays
                // false; it is not rethrown.
                MyDebug.DPrint(Global.sprintf("{0}Invalid xml: '{1}'", "", str));
                MyDebug.DPrint(Global.sprintf("{0}Invalid xml: {1}", "", e.Message));
                MyDebug.DPrint(Global.sprintf("{0}Invalid xml: {1}", "", e.StackTrace));
                Global.DumpException_no_Assert(e, indent: "");
                rtn = false;
            }
            return rtn;
        }
        #endregion isValid - - - - - - - - - - - - - - - - - - - - -
        #region Constants - - - - - - - - - - - - - - - - - - - - - -
        /// <summary>
        /// Shortcut labels say Cmd on Mac and iOS and Ctrl elsewhere.
        /// </summary>
        public static string kCtrl
        {
            get
            {
                if (APP.isMAC || APP.isIOS)
                    return "Cmd";
                else return "Ctrl";
            }
        }
        public static string Shifted_msg(bool shifted, string msg)
        {
            // Example: Shifted_msg(true, "Copy") gives "Shifted-Copy Leaves Op-Menu open", while
            // Shifted_msg(false, "Copy") gives "Copy".
            return (shifted ? "Shifted-" : "") + msg + (shifted ? " Leaves Op-Menu open" : "");
        }
        #endregion Constants - - - - - - - - - - - - - - - - - - - - 
        #region Debug

        //----------------------------------------------------------
        public static void touchAnnotate_Add(string indent, string action)
        {
            // Only when self-annotation is enabled is the action printed, queued in
            // __keyTouchAnnotate_list and the TopLevel_VS view redrawn; otherwise the call does
            // nothing.
            if (Debug_SelfAnnotateEnabled)
            {
                MyDebug.DPrint_Output(Global.sprintf("{0}================== {1}", indent, action));

                __keyTouchAnnotate_list.Enqueue(action);
                RefreshMe(indent, TopLevel_VS);
            }
        }
        #endregion Debug
    }
}
