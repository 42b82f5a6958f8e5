namespace VALDEZO.Contracts
{
    /// <summary>
    /// Base of every listener that attaches to an <see cref="IAttachableService{ServiceListener}"/>.
    /// </summary>
    public interface IServiceListener
    {
    }
}
