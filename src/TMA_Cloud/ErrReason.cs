using System;
using DebugStuff;

namespace TMA_Cloud
{
    /// <summary>
    /// Why a command failed. It travels as "ErrReason.&lt;name&gt;" (ToString), and readers strip
    /// the prefix.
    /// </summary>
    public partial class ErrReason
    {
        public enum enumErr
        {
            none,
            InvalidCmd,
            ProgErr,
            Account__TrialExpired,
            Account__TrialExpiresSoon,
            Account__AccountCancelled,
            Account__AccountCancelsSoon,
        }

        public enumErr err;

        ErrReason(enumErr e)
        {
            err = e;
        }

        public static ErrReason none { get { return new ErrReason(enumErr.none); } }

        public static ErrReason create(enumErr e)
        {
            return new ErrReason(e);
        }

        public bool isNone { get { return err == enumErr.none; } }

        public override string ToString()
        {
            return "ErrReason." + err.ToString();
        }
    }

    /// <summary>
    /// A group as the low half of an id pair (CloudML.IDs_fromPair).
    /// </summary>
    public partial class Group
    {
        public uint id;

        public Group(uint _id)
        {
            id = _id;
        }
    }

    /// <summary>
    /// One chat message: its text as my_message XML, or an attached file (its XML and name), with
    /// who wrote it and when.
    /// </summary>
    public partial class MyChatMsgEntry
    {
        public string msg_xml = "";
        public string msg_filename = "";
        public string fileXML = "";
        public string author;
        public DateTime dateTime = DateTime.UtcNow;

        public void DumpMe(string indent)
        {
            MyDebug.DPrint($"{indent}author: {author}  {dateTime.ToLocalTime()}  file: '{msg_filename}'  msg: {msg_xml}");
        }
    }
}
