/*
 * Adds the EOTA resistances NRkss, VRkss and M0Rks and the factors GammaNMss and GammaMss.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IBoltValuesEOTA : IBoltValues
    {

        Pointload NRkss { get; }
        Pointload VRkss { get; }
        PointMoment M0Rks { get; }
        double GammaNMss { get; }
        double GammaMss { get; }
    }
}
