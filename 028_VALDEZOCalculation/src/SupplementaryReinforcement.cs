/*
 * Holds the values of a supplementary reinforcement check. An abstract base keeps loads and common
 * lengths, and the CEN variant adds further lengths, areas, a distributed load, point-load
 * resistances and two utilizations. All measurement objects are created with the instance and
 * returned by reference from the getters, so other code fills them in place. Counts, utilizations
 * and the partial factor are assigned through internal setters. Beyond combining the two stored
 * utilizations, the classes compute nothing.
 */
using System;
using System.Linq;

using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation
{
    internal abstract class SupplementaryReinforcement : ISupplementaryReinforcement
    {
        #region Attributes

        Linear _a = Linear.Create();
        Linear _ds = Linear.Create();
        Linear _dx = Linear.Create();
        Pointload _NaEd = Pointload.Create();
        Pointload _VaEd = Pointload.Create();
        #endregion

        #region Properties 
        /// <summary>
        /// An auto-property initialised once, so like the fields it always returns the same
        /// Pointload instance.
        /// </summary>
        public Pointload VaEd_x { get; } = Pointload.Create();
        #endregion

        public Pointload NaEd { get { return _NaEd; } }
        public Pointload VaEd { get { return _VaEd; } }
        public Linear a { get { return _a; } }
        public Linear ds { get { return _ds; } }
        public Linear dx { get { return _dx; } }
        /// <summary>
        /// Tangential and normal shear are taken together at dx, so both locations are this proof.
        /// </summary>
        public IAnchorProofMaxEffect LocationParallelTan => this;
        public IAnchorProofMaxEffect LocationParallelNorm => this;
        #region Operations
        public abstract double Beta { get; }
        public abstract bool IsSuccessful { get; }
        #endregion
    }

    internal class SupplementaryReinforcementCEN : SupplementaryReinforcement, ISupplementaryReinforcementCEN
    {
        #region Attributes
        int _n;
        int _neff;
        double _betaA;
        double _betaN_betaA;
        Surface _as = Surface.Create();
        Surface _as_edge = Surface.Create();
        Linear _dsL = Linear.Create();
        Linear _d = Linear.Create();
        Linear _z = Linear.Create();
        Linear _es = Linear.Create();
        Linear _cc = Linear.Create();
        Linear _aMax = Linear.Create();
        Linear _eMax = Linear.Create();
        Distributedload _fyk = Distributedload.Create();
        Pointload _NRd_a = Pointload.Create();
        Pointload _NhEd_re = Pointload.Create();
        Pointload _NRk_re = Pointload.Create();
        Pointload _NRd_re = Pointload.Create();
        /// <summary>
        /// The partial factor 1.15 stays in effect unless the internal GammaMs_re setter replaces
        /// it.
        /// </summary>
        double _GammaMs_re = 1.15;
        #endregion

        #region Properties 
        public Linear Sum_li { get; } = Linear.Create();
        #endregion

        #region Operations
        /// <summary>
        /// Both utilizations must be strictly below the limit, which matches Beta &lt;
        /// MaxStressUtilization since Beta is their maximum. Both start at 0, so a proof whose
        /// utilizations were never assigned passes with Beta 0.
        /// </summary>
        public override bool IsSuccessful =>
            _betaA < ProgramProperties.MaxStressUtilization && _betaN_betaA < ProgramProperties.MaxStressUtilization;

        public override double Beta => Math.Max(_betaA, _betaN_betaA);
        #endregion

        #region values
        public Surface As => _as;
        public Linear dsL => _dsL;
        public int n { get => _n; internal set => _n = value; }
        public int neff { get => _neff; internal set => _neff = value; }
        public Linear aMax => _aMax;
        public Linear eMax => _eMax;
        public Linear d => _d;
        public Linear z => _z;
        public Linear cc => _cc;
        public Linear es => _es;
        public Distributedload fyk => _fyk;
        public double BetaA { get => _betaA; internal set => _betaA = value; }
        public double BetaN_BetaA { get => _betaN_betaA; internal set => _betaN_betaA = value; }
        public Pointload NRd_a => _NRd_a;
        public Pointload NhEd_re => _NhEd_re;
        public Surface As_edge => _as_edge;
        public double GammaMs_re { get => _GammaMs_re; internal set => _GammaMs_re = value; }
        public Pointload NRd_re => _NRd_re;
        public Pointload NRk_re => _NRk_re;
        #endregion
    }
}
