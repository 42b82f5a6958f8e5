/*
 * One entry of bolting forces made of three Pointload values; IBracketBoltingForcesResults holds a
 * list of these.
 */
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltingForces
    {
        Pointload Vx { get; }
        Pointload Vy { get; }
        Pointload N { get; }
    }
}
