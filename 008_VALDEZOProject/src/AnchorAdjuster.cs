/*
 * Spaces anchors along a rail. The first anchor sits at the edge distance from its properties, and
 * the rest go at equal steps across the length left after taking that distance off both ends. The
 * nested comparer matches Linear values by SI value.
 */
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

        public void Adjust(Linear railLength, IEnumerable<IAnchor> anchors)
        {
            // Returns without changing anything when the sequence is empty.
            var firstAnchor = anchors.ThrowIfNull(nameof(anchors)).FirstOrDefault();
            if (firstAnchor == null)
                return;

            firstAnchor.x.ValueSI = firstAnchor.Properties.x.ValueSI;

            var tempAnchor = anchors.LastOrDefault();

            // Single throws unless all anchors share one Properties.x by SI value, since the same
            // edge distance is taken off both ends.
            Linear spacer = railLength - 2 * anchors
                                                .Select(anchor => anchor.Properties.x)
                                                .Distinct(new LinearComparer())
                                                .Single();

            List<IAnchor> otherAnchors = anchors.Except(new IAnchor[] { firstAnchor }).ToList();
            for (int j = 0; j < otherAnchors.Count; j++)
            {
                // Example: a 1000 mm rail with a 100 mm edge and three anchors gives spacer 800,
                // so the other two anchors land at 500 and 900, one edge distance short of the
                // end.
                otherAnchors[j].x.ValueSI = (firstAnchor.Properties.x + spacer / (double)otherAnchors.Count * (j + 1)).ValueSI;
            }
        }
    }
}
