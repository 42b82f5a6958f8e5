/*
 * Holds the proof values for one design load and reports its utilization: BetaFRd is FEd over FRd,
 * BetaDeltaN is the load's Delta_N over zulDeltaN, and IsSuccessful requires both ratios to stay
 * below ProgramProperties.MaxStressUtilization.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation {

    [System.Serializable]
    class RailProofPointDIBtSingleLoad : IRailProofPointDIBtSingleLoad {
        #region Private Fields

        private IDesignLoad load;

        private Pointload _FRd = Pointload.Create();
        private Pointload _FEd = Pointload.Create();

        private Pointload _zulDeltaN = Pointload.Create();

        private Degree _AngleAlpha = Degree.Create();
        private Degree _AngleBeta = Degree.Create();

        #endregion Private Fields

        #region Public Constructors

        public RailProofPointDIBtSingleLoad(IDesignLoad load) {
            this.load = load;
        }

        #endregion Public Constructors

        #region Public Properties

        public IDesignLoad Load {
            get { return this.load; }
        }

        public double BetaFRd {
            get {
                // Example: FEd of 30 kN over FRd of 60 kN gives 0.5.
                return this._FEd / this._FRd;
            }
        }

        public double BetaDeltaN {
            get {
                // Reads Delta_N from the load on every call rather than storing it at
                // construction; a magnitude under 0.001 N gives 0 without dividing by zulDeltaN.
                if (System.Math.Abs(this.load.Delta_N[Pointload.N]) < 0.001) {
                    return 0;
                }
                return this.load.Delta_N[Pointload.N] / this._zulDeltaN[Pointload.N];
            }
        }

        public Pointload FRd {
            get {
                return this._FRd;
            }
        }

        public Pointload zulDeltaN {
            get {
                return this._zulDeltaN;
            }
        }

        public Pointload FEd {
            get {
                return this._FEd;
            }
        }

        public Degree AngleAlpha {
            get {
                return this._AngleAlpha;
            }
        }
        public Degree AngleBeta {
            get {
                return this._AngleBeta;
            }
        }

        public bool IsSuccessful {
            get {
                // Strict less-than, so a ratio exactly at the limit fails.
                return this.BetaFRd < ProgramProperties.MaxStressUtilization && this.BetaDeltaN < ProgramProperties.MaxStressUtilization;
            }
        }

        #endregion Public Properties
    }
}
