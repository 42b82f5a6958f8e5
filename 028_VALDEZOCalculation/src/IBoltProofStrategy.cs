/*
 * Contract for a bolt proof that needs only the rail.
 */
namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface IBoltProofStrategy
    {
        void Proof(IRail rail);
    }
}
