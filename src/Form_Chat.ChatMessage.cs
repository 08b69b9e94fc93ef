/*
 * Builds the on-screen widget for one chat entry, and holds the chat form's small static helpers
 * and click handlers. addMsgToPanel reads a MyChatMsgEntry and checks whether the current login
 * wrote it. It then fills a MyChatMessage stack with either a file attachment row or the message
 * parsed from its XML, adds an author-and-date row, and colours and docks the result by sender.
 * display_Time and its format helpers turn stored ticks into short labels measured against the
 * current time. Click_Handler routes a "Form_Chat_..." method string to the matching static
 * handler, and most handlers act on the shared form through _this_.
 */
using System;
using System.Xml;


using DebugStuff;
using TMA_Cloud;




namespace FenvaTra
{
partial class MyForms
{
    public partial class Form_Chat:MyFormType
    {
            /// <summary>
            /// A MyStack laid out vertically from top to bottom, left-aligned, with its children
            /// centred vertically. addMsgToPanel adds a content row first and the author-and-date
            /// row second, so the author and date appear below the message.
            /// </summary>
            public class MyChatMessage:MyStack
            {
                /// <summary>
                /// Always returns an empty string.
                /// </summary>
                public string DumpExtraStuff()
                {
                    string ret = "";
                    return ret;
                }
            /// <summary>
            /// The constructor sets children to the default button font size. addMsgToPanel later
            /// applies chat-specific sizes to the pieces it adds.
            /// </summary>
            public MyChatMessage(string indent, string debug_name):base(indent, debug_name, null, false, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Center)
            {
                this.SetChildren_FontSize(indent, SysConst.kDef_Button_FontSize);
            }
            /// <summary>
            /// Two nodes match only when their runtime types are identical, so a subclass never
            /// matches its base. Their contents must also compare equal through isEqualTo_recurse,
            /// which is called with a deeper indent. n must not be null, because n.GetType() is
            /// called on it.
            /// </summary>
            public override bool isEqualTo(string indent, MyBase n)
            {
                if (this.GetType() != n.GetType())
                {
                    return false;
                }
                if (!isEqualTo_recurse(indent + "    ", n))
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Builds and returns the widget for entry me; the result is never null. The out parameter
        /// icon is set only when the entry carries a file whose root element is my_page or file;
        /// otherwise it stays null. Attachment XML wins: whenever file_xml is valid, msg_xml is not
        /// rendered. If that root has any other name, the returned piece has no children.
        /// </summary>
        public static MyChatMessage addMsgToPanel(string indent, MyChatMsgEntry me, out MyStack icon)
        {
            // Gates most of the traces. The dumps in the right-docking branch for plain messages
            // print regardless of this flag.
            bool doTrace = true;
            icon = null;
            string msg_xml = me.msg_xml;
            string file_xml = me.fileXML;
            string filename = me.msg_filename;
            string author = me.author;
            bool isForMe = false;
            // The sender test is an exact, case-sensitive string.Equals against the logged-in user
            // name. A null author counts as someone else.
            if (author!=null && author.Equals(MyCntx.Current_Login.UserName))
            {
                isForMe = true;
            }

            bool doCallback = true;

            // This is plain substring replacement, so every occurrence changes. For example,
            // "<my_cell>x</my_cell>" becomes "<my_message>x</my_message>", and any text that
            // merely contains my_cell changes as well.
            msg_xml = msg_xml.Replace("my_cell", "my_message");

            MyChatMessage piece = new MyChatMessage(indent, "chatMsg");
            piece.myMargins = new MySize(15, 0);

            piece.isChatMsg = true;
            piece.isSelectable = true;
            piece.setBorderType(eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
            piece.msgEntry = me;
            piece.myHorzAlign = eHorzAlign.Left;

            bool success = false;

            // A horizontal row with the author label followed by the date label. For the sender's
            // own messages it is aligned and docked right, matching the right-docked content.
            MyStack authDateVbox = new MyStack(indent, "authorMsg", null, true,
                    eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
            // Tapping the row runs APP.DoSelectTF, the same action as the two labels placed inside
            // it.
            authDateVbox.ButtonClick_Action =
                new MyTouches(APP.DoSelectTF, APP.DoNothing);
            authDateVbox.SetRadius(SysConst.kDefLayout_Button_Radius);


            authDateVbox.myMargins = new MySize(20, 3);
            authDateVbox.isSelectable = true;
            authDateVbox.myHorzAlign = eHorzAlign.Left;
            if (isForMe)
            {
                authDateVbox.myHorzAlign = eHorzAlign.Right;
                authDateVbox.setDocked_Right();
            }
            // The label shows the raw author string, not the "You" text from display_Author.
            MyTextField who = new MyTextField(indent,
                    "auth", author, null, true,
                    new MyTouches(APP.DoSelectTF, APP.DoNothing), eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);

            // The date label converts the entry time to local time and prints it in the culture's
            // default DateTime format, without using display_Time.
            MyTextField when = new MyTextField(indent,
                    "date", me.dateTime.ToLocalTime().ToString(), null, true,
                    new MyTouches(APP.DoSelectTF, APP.DoNothing), eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);

            if (doTrace)
                MyDebug.DPrint($"{indent} Parse the msg_xml: {msg_xml.makeReadable()}");
            // Attachment branch: file_xml is parsed first, and only a root element named my_page
            // or file produces content.
            if (APP.isValid(file_xml))
            {
                if (doTrace)
                    MyDebug.DPrint($"{indent} file_xml: {file_xml}");
                // Look for attachment file and try to display it.
                XmlElement el = ML.Get_XmlDocElement(indent, file_xml);
                if (el != null && (el.LocalName == "my_page" || el.LocalName == "file"))
                {
                    if (doTrace)
                        MyDebug.DPrint($"{indent} filename: {filename}");
                    if (doTrace)
                        MyDebug.DPrint($"{indent} file_xml: {file_xml}");
                    // A horizontal row holding the filename text first and the 60 by 60 icon
                    // button second.
                    MyStack iconAndMsg = new MyStack(indent,
                            "msg_icon", null, true,
                            eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
                    // The fallback name keeps the text part of the row from being empty when the
                    // entry has no filename.
                    if (!APP.isValid(filename))
                        filename = "no-name-fixme";
                    // The filename is escaped before it is concatenated into markup, so a name
                    // containing < or & stays plain text and MakeFromXml still builds a MyMessage
                    // for the direct cast on the next line.
                    string msgStr = "<my_message><mrow><mtext>" + System.Security.SecurityElement.Escape(filename) + "</mtext></mrow></my_message>";
                    // Tapping the filename text runs DoOpenMsgPage, the same action as the icon
                    // button built below.
                    MyMessage icon_tf = (MyMessage)ML.MakeFromXml(indent,
                            msgStr, doCallback,
                            new MyTouches(DoOpenMsgPage, APP.DoNothing), ref success);
                    icon_tf.myChatEntry = me;
                    // The icon's content is the ML.mo result for Entity.EquationSum with an empty
                    // second argument, wrapped in MyXml. The button is 60 by 60 and is given the
                    // string "Prev".
                    string sumEl = ML.mo(Entity.EquationSum, "");
                    icon = new MyDiagButton(indent, new MyXml(sumEl), "Prev", new MyRectangle(60, 60),
                        new MyTouches(DoOpenMsgPage, APP.DoNothing));
                    iconAndMsg.myAddChild(indent, icon_tf, false, -1, false);
                    iconAndMsg.myAddChild(indent, icon, false, -1, false);
                    // For the sender's own attachment, right docking is applied level by level,
                    // from piece down to the grandchild of icon_tf. The ?. operators skip any
                    // level that MakeFromXml did not create.
                    if (isForMe)
                    {
                        // Any exception thrown while docking goes to APP.DoNothing. The row is
                        // then still sized and attached below.
                        try
                        {
                            piece.myHorzAlign = eHorzAlign.Right;
                            piece.setDocked_Right();
                            icon_tf.myHorzAlign = eHorzAlign.Right;
                            icon_tf.setDocked_Right();
                            icon_tf.ChildFirst()?.setDocked_Right();
                            icon_tf.ChildFirst()?.ChildFirst()?.setDocked_Right();

                            iconAndMsg.myHorzAlign = eHorzAlign.Right;
                            iconAndMsg.clrIsStretched_w();
                            iconAndMsg.setDocked_Right();
                            icon.setDocked_Right();

                        }
                        catch (Exception e)
                        {
                            APP.DoNothing(e);
                        }
                    }
                    // These chat-specific font sizes replace the button size set by the
                    // MyChatMessage constructor. They are applied before the children are
                    // attached.
                    who.SetChildren_FontSize(indent, SysConst.kDef_ChatAuthor_FontSize);
                    when.SetChildren_FontSize(indent, SysConst.kDef_ChatDate_FontSize);
                    icon_tf.SetChildren_FontSize(indent, SysConst.kDef_ChatMessage_FontSize);
                    iconAndMsg.SetChildren_FontSize(indent, SysConst.kDef_ChatMessage_FontSize);

                    authDateVbox.myAddChild(indent, who, false, -1, false);
                    authDateVbox.myAddChild(indent, when, false, -1, false);
                    // Order matters in the top-down stack: the content row goes in first and the
                    // author-and-date row second.
                    piece.myAddChild(indent, iconAndMsg, false, -1, false);
                    piece.myAddChild(indent, authDateVbox, false, -1, false);
                }
            }
            else if (APP.isValid(msg_xml))
            {
                // Plain-message branch: any markup is parsed, but only a MyMessage result is
                // shown.
                MyBase tf = ML.MakeFromXml(indent, msg_xml, doCallback,
                    new MyTouches(APP.DoSelectTF, APP.DoNothing), ref success);
                if (tf is MyMessage)
                {
                    if (doTrace)
                        MyDebug.DPrint($"{indent} MyMessage: {Dynamics.NamedPtr(tf)}");
                    MyMessage m = (MyMessage)tf;
                    m.myChatEntry = me;
                    // The message spans the full width of the entry.
                    m.setPercentage_Width(100);

                    if (isForMe)
                    {
                        try
                        {
                            piece.myHorzAlign = eHorzAlign.Right;
                            piece.setDocked_Right();
                            m.myHorzAlign = eHorzAlign.Right;
                            // Unlike the attachment branch, this one docks the message and its
                            // children right with one setDocked_Right_recur call instead of naming
                            // each level.
                            m.setDocked_Right_recur();
                            MyDebug.DPrint($"{indent} MyMessage  chatMsg: {piece.getDumpItStr("")}");
                            MyDebug.DPrint($"{indent} MyMessage       tf: {m.getDumpItStr("")}");
                            m.DumpAll(indent, 0, true);
                        }
                        catch (Exception e)
                        {
                            APP.DoNothing(e);
                        }
                    }
                    who.SetChildren_FontSize(indent, SysConst.kDef_ChatAuthor_FontSize);
                    when.SetChildren_FontSize(indent, SysConst.kDef_ChatDate_FontSize);
                    m.SetChildren_FontSize(indent, SysConst.kDef_ChatMessage_FontSize);
                    authDateVbox.myAddChild(indent, who, false, -1, false);
                    authDateVbox.myAddChild(indent, when, false, -1, false);
                    piece.myAddChild(indent, m, false, -1, false);
                    piece.myAddChild(indent, authDateVbox, false, -1, false);
                }
                else
                {
                    // The piece is returned with no children, still coloured and, for the sender,
                    // docked right.
                    MyDebug.DPrint($"{indent} Not a MyMessage or MyPage: '{Dynamics.NamedPtr(tf)}'");
                }
            }
            else
            {
                MyDebug.DPrint($"{indent} Not a valid msg_xml: '{msg_xml}'");
            }
            // Both senders get null child back colours and black text; only the background
            // constant and right docking differ. The piece is docked right here even when neither
            // content branch ran.
            if (isForMe)
            {
                piece.SetChildren_BackColor(indent, null);
                piece.SetChildren_FontColor(indent, MyColors.Black);
                piece._myBackgroundColor = SysConst.kDef_ChatMsg_Me_BackColor;
                piece.setDocked_Right();
            }
            else
            {
                piece.SetChildren_BackColor(indent, null);
                piece.SetChildren_FontColor(indent, MyColors.Black);
                piece._myBackgroundColor = SysConst.kDef_ChatMsg_Them_BackColor;
            }
            return piece;
        }
        private static void setCurrentMsg(string indent, int row)
        {
        }
        /// <summary>
        /// Uses an exact == comparison with the login name. For a login named u1, author "u1" shows
        /// as "You" and "U1" is returned unchanged.
        /// </summary>
        public static string display_Author(string author)
        {
            if (author == MyCntx.Current_Login.UserName)
                return "You";
            return author;
        }
        /// <summary>
        /// A 12-hour clock with an AM/PM designator, taken after conversion to local time. A local
        /// time of 14:05 prints as 02:05 PM in an English culture.
        /// </summary>
        public static string time_format(DateTime time)
        {
            return time.ToLocalTime().ToString("hh:mm tt");
        }
        /// <summary>
        /// Uses only the local calendar date, with zero-padded month, day and four-digit year. The
        /// "/" in the pattern is replaced by the current culture's date separator.
        /// </summary>
        public static string date_format_with_year(DateTime date)
        {
            return date.ToLocalTime().Date.ToString("MM/dd/yyyy");
        }
        /// <summary>
        /// The same as date_format_with_year, without the year.
        /// </summary>
        public static string date_format(DateTime date)
        {
            return date.ToLocalTime().Date.ToString("MM/dd");
        }

        /// <summary>
        /// The ticks become a DateTime of Kind Unspecified and are subtracted from UtcNow, so they
        /// are treated as UTC. ToLocalTime in time_format also treats an Unspecified value as UTC.
        /// </summary>
        public static  string display_Time(long ticks)
        {
            DateTime time = new DateTime(ticks);
            DateTime now = DateTime.UtcNow;
            TimeSpan dif = now - time;

            // The today test compares the unconverted tick date with the local DateTime.Today.
            if (time.Date == DateTime.Today)
            {
                // Minutes are truncated, so an entry 45.9 minutes old gives "45 ago". At 60
                // minutes or more, the clock time is shown instead.
                int minutes = (int)dif.TotalMinutes;
                if (minutes < 60)
                    return minutes + " ago";
                return time_format(time);
            }
            // dif.Days counts whole days, so an entry 6 days 23 hours old still gets the weekday
            // label, such as "Tuesday   02:05 PM" with three spaces.
            if (dif.Days < 7)
            {
                string d = time.Date.DayOfWeek.ToString();
                string t = time_format(time);
                return d + "   " + t;
            }
            // Same-year entries drop the year and older ones keep it. The year compared against is
            // taken from UtcNow.
            if (time.Date.Year == now.Year)
                return date_format(time) + "   " + time_format(time);
            return date_format_with_year(time) + "   " + time_format(time);
        }
        public static void Panel_Swipe___entryPnl(int direction)
        {
        }
        /// <summary>
        /// Only traces the form's NamedPtr.
        /// </summary>
        public static void BT_Clk__entryBut(string indent)
        {
            MyDebug.DPrint($"{indent}{_this_.NamedPtr}");
        }
        public static void BT_Clk__cancelBut(string indent)
        {
            MyForms.CloseForm_DoPop( MyForms.eForms.eForm_Chat);
        }
        /// <summary>
        /// The icon panel and the wait panel share doIconButton.
        /// </summary>
        public static void PN_Clk__iconPanel(string indent)
        {
            doIconButton();
        }
        public static void PN_Clk__iconWait(string indent)
        {
            doIconButton();
        }
        /// <summary>
        /// Taps on the main, contacts, entry, header, keyboard and text-message panels all clear
        /// list selections on the form instance.
        /// </summary>
        public static void PN_Clk__mainPnl(string indent)
        {
            _this_.clearListSelections(indent);
        }
        public static void BT_Clk__hamburgerBut(string indent)
        {
            doHamburgerButton(indent, _this_.theType);
        }
        public static void BT_Clk__backBut(string indent)
        {
            doBackButton(indent, _this_.theType);
        }
        public static void PN_Clk__msgIcon(string indent)
        {
        }
        public static void PN_Clk__contactsPnl(string indent)
        {
            _this_.clearListSelections(indent);
        }
        public static void PN_Clk__contactListPnl(string indent)
        {
        }
        public static void PN_Clk__entryPnl(string indent)
        {
            _this_.clearListSelections(indent);
        }
        public static void PN_Clk__headerPnl(string indent)
        {
            _this_.clearListSelections(indent);
        }
        public static void PN_Clk__contentPnl(string indent)
        {
        }
        public static void PN_Clk__keyboardPnl(string indent)
        {
            _this_.clearListSelections(indent);
        }
        public static void PN_Clk__txtMsgPnl(string indent)
        {
            _this_.clearListSelections(indent);
        }
        public static void PN_Clk__waitPnl(string indent)
        {
        }
        public static void PN_Clk__msgsListPnl(string indent)
        {
        }
        public static void PN_Clk__groupsListPnl(string indent)
        {
        }
        public static void PN_Clk__txtMsgListPnl(string indent)
        {
        }
        public static void ED_Foc__entryEditor(string indent)
        {
        }
        public static void ED_Unfoc__entryEditor(string indent)
        {
        }
        public static void ED_Chngd__entryEditor(string indent)
        {
        }
        public static void PN_Clk__txtMsgList(string indent)
        {
        }
        /// <summary>
        /// When APP.doDoubleClickOnSingle is set, a single tap on the message list is handled as a
        /// double click on txtMsgList(). Otherwise the tap does nothing here.
        /// </summary>
        public static void LV_Clk__txtMsgList(string indent)
        {
            if (APP.doDoubleClickOnSingle)
                _this_.ListDoubleClick(txtMsgList());
        }
        public static void BT_Clk__keyboardBut(string indent)
        {
            MyKeyboard.ToggleKeyboard(indent, false);
        }
        /// <summary>
        /// Keyboard state is changed through MyForms.SetKeyboard first, and only then does
        /// ResizeForKeyboard adjust this form.
        /// </summary>
        public override void SetKeyboard(string indent, bool on_off)
        {
            MyForms.SetKeyboard(indent, this, on_off);
            ResizeForKeyboard(indent, on_off);
        }
        public static void PN_Clk__orgsPnl(string indent)
        {
        }
        /// <summary>
        /// Returns true when method_str names a known "Form_Chat_" entry, including four label and
        /// panel names that are accepted with no action. Returns false for any other string. Every
        /// call traces the string first.
        /// </summary>
        public override bool Click_Handler(string indent, string method_str)
        {
            bool ret = true;
            MyDebug.DPrint($"{indent} method_str:  {method_str}  ");
            switch (method_str)
            {
                case "Form_Chat_BT_Clk__backBut":
                    BT_Clk__backBut(indent);
                    break;

                // Forward goes straight to the shared MyForms.doForwardButton instead of a handler
                // in this class.
                case "Form_Chat_BT_Clk__forwardBut":
                    MyForms.doForwardButton(indent);
                    break;

                case "Form_Chat_BT_Clk__connectedBut":
                    BT_Clk__connectedBut(indent);
                    break;

                case "Form_Chat_BT_Clk__hamburgerBut":
                    BT_Clk__hamburgerBut(indent);
                    break;

                case "Form_Chat_BT_Clk__keyboardBut":
                    BT_Clk__keyboardBut(indent);
                    break;

                case "Form_Chat_BT_Clk__homeBut":
                    BT_Clk__homeBut(indent);
                    break;

                case "Form_Chat_BT_Clk__openPickerBut":
                    BT_Clk__openPickerBut(indent);
                    break;

                case "Form_Chat_BT_Clk__sendBut":
                    BT_Clk__sendBut(indent);
                    break;

                case "Form_Chat_ED_Chngd__entryEditor":
                    ED_Chngd__entryEditor(indent);
                    break;

                case "Form_Chat_ED_Foc__entryEditor":
                    ED_Foc__entryEditor(indent);
                    break;

                case "Form_Chat_ED_Unfoc__entryEditor":
                    ED_Unfoc__entryEditor(indent);
                    break;

                case "Form_Chat_LV_Clk__contactList":
                    LV_Clk__contactList(indent);
                    break;

                case "Form_Chat_LV_Clk__groupsList":
                    LV_Clk__groupsList(indent);
                    break;

                case "Form_Chat_LV_Clk__txtMsgList":
                    LV_Clk__txtMsgList(indent);
                    break;

                case "Form_Chat_PN_Clk__contactListPnl":
                    PN_Clk__contactListPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__contactsPnl":
                    PN_Clk__contactsPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__contentPnl":
                    PN_Clk__contentPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__entryPnl":
                    PN_Clk__entryPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__headerPnl":
                    PN_Clk__headerPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__iconPanel":
                    PN_Clk__iconPanel(indent);
                    break;

                case "Form_Chat_PN_Clk__keyboardPnl":
                    PN_Clk__keyboardPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__mainPnl":
                    PN_Clk__mainPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__groupsListPnl":
                    PN_Clk__groupsListPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__txtMsgListPnl":
                    PN_Clk__txtMsgListPnl(indent);
                    break;

                case "Form_Chat_PN_Clk__txtMsgPnl":
                    PN_Clk__txtMsgPnl(indent);
                    break;

                // These four names are reported as handled even though no action runs.
                case "Form_Chat_LB_Clk__orgsLbl":
                    break;

                case "Form_Chat_PN_Clk__diagPnl":
                    break;

                case "Form_Chat_LB_Clk__contactsLbl":
                    break;

                case "Form_Chat_LB_Clk__txtMsgLbl":
                    break;

                default:
                    ret = false;
                    break;
            }
            return ret;
        }
    }    // Form_Chat
}

/// <summary>
/// Chat message XML as plain text for traces: the tags dropped and each @@name; entity shown by
/// its name.
/// </summary>
static class ChatMsgText
{
    public static string makeReadable(this string xml)
    {
        // Runs two passes. First every <...> run is deleted, then each @@ plus word characters
        // plus ; is reduced to the word, so "<mtext>a@@x;</mtext>" becomes "ax". A null input
        // gives "".
        return xml == null ? "" : System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(xml, "<[^>]*>", ""), "@@(\\w+);", "$1");
    }
}
}
