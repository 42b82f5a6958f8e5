/*
 * Contract for a fatigue proof of a rail's anchors from reaction differences and dx.
 */
using System.Collections.Generic;

namespace VALDEZO.Calculation
{
    using VALDEZO.Contracts;

    internal interface IFatigueLoadungAnchorProofStrategy
    {
        void Proof(IRail rail, List<double> deltaNAnchorReaction, double dx);
    }
}
