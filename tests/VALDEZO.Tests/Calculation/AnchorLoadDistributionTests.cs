using VALDEZO.Calculation.Common;
using Xunit;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// The rail proofs of every family (EOTA, EOTA-AUS, ETA-D, ICC) share LoadDistribution: a
    /// point load spreads over the anchors within li of it, weighted by a triangle peaking at the
    /// load. Sample case from the shipped database: channel 28/15 (EOTA, Iy = 4060 mm⁴, edge x =
    /// 25 mm), standard length 300 mm with 3 anchors, so anchors at 25, 150 and 275 mm (s = 125).
    /// </summary>
    public class AnchorLoadDistributionTests
    {
        private static LoadDistribution Rail28_15_300(bool isSeismic = false)
        {
            var distribution = new LoadDistribution(isSeismic);
            distribution.Init(4060, 300, 3, 25);
            return distribution;
        }

        [Fact]
        public void PointLoad_SpreadsOverAnchorsByInfluenceTriangle()
        {
            // li = max(13 · Iy^0.05 · √s, s) = max(13 · 4060^0.05 · √125, 125) = 220.204 mm.
            // Nd = 10 kN at x = 100: wing -120.204 .. 320.204 takes all three anchors.
            // weights: 25 → (25 + 120.204) / 220.204 = 0.65941; 150 → 2 - (150 + 120.204) / 220.204
            // = 0.77294; 275 → 2 - (275 + 120.204) / 220.204 = 0.20528; sum 1.63763.
            // reactions = 10000 · w / sum = 4026.60, 4719.87, 1253.53 N.
            var distribution = Rail28_15_300();
            distribution.Calculation(10000, 100);

            Assert.Equal(220.204, distribution.Li, 3);
            Assert.Equal(4026.60, distribution.AnchorReaction[0], 2);
            Assert.Equal(4719.87, distribution.AnchorReaction[1], 2);
            Assert.Equal(1253.53, distribution.AnchorReaction[2], 2);
        }

        [Fact]
        public void Seismic_LimitsSpreadToAnchorSpacing()
        {
            // li = s = 125 mm. Nd = 10 kN at x = 100: wing -25 .. 225 takes anchors 25 and 150.
            // weights: 25 → (25 + 25) / 125 = 0.4; 150 → 2 - (150 + 25) / 125 = 0.6; sum 1.0.
            var distribution = Rail28_15_300(isSeismic: true);
            distribution.Calculation(10000, 100);

            Assert.Equal(125, distribution.Li, 6);
            Assert.Equal(new[] { 4000.0, 6000.0, 0.0 }, distribution.AnchorReaction.ConvertAll(r => System.Math.Round(r, 6)));
        }

        [Fact]
        public void LoadsSuperpose_UntilListIsRenewed_AndLoadsOffTheRailAddNothing()
        {
            var distribution = Rail28_15_300(isSeismic: true);
            distribution.Calculation(10000, 150);
            distribution.Calculation(10000, 150);
            distribution.Calculation(10000, 301);
            Assert.Equal(20000, distribution.AnchorReaction[1], 6);

            distribution.Calculation(10000, 150, true);
            Assert.Equal(10000, distribution.AnchorReaction[1], 6);
        }
    }
}
