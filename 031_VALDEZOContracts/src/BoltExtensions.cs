/*
 * Extension queries that list the lengths or diameters of bolts that have geometry, sorted
 * ascending by SI value; bolts without geometry are skipped.
 */
using FentaVan.Extensions;
using FentaVan.Formula;
using SellaVia.Measurement;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Contracts
{
    public static class BoltExtensions
    {
        public static IEnumerable<Linear> GetLengths(this IEnumerable<IBolt> bolts)
        {
            bolts.ThrowIfNull(nameof(bolts));

            // The query runs lazily on enumeration and keeps duplicates, so three bolts of equal
            // length give three entries; the check on bolts runs at call time, not on enumeration.
            return bolts.Where((bolt) => bolt.Geometry != null)
                        .Select((bolt) => bolt.Geometry.Length)
                        .OrderBy((length) => length.ValueSI);
        }

        public static IEnumerable<Linear> GetLengths(this IEnumerable<IBolt> bolts, Linear diameter)
        {
            bolts.ThrowIfNull(nameof(bolts));

            return bolts.Where((bolt) => bolt.Geometry != null)
                        .Where((bolt) => object.Equals(bolt.Geometry.Diameter, diameter))
                        .Select((bolt) => bolt.Geometry.Length)
                        .OrderBy((length) => length.ValueSI);
        }

        public static IEnumerable<Linear> GetDiameter(this IEnumerable<IBolt> bolts)
        {
            bolts.ThrowIfNull(nameof(bolts));

            return bolts.Where((bolt) => bolt.Geometry != null)
                        .Select((bolt) => bolt.Geometry.Diameter)
                        .OrderBy((diameter) => diameter.ValueSI);
        }
    }
}
