/*
 * Holds the proof values for a pair of design loads with distances b1, p and b2 in millimetres,
 * and derives utilization ratios from them. The constructor stores the geometry and both loads and
 * keeps the larger of the two loads' Delta_N. BetaFRd divides the governing action FEdmax by FRd,
 * BetaDeltaN divides DeltaNmax by zulDeltaN, and IsSuccessful passes only when both ratios stay
 * below ProgramProperties.MaxStressUtilization.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation {
    [Serializable]
    class RailProofPointDIBtLoadPair : IRailProofPointDIBtLoadPair {

        #region Private Fields

        private Linear m_b1 = Linear.Create();
        private IDesignLoad load1;

        private Linear m_p = Linear.Create();
        private IDesignLoad load2;

        private Linear m_b2 = Linear.Create();

        private Pointload _FRd = Pointload.Create();
        private Pointload _zulDeltaN = Pointload.Create();

        private Pointload _FEd1 = Pointload.Create();
        private Pointload _FEd2 = Pointload.Create();
        private Pointload _FEdmax = Pointload.Create();

        private Degree _AngleAlpha1 = Degree.Create();
        private Degree _AngleAlpha2 = Degree.Create();

        private Degree _AngleBeta1 = Degree.Create();
        private Degree _AngleBeta2 = Degree.Create();

        private Pointload _DeltaNmax = Pointload.Create();
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The three distances are written in millimetres.
        /// </summary>
        public RailProofPointDIBtLoadPair(double b1, IDesignLoad load1, double p, IDesignLoad load2, double b2) {
            this.m_b1[Linear.mm] = b1;
            this.load1 = load1;

            this.m_p[Linear.mm] = p;
            this.load2 = load2;

            this.m_b2[Linear.mm] = b2;

            // Compares in newtons but stores the larger value in kilonewtons; for Delta_N of 2 kN
            // and 3 kN, DeltaNmax becomes 3 kN, and on a tie load1's value is used.
            _DeltaNmax[Pointload.kN] = load1.Delta_N[Pointload.N] >= load2.Delta_N[Pointload.N] ? load1.Delta_N[Pointload.kN] : load2.Delta_N[Pointload.kN];
        }
        #endregion Public Constructors

        #region Public Properties

        public bool IsSuccessful {
            get {
                // Both checks use strict less-than, so a ratio exactly equal to the limit fails.
                return this.BetaFRd < ProgramProperties.MaxStressUtilization && this.BetaDeltaN < ProgramProperties.MaxStressUtilization;
            }
        }

        public Linear b1 {
            get { return this.m_b1; }
        }

        public Linear b2 {
            get { return m_b2; }
        }

        public Linear p {
            get { return m_p; }
        }

        public IDesignLoad Load1 {
            get { return this.load1; }
        }

        public IDesignLoad Load2 {
            get { return this.load2; }
        }

        public double BetaFRd {
            get {
                // Example: FEdmax of 40 kN over FRd of 50 kN gives 0.8.
                return this.FEdmax / this._FRd;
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

        public Pointload FEd1 {
            get {
                return this._FEd1;
            }
        }

        public Pointload FEd2 {
            get {
                return this._FEd2;
            }
        }

        public Pointload FEdmax {
            get {
                // Returns FEd1 when the two are equal.
                return this._FEd1 >= this._FEd2 ? this._FEd1 : this._FEd2;
            }
        }

        public Degree AngleAlpha1 {
            get {
                return this._AngleAlpha1;
            }
        }
        public Degree AngleAlpha2 {
            get {
                return this._AngleAlpha2;
            }
        }

        public Degree AngleBeta1 {
            get {
                return this._AngleBeta1;
            }
        }
        public Degree AngleBeta2 {
            get {
                return this._AngleBeta2;
            }
        }

        public double BetaDeltaN {
            get {
                // Below 0.001 N the ratio is reported as 0 and zulDeltaN is not divided into.
                if (Math.Abs(this._DeltaNmax[Pointload.N]) < 0.001) {
                    return 0;
                }
                return this._DeltaNmax[Pointload.N] / this._zulDeltaN[Pointload.N];
            }
        }

        public Pointload DeltaNmax {
            get {
                return this._DeltaNmax;
            }
        }
        #endregion Public Properties
    }
}
