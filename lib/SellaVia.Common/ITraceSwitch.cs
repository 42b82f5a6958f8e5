namespace SellaVia.Common
{
    /// <summary>
    /// A trace switch whose level can be shown and set.
    /// </summary>
    public interface ITraceSwitch
    {
    }
}
