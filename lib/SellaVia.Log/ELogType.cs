namespace SellaVia.Log
{
    /// <summary>
    /// Severity of a log entry. The differently spelled names are the same level.
    /// </summary>
    public enum ELogType
    {
        DEBUG = 0,
        Error = 1,
        ERROR = Error,
        eError = Error,
        Fatal = 2,
        fatal = Fatal,
    }
}
