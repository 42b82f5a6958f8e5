/*
 * Declares proof overloads that take the shear reactions as an IShearAnchorReactionsAdditional
 * bundle instead of a plain list.
 */
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Common
{
    /// <summary>
    /// With the error flag set to true, any reference to this interface fails to compile.
    /// </summary>
    [Obsolete("Wird derzeitig nicht mehr benutzt!", true)]
    public interface IAnchorProofStrategyAdditional : IAnchorProofStrategy
    {
        void Proof(IRail rail, List<double> tensionAnchorReactions, IShearAnchorReactionsAdditional shearAnchorReactions, double dx);

        void Proof(IRail rail, List<double> tensionAnchorReactions, IShearAnchorReactionsAdditional shearAnchorReactions, List<double> deltaNAnchorReactions, double dx);
    }
}
