namespace TMA_Cloud
{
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
    }

    public partial class Group
    {
    }

    public partial class MyChatMsgEntry
    {
    }
}
