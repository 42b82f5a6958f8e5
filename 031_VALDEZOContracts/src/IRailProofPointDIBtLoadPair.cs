/*
 * A DIBt proof point for two design loads. Each load has its own FEd and its own alpha and beta
 * angles. The point also holds p, b1, b2, the maxima FEdmax and DeltaNmax, and two Beta ratios.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IRailProofPointDIBtLoadPair : IRailProofPoint
    {
        Linear b1 { get; }
        Linear b2 { get; }
        Linear p { get; }

        IDesignLoad Load1 { get; }

        IDesignLoad Load2 { get; }

        Pointload FRd { get; }

        Pointload zulDeltaN { get; }

        Pointload FEd1 { get; }

        Pointload FEd2 { get; }

        Pointload FEdmax { get; }

        Pointload DeltaNmax { get; }

        double BetaFRd { get; }

        double BetaDeltaN { get; }


        Degree AngleAlpha1 { get; }

        Degree AngleAlpha2 { get; }

        Degree AngleBeta1 { get; }

        Degree AngleBeta2 { get; }
    }
}
