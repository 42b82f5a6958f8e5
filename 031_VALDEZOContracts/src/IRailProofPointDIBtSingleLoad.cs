/*
 * The single-load counterpart of the load-pair proof point: one load, one FEd and one pair of
 * angles, with the same FRd, zulDeltaN and Beta members.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IRailProofPointDIBtSingleLoad : IRailProofPoint
    {
        IDesignLoad Load { get; }

        Pointload FRd { get; }

        Pointload zulDeltaN { get; }

        Pointload FEd { get; }


        double BetaFRd { get; }

        double BetaDeltaN { get; }


        Degree AngleAlpha { get; }

        Degree AngleBeta { get; }
    }
}
