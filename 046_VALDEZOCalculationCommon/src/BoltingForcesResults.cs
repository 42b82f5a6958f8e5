/*
 * Collects per-bolt force results: the count constructor fills the list with one empty
 * BoltingForces per bolt, while the parameterless one leaves it empty.
 */
using System.Collections.Generic;

using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    class BoltingForcesResults : IBracketBoltingForcesResults
    {
        public List<IBoltingForces> BoltingForces { get; } = new List<IBoltingForces>();

        public BoltingForcesResults() { }

        public BoltingForcesResults(int boltsCount) : this()
        {
            for (int i = 0; i < boltsCount; i++) BoltingForces.Add(new BoltingForces());
        }
    }
}
