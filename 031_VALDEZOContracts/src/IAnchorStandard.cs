namespace VALDEZO.Contracts
{
    /// <summary>
    /// A standard anchor of the catalogue; its profile tells the anchor type.
    /// </summary>
    public interface IAnchorStandard : IAnchor
    {
    }
}
