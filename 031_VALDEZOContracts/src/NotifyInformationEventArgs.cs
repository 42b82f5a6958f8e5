/*
 * Event arguments carrying one information text, set at construction and changeable only by
 * subclasses.
 */
namespace VALDEZO.Contracts
{
    public class NotifyInformationEventArgs : System.EventArgs
    {
        public NotifyInformationEventArgs(string info)
        {
            Info = info;
        }
        public string Info { get; protected set; }
    }
}
