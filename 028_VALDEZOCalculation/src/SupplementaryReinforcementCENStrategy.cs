/*
 * Designs and checks the supplementary reinforcement next to one anchor of a rail and returns the
 * results as a SupplementaryReinforcementCEN. Proof derives the length available to the anchor
 * from the neighbouring anchor positions and reads material and geometry from the current position
 * model into the instance fields. It then loops over trial bar counts until the utilization falls
 * below the program limit or no further bar fits. Each call overwrites those fields, so the fields
 * hold only the inputs of the latest call.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// A class which provides a strategy to calculate the supplementary reinforcement-effect according to EN 1992-4:2018
    /// </summary>
    internal class SupplementaryReinforcementCENStrategy
    {
        #region Fields

        private IApplicationService applicationService;
        private IValueService valueService;

        private double _fyk = 500.0;
        /// <summary>
        /// gammaMs_re and gammaMc start with defaults, but Proof overwrites both from the position
        /// and the concrete before they are used.
        /// </summary>
        private double ds, dsL, a_s, cc, gammaMs_re = 1.15, es, hch, bch, d, h, hef, c1, z, aMax, eMax, a, gammaMc = 1.5;
        private int neff, neff_;
        private double aMin = 50.0;
        private ICalculationModel calculationModel;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// A constructor initializing an instance of type SupplementaryReinforcementCENStrategy
        /// </summary>
        /// <param name="applicationService">The application service</param>
        /// <param name="calculationModel">The calculation model providing the internal forces</param>
        public SupplementaryReinforcementCENStrategy(IApplicationService applicationService, ICalculationModel calculationModel)
        {
            this.applicationService = applicationService;
            this.valueService = this.applicationService.GetService<IValueService>();
            this.calculationModel = calculationModel;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Calculates the support reinforcement
        /// </summary>
        /// <param name="rail">The rail</param>
        /// <param name="anchorIndex">The anchorIndex</param>
        /// <param name="dx">The distance to the rail end</param>
        /// <returns>The instance of type SupplementaryReinforcementCEN containing the calculation results</returns>
        public ISupplementaryReinforcementCEN Proof(IRail rail, int anchorIndex, double dx)
        {
            // A null standard reinforcement makes the other overload search for the bar count
            // instead of reusing a given one.
            return this.Proof(rail, anchorIndex, dx, null);
        }

        /// <summary>
        /// Calculates the support reinforcement
        /// </summary>
        /// <param name="rail">The rail</param>
        /// <param name="anchorIndex">The anchorIndex</param>
        /// <param name="dx">The distance to the rail end</param>
        /// <param name="standardSupplementaryReinforcement">The standard supplementary reinforcement, if this shall be kept. This is used to reduce the amount of different standard assemblies for a project</param>
        /// <returns>The instance of type SupplementaryReinforcementCEN containing the calculation results</returns>
        public ISupplementaryReinforcementCEN Proof(IRail rail, int anchorIndex, double dx, ISupplementaryReinforcementCEN standardSupplementaryReinforcement)
        {
            // Returns null when a calculation cancellation is pending, so callers must handle a
            // missing result.
            if (CalculationService.CancellationPending) return null;
            var proof = new SupplementaryReinforcementCEN();
            var position = (this.applicationService.GetService<IViewController>() as SellaVia.Common.IController).Model as IPosition;

            // At either end of the rail the full distance to the single neighbour is available; an
            // interior anchor gets half the distance between its neighbours. For example, anchors
            // at 0, 250 and 500 mm give 250 mm for each case. The rail needs at least two anchors.
            double availableLength;
            if (anchorIndex == 0) //head of the rail
            {
                availableLength = rail.Anchors[anchorIndex + 1].x.Value(Linear.mm) - rail.Anchors[anchorIndex].x.Value(Linear.mm);
            }
            else if (anchorIndex == rail.Anchors.Count - 1) //foot of the rail
            {
                availableLength = rail.Anchors[anchorIndex].x.Value(Linear.mm) - rail.Anchors[anchorIndex - 1].x.Value(Linear.mm);
            }
            else
            {
                availableLength = (rail.Anchors[anchorIndex + 1].x.Value(Linear.mm) - rail.Anchors[anchorIndex - 1].x.Value(Linear.mm)) / 2.0;
            }
            // The largest absolute point load of the whole calculation model, not only the loads
            // on this anchor.
            var VEd = this.calculationModel.Pointloads.Max(m => Math.Abs(m.Vd[Pointload.N]));

            // Must run before a_s and es are computed, because both use ds.
            this.SetDiameters(position);
            this._fyk = position.Reinforcement.Fyk[Distributedload.MPa];
            this.gammaMs_re = position.Reinforcement.GammaMs;
            this.cc = position.Geometry.ConcreteCoverBack[Linear.mm];
            this.c1 = position.Geometry.c11[Linear.mm];
            this.a_s = Math.PI * Math.Pow(ds, 2) * 0.25;
            this.bch = rail.Properties.Bch.Value(Linear.mm);
            this.hch = rail.Properties.Hch.Value(Linear.mm);
            this.h = position.Geometry.ComponentThickness[Linear.mm];
            this.hef = rail.Properties.hef[Linear.mm];
            // Example: hch 30, back cover 35, ds 10, h 200, hef 90 and c1 100 give es 40, d
            // min(160, 180, 200) = 160, and z 136.
            this.es = Math.Max(this.hch, position.Geometry.ConcreteCoverBack[Linear.mm]) + ds / 2.0;
            this.d = Math.Min(this.h - this.es, Math.Min(2.0 * this.hef, 2.0 * this.c1));
            this.z = 0.85 * this.d;
            var NEd = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().VaEd.Value(Pointload.N);

            proof.dx.Value(Linear.mm, dx);
            proof.NaEd.ValueSI = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().NaEd.ValueSI;
            proof.VaEd.ValueSI = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().VaEd.ValueSI;
            proof.fyk.Value(Distributedload.MPa, this._fyk);
            proof.cc.Value(Linear.mm, this.cc);
            proof.ds.Value(Linear.mm, this.ds);
            proof.As.Value(Surface.mm2, this.a_s);
            proof.dsL.Value(Linear.mm, this.dsL);
            proof.d.Value(Linear.mm, this.d);
            proof.z.Value(Linear.mm, this.z);
            proof.es.Value(Linear.mm, this.es);

            // to ensure, that the assembly is within the rail's length
            this.aMax = Math.Min(availableLength, Math.Min((this.c1 - this.cc + 0.5 * this.bch - 4.0 * this.ds) / 0.25, 1.5 * this.c1));

            //to ensure embedment effect
            this.eMax = Math.Min(Math.Min(availableLength / 2.0, (this.c1 - this.cc - 4.0 * this.ds) / 0.5 + this.bch), 0.75 * this.c1);
            double betaS = double.PositiveInfinity;
            double betaSN = 0.0;
            int nmax = 0;
            int nmax_ = 0;
            double NRd = 0.0;
            double gammaMs = 0.7;
            // The governing load is scaled by the lever-arm ratio. For example, 10000 N with es 40
            // and z 136 gives 10000 × 1.294 ≈ 12941 N.
            double existingNHeEd = Math.Max(VEd, NEd) * (this.es / this.z + 1.0);
            var concrete = applicationService.GetService<IDesignCodeService>()[position.Common.DesignCode].Concretes[position.Material.Concrete];
            gammaMc = concrete.GammaMc; // as proof is in initial-state
            // Fbd is multiplied by GammaMc so that the bond sum can divide by gammaMs × gammaMc
            // explicitly.
            var Fbd = concrete.Fbd[Distributedload.N_mm2] * concrete.GammaMc;
            double li = 0;
            // Without a standard reinforcement, the loop repeats while betaS is finite, either
            // utilization is at or above MaxStressUtilization, nmax is below nmax_, and a has not
            // reached aMin.
            do
            {
                if (standardSupplementaryReinforcement == null)
                {
                    nmax++;
                    // Dividing by nmax and subtracting 0.0001 keeps floor(availableLength / a) at
                    // least nmax. For example, 250 mm with two bars gives a = 124.9999 and neff =
                    // 2. The spacing is then bounded by aMax and by 50 mm.
                    this.a = Math.Max(50.0, Math.Min(availableLength / (double)nmax - 0.0001, this.aMax));
                }
                else
                {
                    // A given standard reinforcement fixes n and a, so the body runs exactly once.
                    nmax = standardSupplementaryReinforcement.n;
                    this.a = Math.Max(50.0, Math.Min(standardSupplementaryReinforcement.a.Value(Linear.mm), this.aMax));
                }

                // Rounding both values to four decimals keeps the floor below from dropping a bar
                // through floating-point noise.
                availableLength = Math.Round(availableLength, 4);
                this.a = Math.Round(this.a, 4);

                this.neff = (int)Math.Floor(availableLength / this.a);

                double l = 2.0 * (this.c1 - this.cc); //maximum available width of the concrete member at first

                // Caps the bar count by how many bars at spacing a fit along the perimeter 2·bch +
                // 2·l.
                nmax_ = (int)Math.Floor((2.0 * this.bch + 2.0 * (l)) / this.a);

                this.neff = Math.Min(this.neff, nmax_);
                neff_ = 0;
                NRd = 0;

                // If even the nearest bar pair lies beyond eMax, no bar counts, NRd stays 0 and
                // betaS becomes infinite, which ends the loop.
                if(this.a/2.0 > eMax)
                {
                    neff = 0;
                }

                for (int i = 0; i < this.neff; i++)
                {

                    // Bars are placed in pairs on both sides of the anchor. With a = 100, indices
                    // 0 and 1 lie at 50 mm and indices 2 and 3 lie at 150 mm.
                    double e = this.a / 2.0 + this.a * Math.Floor(Math.Round((double)i / 2.0, 3));

                    if (e > eMax)
                    {
                        // e only grows with i, so every later bar would also lie beyond eMax.
                        break;
                    }

                    li = 0.0;
                    
                    // Within the channel width the full anchorage c1 − cc counts. Beyond it the
                    // length shrinks by half the overhang. For example, c1 100, cc 30, bch 40 and
                    // e 60 give 60 mm. Bars shorter than 4·ds are skipped and not counted in
                    // neff_.
                    if (e <= this.bch)
                    {
                        li = this.c1 - this.cc;
                        if (li < 4.0 * this.ds)
                            continue;
                    }
                    else
                    {
                        li = this.c1 - this.cc - 0.5 * (e - this.bch);
                        if (li < 4.0 * this.ds)
                            continue;
                    }
                    
                    // Adds the bond resistance of this bar's anchorage length using the local
                    // partial factor 0.7.
                    NRd += li * Math.PI * ds * Fbd / (gammaMs * gammaMc);
                    neff_++;

                }

                // Steel capacity uses neff_, the number of bars actually anchored.
                var NRk = neff_ * a_s * _fyk ;

                // The bond sum is capped by the steel resistance of the counted bars.
                NRd = Math.Min(NRd, NRk / gammaMs_re);

                betaS = existingNHeEd / NRd;
                // Adds the anchor's concrete cone tension utilization to the reinforcement
                // utilization.
                betaSN = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().TensionAnchorProof.Beta_N_c + betaS;

            } while (standardSupplementaryReinforcement == null && !double.IsInfinity(betaS) && (!(betaS < ProgramProperties.MaxStressUtilization && betaSN < ProgramProperties.MaxStressUtilization)) && nmax < nmax_ && !(Math.Abs(a - aMin) < 0.0001));

            proof.GammaMs_re = this.gammaMs_re;
            // n is the last trial bar count; neff is the number of bars that actually contributed.
            proof.n = nmax;
            proof.neff = this.neff_;
            proof.a.Value(Linear.mm, this.a);
            proof.aMax.Value(Linear.mm, this.aMax);
            proof.eMax.Value(Linear.mm, this.eMax);

            proof.NhEd_re.Value(Pointload.N, existingNHeEd);
            proof.NRd_a.Value(Pointload.N, NRd);
            proof.NRk_re.Value(Pointload.N, this.neff_ * this.a_s * this._fyk);
            proof.NRd_re.Value(Pointload.N, proof.NRk_re.Value(Pointload.N) / proof.GammaMs_re);
            // The steel area needed to carry the governing edge load at design yield stress.
            proof.As_edge.Value(Surface.mm2, existingNHeEd / (this._fyk / proof.GammaMs_re));
            proof.Sum_li.Value(Linear.mm, li);
            proof.BetaA = betaS;
            proof.BetaN_BetaA = betaSN;

            return proof;
        }

        /// <summary>
        /// Sets the bar diameter from the position. It also sets dsL: 12 for 8 mm or 10 mm bars,
        /// and 16 for any other diameter.
        /// </summary>
        private void SetDiameters(IPosition pos)
        {
            this.ds = pos.Reinforcement.Diameter[Linear.mm];

            // Tolerance for comparing the stored diameter with 8 and 10 despite floating-point
            // representation.
            double distance = 1e-4;

            if (Math.Abs(ds - 8) < distance || Math.Abs(ds - 10) < distance)
            {
                this.dsL = 12;
            }
            else
            {
                this.dsL = 16;
            }
        }
        #endregion Methods
    }

}
