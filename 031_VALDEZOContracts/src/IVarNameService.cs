/*
 * Returns a variable-name wrapper for a property name; listeners attach through
 * IAttachableService.
 */
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IVarNameService : IAttachableService<IVarNameServiceListener>
    {
        IVarNameWrapper this[string propertyName] { get; }
    }
}
