/*
 * Read-only description of a concrete grade: a name, four Distributedload values and one plain
 * double factor.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IConcrete
    {
        string Name { get; }
        Distributedload EModul { get; }
        Distributedload FckCube { get; }
        Distributedload FckCyl { get; }
        Distributedload Fbd { get; }
        double GammaMc { get; }
    }
}
