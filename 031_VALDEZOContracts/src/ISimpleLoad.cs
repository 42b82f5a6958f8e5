/*
 * Defines a single load that is both characteristic and design, and carries its load type and a
 * measured load distance.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using SellaVia.Measurement;
using SellaVia.Data;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// ExpandableObjectConverter lets property grids expand the load into its members.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ISimpleLoad : ICharacteristicLoad, IDesignLoad
    {
        ESimpleLoadType Type { get; set; }
        IMeasurementProperty<Linear> LoadDistance { get; }
    }
}
