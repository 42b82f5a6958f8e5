/*
 * Defines a listener that is called with the sender and the property name when a variable name
 * changes.
 */
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IVarNameServiceListener : IServiceListener
    {
        void OnVarNameChanged(object sender, string propertyName);
    }
}
