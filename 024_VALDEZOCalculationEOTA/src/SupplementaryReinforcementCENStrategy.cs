/*
 * Checks the supplementary reinforcement bars around one anchor of a rail. Proof turns the anchor
 * spacing, position geometry, rail properties and concrete data into a tension force for the bars.
 * It then tries bar spacings until the bond and steel resistance of the effective bars is high
 * enough, and returns the filled result with a lap splice length. Intermediate values live in
 * instance fields that every Proof call overwrites, and SetDiameters must run before anything that
 * reads ds. Get_beta_N, the alpha helpers and Get_cd feed the spacing loop, and Get_LapSplice runs
 * once on the final result.
 */
using System;
using System.Linq;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    class SupplementaryReinforcementCENStrategy
    {
        private IApplicationService applicationService;
        private IValueService valueService;
        /// <summary>
        /// Proof replaces the starting values of _fyk, gammaMs_re and gammaMc before they are used.
        /// aMin is the spacing of 50 at which the search loop stops.
        /// </summary>
        double ds, dsL, a_s, cc, es, hch, bch, d, h, hef, c1, z, aMax, eMax, _fyk = 500, gammaMs_re = 1.15, gammaMc = 1.5, aMin = 50;
        int neff, neff_;
        double s_re;
        ICalculationService CalculationService;
        ICalculationModel calculationModel;
        double tfix;
        public SupplementaryReinforcementCENStrategy(IApplicationService applicationService, ICalculationModel calculationModel)
        {
            this.applicationService = applicationService;
            this.valueService = applicationService.GetService<IValueService>();
            this.CalculationService = applicationService.GetService<ICalculationService>();
            this.calculationModel = calculationModel;
        }
        /// <summary>
        /// Runs the spacing search with no preset reinforcement, so the bar count rises by one on
        /// each pass.
        /// </summary>
        public ISupplementaryReinforcementCEN Proof(IRail rail, int anchorIndex, double dx)
        {
            return Proof(rail, anchorIndex, dx, null);
        }
        public ISupplementaryReinforcementCEN Proof(IRail rail, int anchorIndex, double dx, ISupplementaryReinforcementCENEOTA standardSupplementaryReinforcement)
        {

            // Returns null instead of a result when the calculation is being cancelled, so callers
            // must allow for a null result.
            if (this.CalculationService.CancellationPending)
                return null;
            SupplementaryReinforcementCEN supplementaryReinforcementCEN = new SupplementaryReinforcementCEN();
            IPosition position = (this.applicationService.GetService<IViewController>().Model as IPosition);

            // e is the rail length assigned to this anchor: the gap to the only neighbour at
            // either end, otherwise half the span between both neighbours. For example, neighbours
            // at 100 and 400 give 150. At least two anchors are needed, or the index lookup fails.
            double e;
            if (anchorIndex == 0)
            {
                e = rail.Anchors[anchorIndex + 1].x[Linear.mm] - rail.Anchors[anchorIndex].x[Linear.mm];
            }
            else if (anchorIndex == rail.Anchors.Count - 1)
            {
                e = rail.Anchors[anchorIndex].x[Linear.mm] - rail.Anchors[anchorIndex - 1].x[Linear.mm];
            }
            else
            {
                e = (rail.Anchors[anchorIndex + 1].x[Linear.mm] - rail.Anchors[anchorIndex - 1].x[Linear.mm]) / 2;
            }
            // Largest absolute design shear over all point loads; later the larger of this and the
            // anchor's own VaEd is used.
            double max_V_Ed = this.calculationModel.Pointloads.Max(m => Math.Abs(m.Vd[Pointload.N]));

            // Must run before a_s, es and the loop, because all of them read ds.
            SetDiameters(position);
            this._fyk = position.Reinforcement.Fyk[Distributedload.MPa];

            // Seismic loading uses a steel partial factor of 1; gammaMc is set the same way
            // further down, with 1.2.
            this.gammaMs_re = position.Common.Loading.Loading == ELoading.Seismic ? 1 : position.Reinforcement.GammaMs;

            // tfix comes from the reinforcement input when there is no bracket, or from the
            // thickest bracket for the TOS variants. FOS and any other type throw.
            switch (position.Common.BracketType)
            {
                case EFixture.None:
                    this.tfix = position.Reinforcement.TFix[Linear.mm];
                    break;
                case EFixture.TOS_Top:
                case EFixture.TOS_Bottom:
                case EFixture.TOS:
                    {
                        this.tfix = position.Brackets.Max(m => m.Geometry.Thickness[Linear.mm]);
                    }
                    break;
                case EFixture.FOS:
                default:
                    {
                        throw new NotImplementedException("tfix cannot be assigned.");
                    }
            }
            this.cc = position.Geometry.ConcreteCoverBack[Linear.mm];
            this.c1 = position.Geometry.c11[Linear.mm];
            this.a_s = Math.PI / 4 * Math.Pow(this.ds, 2);
            this.bch = rail.Properties.Bch[Linear.mm];
            this.hch = rail.Properties.Hch[Linear.mm];
            this.h = position.Geometry.ComponentThickness[Linear.mm];
            this.hef = rail.Properties.hef[Linear.mm];
            //Zugr
            this.es = 0.5 * this.tfix + Math.Max(this.hch, position.Geometry.ConcreteCoverBack[Linear.mm]) + this.ds / 2;
            //Hebelarm = 0.85 ohne Nachweis
            this.d = Math.Min(this.h - this.es + 0.5 * this.tfix, Math.Min(2 * this.hef, 2 * this.c1));
            this.z = 0.85 * this.d;
            // Seismic loading scales the bond resistance by 0.85. alpha_gap halves both bond and
            // steel resistance when the annular gap also counts under seismic loading. Otherwise
            // both factors are 1.
            double alpha_eq_NRk_re = 1, alpha_eq_NRd_re = position.Common.Loading.Loading == ELoading.Seismic ? 0.85 : 1;
            double alpha_gap = position.Common.Loading.Loading == ELoading.Seismic && position.Common.Loading.ImpactOfAnnularGap ? 0.5 : 1;

            // The anchor's shear proof points to the new result object while Proof runs; the old
            // reference is kept and put back just before returning.
            IAnchorProofEOTA anchorProof = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>();
            var tempSupplementaryReinforcement = anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement;
            anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = supplementaryReinforcementCEN;

            double vaEd0 = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.VaEd[Pointload.N];

            supplementaryReinforcementCEN.dx[Linear.mm] = dx;
            supplementaryReinforcementCEN.NaEd.ValueSI = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.NaEd.ValueSI;
            supplementaryReinforcementCEN.VaEd.ValueSI = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.VaEd.ValueSI;
            supplementaryReinforcementCEN.fyk[Distributedload.MPa] = this._fyk;
            supplementaryReinforcementCEN.cc[Linear.mm] = this.cc;
            supplementaryReinforcementCEN.ds[Linear.mm] = this.ds;
            supplementaryReinforcementCEN.As[Surface.mm2] = this.a_s;
            supplementaryReinforcementCEN.dsL[Linear.mm] = this.dsL;
            supplementaryReinforcementCEN.d[Linear.mm] = this.d;
            supplementaryReinforcementCEN.z[Linear.mm] = this.z;
            supplementaryReinforcementCEN.es[Linear.mm] = this.es;

            // aMax caps the bar spacing and eMax caps the farthest bar distance from the anchor.
            // Both shrink as c1 minus cover leaves less room beyond 4·ds.
            this.aMax = Math.Min(e, Math.Min((this.c1 - this.cc + 0.5 * this.bch - 4 * this.ds) / 0.25, 1.5 * this.c1));
            this.eMax = Math.Min(Math.Min(e / 2, (this.c1 - this.cc - 4 * this.ds) / 0.5 + this.bch), 0.75 * this.c1);


            double BetaA = double.PositiveInfinity, BetaN_BetaA = 0;

            // beta_N is the anchor's tension utilisation, which is added to the bar utilisation
            // for the combined check.
            double beta_N = this.Get_beta_N(rail, anchorIndex);

            int anchorIndexNew = 0;
            int n_newTheo = 0;
            double NRd_a = 0;
            double N0Rd_a = 0;
            int nMaxRows = Math.Min(3, rail.Anchors.Count);
            // The summed axial load is shared over at most three anchors: two anchors divide by 2,
            // five divide by 3.
            double VaEd_x = Math.Abs(this.calculationModel.Pointloads.Sum(m => m.Nxd[Pointload.N]) / nMaxRows);
            // Resultant of the larger shear and the x share, raised by es/z + 1. With es 40 and z
            // 140.25, that factor is about 1.285.
            double NhEd_re = Math.Sqrt(Math.Pow(Math.Max(max_V_Ed, vaEd0), 2) + Math.Pow(VaEd_x, 2)) * (this.es / this.z + 1);
            var concrete = this.applicationService.GetService<IDesignCodeService>()[position.Common.DesignCode].Concretes[position.Material.Concrete];
            this.gammaMc = position.Common.Loading.Loading == ELoading.Seismic ? 1.2 : concrete.GammaMc;
            // fbd scales the stored design bond strength by gammaMc; the bond sum below divides by
            // gammaMc again.
            double fbd = concrete.Fbd[Distributedload.N_mm2] * gammaMc;
            // Without a preset reinforcement, each pass adds one to anchorIndexNew, which narrows
            // s_re. The loop ends when the checks pass, when n_newTheo is reached or when s_re
            // hits aMin. With a preset reinforcement the loop runs once.
            do
            {
                if (standardSupplementaryReinforcement == null)
                {
                    anchorIndexNew++;
                    // Spacing is e/n, kept between 50 and aMax. Subtracting 1e-4 keeps
                    // floor(e/s_re) at n after rounding: e 200 and n 3 give 66.6666 and floor 3,
                    // whereas 66.6667 would give 2.
                    this.s_re = Math.Max(50, Math.Min(e / anchorIndexNew - 1e-4, this.aMax));
                }
                else
                {
                    //Anzahl der Hybrid-Anker muss von aussen gegeben werden
                    anchorIndexNew = standardSupplementaryReinforcement.n;
                    // The preset spacing is still held between 50 and aMax.
                    this.s_re = Math.Max(50, Math.Min(standardSupplementaryReinforcement.s_re[Linear.mm], this.aMax));
                }
                e = Math.Round(e, 4);
                this.s_re = Math.Round(this.s_re, 4);

                // alpha2 gets an unbounded cover, so cd is half the clear gap between bars. For
                // example, ds 10 and s_re 100 give alpha1 0.7, cd 45, alpha2 0.775 and alpha3
                // 0.5425.
                double alpha1 = this.Get_Alpha1(this.s_re, this.ds), alpha2 = this.Get_Alpha2(this.s_re, this.ds, double.MaxValue), alpha3 = alpha1 * alpha2;

                // Number of bars that fit in e, capped by how many fit along 2·bch plus 4·(c1 −
                // cc). No bars count when half a spacing already exceeds eMax.
                this.neff = (int)Math.Floor(e / this.s_re);
                double sumLength = 2 * (c1 - cc);
                n_newTheo = (int)Math.Floor((2 * bch + 2 * sumLength) / this.s_re);
                this.neff = Math.Min(this.neff, n_newTheo);
                this.neff_ = 0;
                NRd_a = 0;
                N0Rd_a = 0;
                if (this.s_re / 2 > eMax)
                    this.neff = 0;

                double len_Sum = 0;
                double len_Sum2 = 0;
                // Bars come in pairs: x 0 and 1 sit at s_re/2, x 2 and 3 at 1.5·s_re, and so on.
                // The first bar beyond eMax ends the loop.
                for (int x = 0; x < this.neff; x++)
                {
                    double len = this.s_re / 2 + this.s_re * Math.Floor(Math.Round(Convert.ToDouble(x) / 2, 3));
                    if (len > eMax)
                        break;
                    double hi = 0;

                    // hi is the edge distance minus cover, reduced by half the overhang once the
                    // bar lies beyond bch. A bar with hi below 4·ds is skipped and not counted in
                    // neff_.
                    if (len <= bch)
                    {
                        hi = this.c1 - this.cc;
                        if (hi < 4 * this.ds)
                            continue;
                    }
                    else
                    {
                        hi = this.c1 - this.cc - 0.5 * (len - this.bch);
                        if (hi < 4 * this.ds)
                            continue;
                    }
                    // Bond resistance accumulates over the counted bars, and NRd_a is refreshed
                    // after every bar so it holds the factored total.
                    N0Rd_a += hi * Math.PI * this.ds * fbd / (alpha3 * gammaMc);
                    NRd_a = N0Rd_a * alpha_eq_NRd_re * alpha_gap;
                    len_Sum2 += hi;
                    this.neff_ += 1;
                }
                // The steel resistance and bond both use only the bars counted in neff_.
                double NRd_Nstel = this.neff_ * this.a_s * this._fyk * alpha_eq_NRk_re * alpha_gap / this.gammaMs_re;
                // Resistance is the lower of bond and steel. With no counted bars it is 0, so
                // BetaA becomes infinite for a positive force and the search stops on that below.
                NRd_a = Math.Min(NRd_a, NRd_Nstel);
                BetaA = NhEd_re / NRd_a;
                BetaN_BetaA = beta_N + BetaA;
                supplementaryReinforcementCEN.GammaMs_re = this.gammaMs_re;
                supplementaryReinforcementCEN.n = anchorIndexNew;
                supplementaryReinforcementCEN.neff = this.neff_;
                // a is the clear gap between bars: the spacing minus one diameter.
                supplementaryReinforcementCEN.a[Linear.mm] = this.s_re - this.ds;
                supplementaryReinforcementCEN.s_re[Linear.mm] = this.s_re;
                supplementaryReinforcementCEN.aMax[Linear.mm] = this.aMax;
                supplementaryReinforcementCEN.eMax[Linear.mm] = this.eMax;
                supplementaryReinforcementCEN.NhEd_re[Pointload.N] = NhEd_re;
                supplementaryReinforcementCEN.NRd_a[Pointload.N] = NRd_a;
                supplementaryReinforcementCEN.N0Rd_a[Pointload.N] = N0Rd_a;
                supplementaryReinforcementCEN.Alpha_eq_NRk_re = alpha_eq_NRk_re;
                supplementaryReinforcementCEN.Alpha_eq_NRk_re = alpha_eq_NRd_re;
                supplementaryReinforcementCEN.Alpha_gap = alpha_gap;

                // NRk_re includes the gap factor, while N0Rk_re is the bare steel capacity; NRd_re
                // divides NRk_re by gammaMs_re.
                supplementaryReinforcementCEN.NRk_re[Pointload.N] = this.neff_ * this.a_s * this._fyk * alpha_eq_NRk_re * alpha_gap;
                supplementaryReinforcementCEN.N0Rk_re[Pointload.N] = this.neff_ * this.a_s * this._fyk;
                supplementaryReinforcementCEN.NRd_re[Pointload.N] = supplementaryReinforcementCEN.NRk_re[Pointload.N] / supplementaryReinforcementCEN.GammaMs_re;
                // Steel area needed to carry NhEd_re at the design yield stress.
                supplementaryReinforcementCEN.As_edge[Surface.mm2] = NhEd_re / (this._fyk / supplementaryReinforcementCEN.GammaMs_re);
                supplementaryReinforcementCEN.VaEd_x[Pointload.N] = VaEd_x;

                supplementaryReinforcementCEN.Sum_li[Linear.mm] = len_Sum2;
                supplementaryReinforcementCEN.alpha1 = alpha1;
                supplementaryReinforcementCEN.alpha2 = alpha2;
                supplementaryReinforcementCEN.maxVEd[Pointload.N] = max_V_Ed;
                supplementaryReinforcementCEN.BetaA = BetaA;
                supplementaryReinforcementCEN.BetaN_BetaA = BetaN_BetaA;

                supplementaryReinforcementCEN.Beta_re = supplementaryReinforcementCEN.NhEd_re / supplementaryReinforcementCEN.NRd_re;

                if (standardSupplementaryReinforcement == null)
                {
                    // Stops at the first spacing where the bar utilisation, beta_N plus bar
                    // utilisation and the anchor's concrete interaction utilisation all stay below
                    // the limit, or when BetaA is infinite.
                    if (double.IsInfinity(BetaA) ||  
                        (BetaA < ProgramProperties.MaxStressUtilization 
                        && BetaN_BetaA < ProgramProperties.MaxStressUtilization
                        && anchorProof.TempProofs.Interaction.Concrete.Beta < ProgramProperties.MaxStressUtilization))
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }

            } while (anchorIndexNew < n_newTheo && !(Math.Abs(this.s_re - this.aMin) < 1e-4));
            {
                // The lap splice uses the unscaled design bond strength, with the larger of cover
                // and hch as cover.
                supplementaryReinforcementCEN.LapSplice = Get_LapSplice(supplementaryReinforcementCEN, concrete.Fbd[Distributedload.N_mm2], Math.Max(cc, rail.Properties.Hch[Linear.mm]));
            }
            anchorProof.TempProofs.ShearAnchorProof.SupplementaryReinforcement = tempSupplementaryReinforcement;
            return supplementaryReinforcementCEN;
        }
        /// <summary>
        /// Set Parameter ds, dsL
        /// </summary>
        /// <param name="pos"></param>
        private void SetDiameters(IPosition pos)
        {

            this.ds = pos.Reinforcement.Diameter[Linear.mm];
            double epsilon = 0.0001;
            // ds of 8 or 10, within 0.0001, gives dsL 12; any other ds gives 16.
            if (Math.Abs(this.ds - 8.0) < epsilon || Math.Abs(this.ds - 10.0) < epsilon)
            {
                this.dsL = 12.0;
            }
            else
            {
                this.dsL = 16.0;
            }
        }


        /// <summary>
        /// Get the tension force attributable to combined tension (N_Ed) divided by the maximum tension force
        /// that can be transferred based on the failure loads of an individual anchor
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="anchorIndex"></param>
        /// <returns></returns>

        private double Get_beta_N(IRail rail, int anchorIndex)
        {
            // Utilisation is NaEd over the lowest of NRd_p, NRd_c and, when Nsp exists, NRd_sp.
            // For example, NaEd 10 over a minimum of 25 gives 0.4.
            double N_Rd = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.TensionAnchorProof.NRd_p[Pointload.N];
            N_Rd = Math.Min(N_Rd, rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.TensionAnchorProof.NRd_c[Pointload.N]);
            if (rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.TensionAnchorProof.Nsp != null)
            {
                N_Rd = Math.Min(N_Rd, rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.TensionAnchorProof.Nsp.NRd_sp[Pointload.N]);
            }
            return rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.TensionAnchorProof.NaEd[Pointload.N] / N_Rd;

        }

        private double Get_Alpha1(double s_re, double ds)
        {
            // Gives 0.7 once the spacing exceeds 7·ds, for example ds 10 with s_re 80.
            return s_re > 7 * ds ? 0.7 : 1;
        }
        private double Get_Alpha2(double s_re, double ds, double cc)
        {
            double cd = Get_cd(s_re, ds, cc);
            // Clamped to 0.7..1; any cd up to 3·ds gives 1.
            return Math.Min(1, Math.Max(0.7, 1 - 0.15 * (cd - 3 * ds) / ds));
        }
        private double Get_cd(double s_re, double ds, double cc)
        {
            // Half the clear gap between bars, capped by cc.
            return Math.Min((s_re - ds) / 2.0, cc);
        }

        private IAnchorageOutsideBreakoutbodyCENEOTA Get_LapSplice(SupplementaryReinforcementCEN supplementaryReinforcementCEN, double fbd, double cc2)
        {
            AnchorageOutsideBreakoutbodyCENEOTA anchorageOutsideBreakoutbodyCENEOTA = new AnchorageOutsideBreakoutbodyCENEOTA();

            //SigmaSd = Zugspannung im Sekundärbewehrungstab bei a/2 vom Anker ,TR65 Formel 14-15, 
            double A = Math.Pow(this.ds, 2) * Math.PI / 4;
            double Anum = (double)supplementaryReinforcementCEN.neff;
            double sigma_st = this._fyk / supplementaryReinforcementCEN.GammaMs_re;
            double N_SP = supplementaryReinforcementCEN.NhEd_re[Pointload.N];
            double d_lb = ds / 4;
            // SigmaSd spreads NhEd_re over the area of the neff counted bars; lb_rqd is then ds/4
            // · SigmaSd / fbd.
            anchorageOutsideBreakoutbodyCENEOTA.SigmaSd[Distributedload.MPa] = N_SP / (supplementaryReinforcementCEN.neff * A);
            anchorageOutsideBreakoutbodyCENEOTA.lb_rqd[Linear.mm] = d_lb * anchorageOutsideBreakoutbodyCENEOTA.SigmaSd[Distributedload.MPa] / fbd;
            anchorageOutsideBreakoutbodyCENEOTA.alpha1 = 1;
            double cc_ = Get_cd(supplementaryReinforcementCEN.s_re[Linear.mm], ds, cc2);
            // Unlike Get_Alpha2, this subtracts one ds from cd rather than three.
            anchorageOutsideBreakoutbodyCENEOTA.alpha2 = Math.Min(1, Math.Max(0.7, 1 - 0.15 * (cc_ - ds) / ds));
            anchorageOutsideBreakoutbodyCENEOTA.alpha6 = 1.5;
            // Minimum lap length is the largest of 0.45·lb_rqd, 15·ds and 200. For example, ds 12
            // and lb_rqd 300 give max(135, 180, 200) = 200.
            anchorageOutsideBreakoutbodyCENEOTA.l0_min[Linear.mm] = Math.Max(Math.Max(0.3 * anchorageOutsideBreakoutbodyCENEOTA.alpha6 * anchorageOutsideBreakoutbodyCENEOTA.lb_rqd[Linear.mm], 15 * ds), 200);
            // With alpha2 0.7 and lb_rqd 300, l0 = max(315, 200) = 315.
            anchorageOutsideBreakoutbodyCENEOTA.l0[Linear.mm] = Math.Max(anchorageOutsideBreakoutbodyCENEOTA.alpha1 * anchorageOutsideBreakoutbodyCENEOTA.alpha2 * anchorageOutsideBreakoutbodyCENEOTA.alpha6 * anchorageOutsideBreakoutbodyCENEOTA.lb_rqd[Linear.mm], anchorageOutsideBreakoutbodyCENEOTA.l0_min[Linear.mm]);

            return anchorageOutsideBreakoutbodyCENEOTA;
        }
    }
}
