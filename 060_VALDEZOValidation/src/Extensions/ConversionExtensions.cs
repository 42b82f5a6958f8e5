/*
 * Turns a sequence of brackets into one design load per bolt, laid out along one axis in
 * millimetres. Each bracket's Distance is added to a running position that serves as that
 * bracket's centre. Its bolts are spread evenly around that centre by BoltSpacing, and a second
 * pass sets each load's s to the gap from the previous load.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using FentaVan.Extensions;
using System;
using System.Collections.Generic;

namespace VALDEZO.Validation.Extensions
{
    internal static class ConversionExtensions
    {
        public static List<IDesignLoad> ToDesignLoads(this IEnumerable<IBracket> brackets, Func<IDesignLoad> loadGenerator)
        {
            var result = new List<IDesignLoad>();

            double currentBracketX = 0;

            foreach (var bracket in brackets)
            {
                // Distance is relative to the previous bracket, so positions accumulate: brackets
                // 300 mm and then 500 mm apart have centres at 300 and 800.
                currentBracketX += bracket.Distance[Linear.mm];

                double startX = 0;

                //odd numbered bolts
                if (bracket.Geometry.NumberOfBolts % 2 == 1)
                {
                    startX = bracket.Geometry.BoltSpacing[Linear.mm] * (bracket.Geometry.NumberOfBolts - 1) / 2;
                }
                //even numbered bolts
                else
                {
                    // Offset from the centre to the first bolt: 4 bolts at 100 mm give 150, so
                    // bolts land at centre -150, -50, +50 and +150; the odd branch gives 100 for 3
                    // bolts.
                    startX = bracket.Geometry.BoltSpacing[Linear.mm] * ((double)bracket.Geometry.NumberOfBolts / 2 - 0.5);
                }

                for (int i = 0; i < bracket.Geometry.NumberOfBolts; i++)
                {
                    var designLoad = loadGenerator();
                    designLoad.x[Linear.mm] = currentBracketX - startX + (i * bracket.Geometry.BoltSpacing[Linear.mm]);
                    result.Add(designLoad);
                }
            }

            for (int i = 0; i < result.Count; i++)
            {
                if (i == 0)
                {
                    // The first load has no predecessor, so its s is its distance from the axis
                    // origin.
                    result[i].s[Linear.mm] = result[i].x[Linear.mm];
                }
                else
                {
                    result[i].s[Linear.mm] = result[i].x[Linear.mm] - result[i - 1].x[Linear.mm];
                }
            }

            return result;
        }
    }
}
