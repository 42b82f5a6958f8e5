using System.Collections.Generic;
using System.Reflection;
using SellaVia.Math;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Contracts;
using Xunit;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// Bracket bolting and load movement, shared by the bracket variants of all families.
    /// </summary>
    public class BracketBoltForcesTests
    {
        [Fact]
        public void Torsion_IsSplitOverBoltsByPolarMoment()
        {
            // Bolts at (0,0) and (100,0), Mz = 50000 Nmm: centroid (50,0), Ips = 50² + 50² = 5000 mm².
            // Fix = Mz·|y|/Ips = 0; Fiy = Mz·|x|/Ips = 50000·50/5000 = 500 N, negative left of the
            // centroid; Fi = Mz·r/Ips = 500 N.
            var polar = new PolarMomentOfInertia();
            polar.Calculate(new List<Vector2D> { new Vector2D(0, 0), new Vector2D(100, 0) }, 50000);

            Assert.Equal(50, polar.CenterPoint.X);
            Assert.Equal(5000, polar.Ips);
            Assert.Equal(new[] { 0.0, 0.0 }, polar.Fix);
            Assert.Equal(new[] { -500.0, 500.0 }, polar.Fiy);
            Assert.Equal(new[] { 500.0, 500.0 }, polar.Fi);
        }

        /// <summary>
        /// An application without services: every call returns null.
        /// </summary>
        public class NoServices : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => null;
        }

        private class Shifts : MovementLoadsStrategyBase
        {
            public Shifts(double step) : base(DispatchProxy.Create<IApplicationService, NoServices>()) { IntermediateStepWidth = step; }
            public List<double> Of(double left, double right) => getDxList(left, right);
        }

        [Fact]
        public void LoadShifts_RunFromLeftToRightInSteps()
        {
            Assert.Equal(new List<double> { -25, -20, -10, 0, 10, 20 }, new Shifts(10).Of(25, 20));
            // a whole multiple does not repeat its end; no step means no movement.
            Assert.Equal(new List<double> { -20, -10, 0 }, new Shifts(10).Of(20, 0));
            Assert.Equal(new List<double> { 0 }, new Shifts(0).Of(100, 100));
        }
    }
}
