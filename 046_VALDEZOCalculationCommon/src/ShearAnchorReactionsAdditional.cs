/*
 * Carries three reaction lists that stay null until a caller assigns them, since no property has
 * an initializer.
 */
using System.Collections.Generic;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    class ShearAnchorReactionsAdditional : IShearAnchorReactionsAdditional
    {
        public List<double> ShearAnchorReactions { get; set; }
        public List<double> AbsShearAnchorReactions { get; set; }
        public List<double> GTnullShearAnchorReactions { get; set; }
    }
}
