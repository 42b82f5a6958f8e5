/*
 * Input model for a calculation: design loads and rails, each held as a mutable List.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ICalculationModel
    {
        List<IDesignLoad> Pointloads { get; }
        List<IRail>       Rails { get; }
    }
}
