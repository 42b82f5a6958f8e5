using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// An implementation of the ISupplementaryReinforcementETAD.
    /// </summary>
    internal class SupplementaryReinforcementETAD : SupplementaryReinforcement, ISupplementaryReinforcementETAD
    {
        #region Fields

        /// <summary>
        /// Both sets of results share the result type: the "_re" betas belong to the edge check,
        /// the others to the general check.
        /// </summary>
        private double _betaV = 0.0;
        private double _betaN_betaV = 0.0;
        private int _n = 0;
        private int _neff = 0;

        private double _GammaMs_re = 0;

        /// <summary>
        /// Each measurement is created once here and never replaced. Callers write values into the
        /// returned instances, so the getters expose mutable state.
        /// </summary>
        private SellaVia.Measurement.Surface _as = Surface.Create();
        private SellaVia.Measurement.Linear _dsL = Linear.Create();
        private SellaVia.Measurement.Linear _d = Linear.Create();
        private SellaVia.Measurement.Linear _z = Linear.Create();
        private SellaVia.Measurement.Linear _es = Linear.Create();
        private SellaVia.Measurement.Linear _cc = Linear.Create();
        private SellaVia.Measurement.Linear _aMax = Linear.Create();
        private SellaVia.Measurement.Linear _eMax = Linear.Create();
        private SellaVia.Measurement.Pointload _VRk_c_re_max = Pointload.Create();
        private SellaVia.Measurement.Pointload _VRk_c_re_max_As = Pointload.Create();
        private SellaVia.Measurement.Pointload _VRk_c_bond = Pointload.Create();
        private SellaVia.Measurement.Pointload _VRk_c_hook = Pointload.Create();
        private SellaVia.Measurement.Pointload _VRd_re = Pointload.Create();
        private SellaVia.Measurement.Pointload _VRk_c_re = Pointload.Create();
        private SellaVia.Measurement.Pointload _VRk_re = Pointload.Create();
        private SellaVia.Measurement.Distributedload _fyk = Distributedload.Create();


        /// <summary>
        /// The −1 default marks an edge check that has not run. IsSuccessful requires non-negative
        /// values, so an unset proof always reports failure.
        /// </summary>
        private double _betaV_re = -1.0;
        private double _betaN_betaV_re = -1.0;


        #endregion

        #region Constructors


        /// <summary>
        /// A constructor initializing an instance of type SupplementaryReinforcementETAD
        /// </summary>
        public SupplementaryReinforcementETAD()
        {
        }
        #endregion

        #region Properties



        /// <summary>
        /// Success requires both edge utilisations to lie in [0, MaxStressUtilization). The general
        /// BetaV and BetaN_BetaV do not enter here, though they do enter Beta.
        /// </summary>
        public override bool IsSuccessful
        {
            get
            {
                // The upper bound is strict, so a utilisation exactly at the limit fails.
                return this._betaV_re >= 0.0 && this._betaV_re < ProgramProperties.MaxStressUtilization
                    && this._betaN_betaV_re >= 0.0 && this._betaN_betaV_re < ProgramProperties.MaxStressUtilization;
            }
        }

        /// <summary>
        /// Gets the area of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Surface As
        {
            get
            {
                return _as;
            }
        }

        /// <summary>
        /// Gets the length of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Linear dsL
        {
            get
            {
                return _dsL; 
            }
        }

        /// <summary>
        /// Gets the maximum allowed concrete cone resistance of the standard reinforcement under tension load
        /// </summary>
        public SellaVia.Measurement.Pointload VRk_c_re_max
        {
            get
            {
                return _VRk_c_re_max ;
            }
        }

        /// <summary>
        /// Gets the maximum concrete cone resistance of the standard reinforcement under shear load in the case of full effectiveness
        /// </summary>
        public SellaVia.Measurement.Pointload VRk_c_re_max_As
        {
            get
            {
                return _VRk_c_re_max_As;
            }
        }

        /// <summary>
        /// Gets the maximum concrete cone resistance of the standard reinforcement under shear load considering bond-failure
        /// </summary>
        public SellaVia.Measurement.Pointload VRk_c_bond
        {
            get
            {
                return _VRk_c_bond;
            }
        }

        /// <summary>
        /// Gets the maximum concrete cone resistance of the standard reinforcement under shear load considering hook-failure
        /// </summary>
        public SellaVia.Measurement.Pointload VRk_c_hook
        {
            get
            {
                return _VRk_c_hook;
            }
        }

        /// <summary>
        /// Gets the design-value of the applied supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Pointload VRd_re
        {
            get
            {
                return _VRd_re;
            }
        }

        /// <summary>
        /// Gets the concrete-cone resistance of the applied supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Pointload VRk_c_re
        {
            get
            {
                return _VRk_c_re;
            }
        }

        /// <summary>
        /// Gets the characteristic resistance of the applied supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Pointload VRk_re
        {
            get
            {
                return _VRk_re;
            }
        }


        /// <summary>
        /// Gets the effective lever-arm of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Linear d
        {
            get
            {
                return this._d;
            }
        }

        /// <summary>
        /// Gets the lever-arm of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Linear z
        {
            get
            {
                return this._z;
            }
        }

        /// <summary>
        /// Gets the concrete-cover at the back of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Linear cc
        {
            get
            {
                return this._cc;
            }
        }

        /// <summary>
        /// Gets the embedment depth of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Linear es
        {
            get
            {
                return this._es;
            }
        }

        /// <summary>
        /// Gets the maximum allowed spacing of the supplementary reinforcement
        /// </summary>
        public SellaVia.Measurement.Linear aMax
        {
            get
            {
                return this._aMax;
            }
        }

        /// <summary>
        /// Gets the minimum allowed distance to the anchor row
        /// </summary>
        public SellaVia.Measurement.Linear eMax
        {
            get
            {
                return this._eMax;
            }
        }

        /// <summary>
        /// Gets the number of stirrups of the supplementary reinforcement
        /// </summary>
        public int n
        {
            get
            {
                return this._n;
            }
            // Setters are internal so that only calculation code can write the results; consumers
            // of the interface only read them.
            internal set
            {
                this._n = value;
            }
        }

        /// <summary>
        /// Gets the number of effective stirrups of the supplementary reinforcement
        /// </summary>
        public int neff
        {
            get
            {
                return this._neff;
            }
            internal set
            {
                this._neff = value;
            }
        }

        /// <summary>
        /// Gets the total combined utilization factor of both directions (tension and shear) of the supplementary reinforcement
        /// </summary>
        public double BetaN_BetaV
        {
            get
            {
                return this._betaN_betaV;
            }
            internal set
            {
                this._betaN_betaV = value;
            }
        }

        /// <summary>
        /// Gets the calculated utilization factor of the shear direction of the supplementary reinforcement
        /// </summary>
        public double BetaV
        {
            get
            {
                return this._betaV;
            }
            internal set
            {
                this._betaV = value;
            }
        }

        /// <summary>
        /// Gets the total combined utilization factor of both directions (tension and shear) of the supplementary reinforcement at edge
        /// </summary>
        public double BetaN_BetaV_re
        {
            get
            {
                return this._betaN_betaV_re;
            }
            internal set
            {
                this._betaN_betaV_re = value;
            }
        }

        /// <summary>
        /// Gets the calculated utilization factor of the shear direction of the supplementary reinforcement at edge
        /// </summary>
        public double BetaV_re
        {
            get
            {
                return this._betaV_re;
            }
            internal set
            {
                this._betaV_re = value;
            }
        }

        /// <summary>
        /// Gets the utilization factor of the supplementary-reinforcement
        /// </summary>
        public override double Beta
        {
            get
            {
                // The reported utilisation is the largest of the four betas. An unset edge value
                // of −1 never governs while any other beta is non-negative.
                return Math.Max(Math.Max(Math.Max(this.BetaV, this.BetaV_re), this.BetaN_BetaV), this.BetaN_BetaV_re);
            }
        }

        /// <summary>
        /// Gets the yield stress of the supplementary reinforcement
        /// </summary>
        public Distributedload fyk
        {
            get
            {
                return this._fyk;
            }
        }

        /// <summary>
        /// Gets the gammaMs for the standard and shear reinforcement provided
        /// </summary>
        public double GammaMs_re
        {
            get
            {
                // The default of 0 means an unset factor would divide by zero in any derived
                // design value, so the strategy must set it before use.
                return this._GammaMs_re;
            }
            internal set
            {
                this._GammaMs_re = value;
            }
        }


        #endregion Properties
    }


}
