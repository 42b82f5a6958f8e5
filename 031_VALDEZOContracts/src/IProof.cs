/*
 * Shared base of the proof interfaces, holding one read-only IsSuccessful flag.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IProof
    {
        #region Properties

        bool IsSuccessful { get; }

        #endregion
    }
}
