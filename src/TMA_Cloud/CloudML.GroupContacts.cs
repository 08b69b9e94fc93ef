/*
 * Turns an XML string that lists group contacts into MyGroupContact objects and appends them to a
 * list the caller supplies. It also compares contacts, formats them for debug output, and declares
 * the subscription plan types. The text is parsed into a root element, and each object under a
 * list root is pulled out as its own string. Each of those strings is parsed again, and its child
 * elements are matched by local name onto constructor arguments.
 */
using System;
using System.Drawing;
using System.Numerics;
using System.Xml;
using FenvaTra;

namespace TMA_Cloud
{
    using DebugStuff;
    using static DebugStuff.Global;
    using static DebugStuff.MyDebug;

    public partial class CloudML
    {
        public partial class MyGroupContact
        {
            /// <summary>
            /// Returns false only when the text yields no root or a root with no children. Null or
            /// empty input, and a root not named Ele__list, are logged and still return true.
            /// Contacts that were appended before a conversion exception stay in too_list.
            /// </summary>
            public static bool ParseGroupContacts(string indent, string contacts_xml, MyLinkedList<CloudML.MyGroupContact> too_list)
            {
                if (contacts_xml != null && contacts_xml != "")
                {
                    XmlElement rootEle = CloudML.Get_XmlDocElement(indent, contacts_xml);

                    if (rootEle == null || !rootEle.HasChildNodes)
                    {
                        MyDebug.DPrint(sprintf("{0}expect at least one child here            msg: '{1}'", indent, contacts_xml));
                        return (false);
                    }

                    string root_id = rootEle.LocalName;

                    if (rootEle.HasChildNodes)
                    {
                        if (rootEle.LocalName == Ele__list)
                        {
                            MyArrayList<string> obj_list = xCloud.BuildStrsFromListOf(indent, Ele__obj, rootEle);

                            foreach (string s in obj_list)
                            {
                                // These are reset for each object, so a missing element gives 0,
                                // an empty string or false rather than the previous contact's
                                // value.
                                long groupID = 0;
                                UInt32 permissions = 0;
                                string user_name = "";
                                string nickname = "";
                                string provisioner = "";
                                bool can_edit = false;
                                string avatar_data = "";

                                XmlElement ele = CloudML.Get_XmlDocElement(indent, s);

                                foreach (XmlNode node in ele)
                                {
                                    // An element with no text or children, such as an empty tag,
                                    // is skipped and keeps its default.
                                    if (node.HasChildNodes)
                                    {
                                        switch (node.LocalName)
                                        {
                                            case Ele__long:
                                                // Non-numeric text throws FormatException and aborts
                                                // the whole parse.
                                                groupID = Convert.ToInt64(node.InnerText);
                                                break;

                                            case Ele__int:
                                                // Negative values or values above 4294967295 throw
                                                // here.
                                                permissions = Convert.ToUInt32(node.InnerText);
                                                break;

                                            case Ele__name:
                                                user_name = node.InnerText;
                                                break;

                                            case Ele__misc:
                                                provisioner = node.InnerText;
                                                break;

                                            case Ele__misc1:
                                                nickname = node.InnerText;
                                                break;

                                            case Ele__bool:
                                                // Convert.ToBoolean accepts "true" or "false" in any
                                                // case; text such as "1" throws.
                                                can_edit = Convert.ToBoolean(node.InnerText);
                                                break;

                                            case Ele__image:
                                                // Decoding and then re-encoding drops any whitespace
                                                // inside the base64 text, and text that is not
                                                // base64 throws FormatException.
                                                if (APP.isValid(node.InnerText))
                                                {
                                                    var myCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
                                                    byte[] imageAsBytes = Convert.FromBase64String(node.InnerText);

                                                    avatar_data = Convert.ToBase64String(imageAsBytes);
                                                }
                                                break;
                                        }
                                    }
                                }

                                too_list.Add(new MyGroupContact(groupID, user_name, permissions, nickname, can_edit, avatar_data, ""));

                                // Last() is the entry added just above, so each log line shows the
                                // constructed contact.
                                MyDebug.DPrint(sprintf("{0}contact: {1}", indent, too_list.Last().ToString()));
                            }
                        }
                        else
                        {
                            MyDebug.DPrint(sprintf("{0}invalid contact string: {1}", indent, rootEle.LocalName));
                        }
                    }
                }
                else
                {
                    MyDebug.DPrint(sprintf("{0}invalid contact string: {1}", indent, contacts_xml));
                }

                return (true);
            }
            /// <summary>
            /// Two contacts are equal when both the group ID and the user name match. obj must be a
            /// MyGroupContact, because any other value makes the as-cast null and the field access
            /// then throws.
            /// </summary>
            public bool Equals(Object obj)
            {
                if ((obj as MyGroupContact)._groupID == _groupID && (obj as MyGroupContact)._user_name == _user_name) return true;
                else return false;
            }
            /// <summary>
            /// Compares only the user name, case-sensitively, and ignores the group ID.
            /// </summary>
            public bool EqualName(MyGroupContact obj)
            {
                if ((obj)._user_name == _user_name) return true;
                else return false;
            }

            public string ToString()
            {
                // {0:x8} prints the group ID as lowercase hex padded to 8 digits, so 255 becomes
                // 000000ff.
                return (sprintf("{0:x8}  {1}   {2}   canEdit: {3}",
                                 _groupID, _user_name, _nickname, _can_edit));
            }
        }
        // end of MyGroupContact


        // Subscription plan types
        public enum ePlanType : int
        {
            /// <summary>
            /// Values are numbered from 0 in declaration order, so Unknown is 0, the default of an
            /// unset field, and Family_Annual is 4.
            /// </summary>
            Unknown,
            Individual_Monthly,
            Individual_Annual,
            Family_Monthly,
            Family_Annual
        }
    }
}
