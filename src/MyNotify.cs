/*
 * Turns cloud ping replies into notification records and formats them for display through a
 * single, lazily created MyNotify. parsePingReplyMsg reads contact, message and time ticks from
 * the reply XML into MyNotifyData. Show(indent, nd) builds a title from the contact and local time
 * and passes it, with the message, to the three-argument Show. shownList and the timer are static,
 * and isDisplayedMsg checks a record against shownList by timestamp.
 */
using System;
using System.Xml;
using System.Windows;
using DebugStuff;
using TMA_Cloud;
namespace FenvaTra
{
    #region NOTIFY
    interface IMyNotify
    {
        void Show(string indent, string title, string notify_msg);
        void initMyNotify();
    }
    public class MyNotify : IMyNotify
    {
        public class MyNotifyData
        {
            public string contact;
            public string message;
            public Int64 datetime_ticks;
            public MyNotifyData(string _contact, string _message, Int64 _ticks)
            {
                contact = _contact; message = _message; datetime_ticks = _ticks;
            }
        }

        public static int numSeconds = 25;
        /// <summary>
        /// Static initializers run in text order, so numSeconds is already 25 here and the rate is
        /// 1000 * 25 = 25000 ms. Changing numSeconds later does not change this value.
        /// </summary>
        private static int backgroundTimerRate_ms = 1000*numSeconds;
        static MyNotify ___myThis = null;
        public static MyNotify myThis
        {
            get
            {
                if (null == ___myThis)
                {
                    ___myThis = new MyNotify();
                }
                return ___myThis;
            }
        }
        private MyNotify()
        {
        }
        /// <summary>
        /// Ticks of 0 mean no time, and the title is returned unchanged. new DateTime(ticks) has
        /// Kind Unspecified, which ToLocalTime treats as UTC. The result is two spaces, the short
        /// local time, two spaces, then the title.
        /// </summary>
        private string formatTitle(string title, Int64 ticks)
        {
            if (ticks != 0)
            {
                DateTime dt = new DateTime(ticks);
                dt = dt.ToLocalTime();
                string time = dt.ToShortTimeString();
                title = "  " + time + "  " + title;
            }
            return title;
        }
        private string formatMessage(string msg)
        {
            return "  " + msg;
        }
        public void Show(string indent, MyNotifyData nd)
        {
            this.Show(indent, formatTitle(nd.contact, nd.datetime_ticks), nd.message);
        }
        /// <summary>
        /// Messages match by timestamp alone, so two messages with equal ticks count as one
        /// whatever their text.
        /// </summary>
        private bool isDisplayedMsg(MyNotifyData new_nd)
        {
            foreach (MyNotifyData nd in shownList)
            {
                if (nd.datetime_ticks == new_nd.datetime_ticks)
                    return true;
            }
            return false;
        }
        public static MyArrayList<MyNotifyData> shownList = new MyArrayList<MyNotifyData>();
        public static System.Windows.Forms.Timer backgroundNotifyTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Returns null for an invalid reply, for a reply with no document element, or when that
        /// element's first child is missing or has no children; otherwise it returns a record.
        /// </summary>
        public static MyNotifyData parsePingReplyMsg(string indent, string reply_msg)
        {
            MyNotifyData nd = null;
            if (APP.isValid(reply_msg))
            {
                if (APP.Debug_BackgroundPing) { MyDebug.DPrint("reply_msg: " + reply_msg); }
                string contact = "unknown";
                string message = "unknown";
                Int64 datetime_ticks = 0;
                XmlElement xn = TMA_Cloud.CloudML.Get_XmlDocElement(indent, new MyXml(reply_msg));
                if (xn != null)
                {
                    // Fields come from the children of the first child: name, msg and time. Other
                    // names are skipped, a repeated name keeps its last value, and an absent one
                    // keeps unknown or 0. A first child that is not an element throws on this
                    // cast, and a non-numeric time throws from Convert.ToInt64; neither is caught
                    // here.
                    xn = (XmlElement)xn.FirstChild;
                    if (xn != null && xn.HasChildNodes)
                    {
                        foreach (System.Xml.XmlNode node in xn)
                        {
                            switch (node.LocalName)
                            {
                                case "name":
                                    contact = node.InnerText;
                                    break;
                                case "msg":
                                    message = node.InnerText;
                                    break;
                                case "time":
                                    datetime_ticks = Convert.ToInt64(node.InnerText);
                                    break;
                            }
                        }
                        nd = new MyNotifyData(contact, message, datetime_ticks);

                    }
                }
            }
            return nd;
        }

        public void initMyNotify()
        {
        }

        public void Show(string indent, string title, string notify_msg)
        {
        }
    } // MyNotify
    #endregion NOTIFY
} // namespace
