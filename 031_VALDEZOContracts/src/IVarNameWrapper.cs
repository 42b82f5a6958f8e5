/*
 * Defines a read-only triple that ties a property name to a Name and an Index, all three strings.
 */
namespace VALDEZO.Contracts
{
    public interface IVarNameWrapper
    {
        string PropertyName { get; }
        string Name { get; }
        string Index { get; }
    }
}
