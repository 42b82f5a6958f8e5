/*
 * Contract for a rail proof that needs only the rail.
 */
namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface IRailProofStrategy
    {
        void Proof(IRail rail);
    }
}
