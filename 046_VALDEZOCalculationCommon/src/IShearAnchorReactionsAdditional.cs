/*
 * Bundles the signed, absolute and positive-only shear anchor reaction lists that
 * MovementLoadsStrategy can build.
 */
using System.Collections.Generic;

namespace VALDEZO.Calculation.Common
{
    public interface IShearAnchorReactionsAdditional
    {
        List<double> ShearAnchorReactions { get; }

        List<double> AbsShearAnchorReactions { get; }

        List<double> GTnullShearAnchorReactions { get; }
    }
}
