/*
 * Checks a rail's anchor layout and bolt list against the limits stored in the anchors' own
 * properties. Distance comparisons are rounded to ten decimals of the SI value so floating-point
 * noise does not report a violation. An empty anchor list, or fewer than two anchors for the
 * spacing checks, counts as no violation.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;

namespace VALDEZO.Validation.Extensions
{
    public static class RailExtensions
    {
        public static bool ViolatesAnchorStartDistance(this IRail rail)
        {
            if (rail.ThrowIfNull(nameof(rail)).Anchors.Count == 0)
            {
                return false;
            }

            var firstAnchor = rail.Anchors.First();

            // The first anchor's position must equal its prescribed edge distance exactly,
            // compared with object.Equals on the measurement values.
            return !object.Equals(firstAnchor.x, firstAnchor.Properties.x);
        }

        public static bool ViolatesAnchorEndDistance(this IRail rail)
        {
            if (rail.ThrowIfNull(nameof(rail)).Anchors.Count == 0)
            {
                return false;
            }

            var lastAnchor = rail.Anchors.Last();

            // The remaining end distance, Length minus the last anchor's position, must equal the
            // prescribed edge distance Properties.x, so the difference must round to zero.
            return Math.Round((rail.Properties.Length - lastAnchor.x - lastAnchor.Properties.x).ValueSI, 10) != 0;
        }

        public static bool ViolatesAnchorIntermediateDistance(this IRail rail)
        {
            return rail.IntermediateAnchorDistanceIsTooSmall()
                || rail.IntermediateAnchorDistanceIsTooLarge();
        }

        public static bool IntermediateAnchorDistanceIsTooSmall(this IRail rail)
        {
            if (rail.ThrowIfNull(nameof(rail)).Anchors.Count < 2)
            {
                return false;
            }

            var firstAnchor = rail.Anchors.First();

            // Uses the even spacing implied by the rail, not the actual anchor positions: Length
            // 1000 mm, edge 100 mm and 5 anchors give (1000 - 200) / 4 = 200 mm, which is compared
            // with the first anchor's Smin.
            return Math.Round(((rail.Properties.Length - (firstAnchor.Properties.x * 2)) / ((double)rail.Anchors.Count - 1)).ValueSI, 10) < Math.Round(firstAnchor.Properties.Smin.ValueSI, 10);
        }

        public static bool IntermediateAnchorDistanceIsTooLarge(this IRail rail)
        {
            if (rail.ThrowIfNull(nameof(rail)).Anchors.Count < 2)
            {
                return false;
            }

            var firstAnchor = rail.Anchors.First();

            // Same even spacing as above, compared with the first anchor's Smax.
            return Math.Round(((rail.Properties.Length - (firstAnchor.Properties.x * 2)) / ((double)rail.Anchors.Count - 1)).ValueSI, 10) > Math.Round(firstAnchor.Properties.Smax.ValueSI, 10);
        }

        public static bool SupportsBoltDiameter(this IRail rail, Linear boltDiameter)
        {
            // A missing or NaN diameter imposes no restriction, so it is treated as supported.
            if (boltDiameter == null || double.IsNaN(boltDiameter.ValueSI))
            {
                return true;
            }

            if (rail.ThrowIfNull(nameof(rail)).Bolts == null)
            {
                return false;
            }

            // Supported only if some bolt's diameter equals the given one under object.Equals.
            return rail.Bolts.Where(bolt => object.Equals(bolt.Geometry.Diameter, boltDiameter)).Count() > 0;
        }

        public static bool IsBoltsEmpty(this IRail rail)
        {
            if (rail.ThrowIfNull(nameof(rail)).Bolts == null)
            {
                return true;
            }
            return rail.Bolts.Count == 0;
        }
    }
}
