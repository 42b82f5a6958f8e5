/*
 * A read-only log entry made of a LogItemType category and its text.
 */
namespace VALDEZO.Contracts
{
    public interface ILogItem
    {
        LogItemType LogType { get; }
        string Text { get; }
    }
}
