using System;
using System.Collections.Generic;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    public class AnchorAdjuster
    {
        public AnchorAdjuster() { }

        /// <summary>
        /// Two null values are equal. Otherwise SI values must match exactly, with no tolerance.
        /// </summary>
        protected class LinearComparer : IEqualityComparer<Linear>
        {
            public bool Equals(Linear x, Linear y)
            {
                if (y.IsNull() && x.IsNull())
                    return true;
                else if (y.IsNull() || x.IsNull())
                    return false;

                return (x.ValueSI == y.ValueSI);
            }

            public int GetHashCode(Linear obj)
            {
                if (obj.IsNull())
                    return 0;

                return obj.ValueSI.GetHashCode();
            }
        }

        /// <summary>
        /// Leaves the first anchor at its edge distance and spaces the rest evenly up to railLength
        /// minus that distance. Example: rail 1000 mm, x 100 mm, 3 anchors gives spacer 800, so
        /// positions 100, 500 and 900.
        /// </summary>
        public void Adjust(Linear railLength, IEnumerable<IAnchor> anchors)
        {
            var singleAnchor = anchors.ThrowIfNull(nameof(anchors)).FirstOrDefault();
            if (singleAnchor == null)
                return;

            singleAnchor.x.ValueSI = singleAnchor.Properties.x.ValueSI;

            var tempAnchor = anchors.LastOrDefault();

            // Single() throws unless every anchor has the same Properties.x, compared by SI value.
            Linear spacer = railLength - 2 * anchors
                                                .Select(anchor => anchor.Properties.x)
                                                .Distinct(new LinearComparer())
                                                .Single();

            // Except uses default equality and returns distinct items, so repeated references
            // collapse to one.
            List<IAnchor> anchor2 = anchors.Except(new IAnchor[] { singleAnchor }).ToList();
            for (int j = 0; j < anchor2.Count; j++)
            {
                anchor2[j].x.ValueSI = (singleAnchor.Properties.x + spacer / (double)anchor2.Count * (j + 1)).ValueSI;
            }
        }
    }
}
