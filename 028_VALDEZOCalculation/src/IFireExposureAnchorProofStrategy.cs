/*
 * Contract for a fire-exposure proof of a rail's anchors, given dx.
 */
namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface IFireExposureAnchorProofStrategy
    {
        void Proof(IRail rail, double dx);
    }
}
