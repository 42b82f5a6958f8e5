/*
 * Adds a load-finished callback to SellaVia.Common.IService. The base is named in full because
 * this interface has the same simple name.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IService : SellaVia.Common.IService
    {
        void OnApplicationServiceLoadFinished(IApplicationService sender);
    }
}
