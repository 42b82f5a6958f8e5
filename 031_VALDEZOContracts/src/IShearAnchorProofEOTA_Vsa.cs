/*
 * Extends the EOTA shear proof with two tension design resistances, NRd_sa and NRd_sc.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IShearAnchorProofEOTA_Vsa : IShearAnchorProofEOTA
    {
        Pointload NRd_sa { get; }

        Pointload NRd_sc { get; }
    }
}
