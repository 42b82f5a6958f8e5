/*
 * Sizes the supplementary reinforcement bars around one anchor of a rail and returns the bar
 * layout together with its utilization and a lap-splice result. Proof reads geometry, materials
 * and loads from the current position, the rail and the calculation model. It then either searches
 * for a bar spacing by adding bars until the utilization checks pass, or evaluates a given
 * standard layout once. get_fcb supplies the bond strength, and Get_LapSplice derives the lap
 * length from the chosen spacing. During the search, the anchor's shear proof temporarily points
 * at the result object; the previous reference is put back before Proof returns.
 */
using System;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class SupplementaryReinforcementStrategyEOTAAUS
    {
        public SupplementaryReinforcementStrategyEOTAAUS(IApplicationService applicationService, ICalculationModel calculationModel)
        {
            this.applicationService = applicationService;
            valueService = applicationService.GetService<IValueService>();
            CalculationService = applicationService.GetService<ICalculationService>();
            this.calculationModel = calculationModel;
        }

        /// <summary>
        /// Smallest spacing the search can reach, matching the floor of 50 applied to s_re; once
        /// s_re hits it, adding bars cannot tighten the layout further.
        /// </summary>
        private double aMin = 50.0;
        private IApplicationService applicationService;
        private IValueService valueService;
        private ICalculationService CalculationService;
        private ICalculationModel calculationModel;

        public ISupplementaryReinforcementEOTAAUS Proof(IRail rail, int anchorIndex, double dx)
        {
            return Proof(rail, anchorIndex, dx, null);
        }

        /// <summary>
        /// Returns null only when cancellation is pending; a null standard layout starts the
        /// spacing search, and a non-null one is checked in a single pass.
        /// </summary>
        public ISupplementaryReinforcementEOTAAUS Proof(IRail rail, int anchorIndex, double dx, ISupplementaryReinforcementEOTAAUS standardSupplementaryReinforcement)
        {
            if (CalculationService.CancellationPending)
                return null;

            var supplementaryReinforcementCEN = new SupplementaryReinforcementEOTAAUS();
            var position = applicationService.GetService<IViewController>().Model as IPosition; 
            double ls;
            // Rail length assigned to this anchor: the gap to the only neighbour at either end,
            // otherwise half the span between both neighbours, e.g. anchors at 0, 200 and 500 mm
            // give the middle one ls = 250.
            if (anchorIndex == 0)
                ls = rail.Anchors[anchorIndex + 1].x.Value(Linear.mm) - rail.Anchors[anchorIndex].x.Value(Linear.mm);
            else if (anchorIndex == rail.Anchors.Count - 1)
                ls = rail.Anchors[anchorIndex].x.Value(Linear.mm) - rail.Anchors[anchorIndex - 1].x.Value(Linear.mm);
            else
                ls = ((rail.Anchors[anchorIndex + 1].x.Value(Linear.mm) - rail.Anchors[anchorIndex - 1].x.Value(Linear.mm)) / 2.0);
            // Largest absolute design shear of all point loads; LINQ Max throws if the model has
            // no point loads.
            var pointLoadVdMax = this.calculationModel.Pointloads.Max(m => Math.Abs(m.Vd[Pointload.N]));
            var dso = position.Reinforcement.Diameter[Linear.mm];
            var fyk = position.Reinforcement.Fyk[Distributedload.MPa];
            // Material factor for the reinforcement steel
            var gammas = 0.85;

            var Tfix = 0.0;
            // Bracket fixtures take the thickest bracket as tfix, a position without brackets
            // takes the reinforcement setting. Any other fixture type throws.
            switch (position.Common.BracketType)
            {
                case EFixture.TOS_Top:
                case EFixture.TOS_Bottom:
                case EFixture.TOS:
                case EFixture.FOS:
                    Tfix = position.Brackets.Max(m=>m.Geometry.Thickness[Linear.mm]);
                    break;
                case EFixture.None:
                    Tfix = position.Reinforcement.TFix[Linear.mm];
                    break;
                default:
                    throw new NotImplementedException("tfix cannot be assigned.");
            }

            var cmin = position.Geometry.ConcreteCoverBack[Linear.mm];
            var c11 = position.Geometry.c11[Linear.mm];
            var wch = rail.Properties.Bch.Value(Linear.mm);
            var hch = rail.Properties.Hch.Value(Linear.mm);
            var ns1 = rail.Properties.hef[Linear.mm];
            var LS = position.Geometry.ComponentThickness[Linear.mm];
            // Lever arm of the load on the bars, e.g. Tfix 10, hch 30, cover 40 and dso 10 give 5
            // + 40 + 5 = 50 mm.
            var as_ = 0.5 * Tfix + Math.Max(hch, position.Geometry.ConcreteCoverBack[Linear.mm]) + dso / 2.0;
            var cs = Math.Max(hch, position.Geometry.ConcreteCoverBack[Linear.mm]) + dso / 2.0;
            // Internal lever arm, limited by the remaining thickness and by twice hef and twice
            // c11; with LS 200, hef 100 and c11 150 it is min(155, 200, 300) = 155.
            var cs2 = Math.Min(LS - cs, Math.Min(2.0 * ns1, 2.0 * c11));
            var cs2_pro = 0.85 * cs2;
            var designCode = applicationService.GetService<IDesignCodeService>()[position.Common.DesignCode];
            var concrete = designCode.Concretes[0];
            var concreteStr = Convert.ToDouble(position.Material.Concrete);
            var fbd = get_fcb(concreteStr, concrete.GammaMc);
            var Ase = Math.Pow(dso, 2) * Math.PI / 4.0;
            // The shear proof's current reinforcement is kept in shearAnchorProof, and the new
            // object is set in its place until the restore near the end of Proof.
            var anchorProofEOTA = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>();
            var shearAnchorProof = anchorProofEOTA.TempProofs.ShearAnchorProof.SupplementaryReinforcement;
            anchorProofEOTA.TempProofs.ShearAnchorProof.SupplementaryReinforcement = supplementaryReinforcementCEN;
            var VaEd1 = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofEOTA>().TempProofs.VaEd.Value(Pointload.N);
            var c2 = 2.0 * c11 + wch;
            // Upper spacing bound for the search, limited by the tributary length, the edge
            // distance left after cover and 4 dso, and half of c2.
            var smax = Math.Min(ls, Math.Min((c11 - cmin - 4.0 * dso) / 0.25 + wch, c2 / 2.0));
            // Farthest distance from the anchor at which a bar still counts; bars beyond it are
            // dropped in the loop below.
            var smaxLst = Math.Min(Math.Min(ls / 2.0, (c11 - cmin - 4.0 * dso) / 0.5 + wch), 0.75 * c11);
            var Beta_re = 0.0;
            var n0i = 0;
            var s_re = 0.0;
            var nAnchor = Math.Min(3, rail.Anchors.Count);
            // Axial force is split over at most three anchors, so longer rails still divide by 3.
            var Nxd = Math.Abs(this.calculationModel.Pointloads.Sum(m => m.Nxd[Pointload.N]) / nAnchor);
            // Bar tension: the resultant of shear and axial force, raised by as_/cs2_pro + 1; the
            // example values give 50 / 131.75 + 1 ≈ 1.38.
            var Nre = Math.Sqrt(Math.Pow(Math.Max(pointLoadVdMax, VaEd1), 2) + Math.Pow(Nxd, 2)) * (as_ / cs2_pro + 1.0);
            // pr becomes 1.3 only when more than 300 mm of concrete lies beyond cover and bar,
            // otherwise 1.0.
            var pr = LS - Math.Max(cmin, hch) - dso > 300 ? 1.3 : 1.0;
            var mhat = (132.0 - dso) / 100.0;
            do
            {
                if (standardSupplementaryReinforcement == null)
                {
                    n0i = n0i + 1;
                    // Each pass adds one bar, so the spacing shrinks to ls/n0i, clamped to [50,
                    // smax]. With ls 250 and smax 200 this gives 200, 124.9999, 83.3332, 62.4999,
                    // then 50. The 0.0001 keeps ls/s_re at or just above n0i, so the floor below
                    // does not lose a bar to rounding.
                    s_re = Math.Max(50, Math.Min(ls / n0i - 0.0001, smax));
                }
                else
                {
                    n0i = standardSupplementaryReinforcement.n_re;
                    s_re = Math.Max(50, Math.Min(standardSupplementaryReinforcement.s_re.Value(Linear.mm), smax));
                }

                ls = Math.Round(ls, 4);
                s_re = Math.Round(s_re, 4);
                var a = s_re - dso;
                var cd = a / 2.0;
                // Cover factor from the half clear spacing, clamped to [0.7, 1.0]; s_re 100 and
                // dso 10 give cd 45 and 1 − 0.525 = 0.475, raised to 0.7.
                var k3 = Math.Min(Math.Max(1.0 - 0.15 * (cd - dso) / dso, 0.7), 1.0);
                var n0 = (int)Math.Floor(ls / s_re);
                var nstj = 0;
                if (s_re / 2 > smaxLst)
                {
                    // When even the first bar pair would sit beyond smaxLst, no bars count,
                    // Sum_Nstj1 stays 0 and Beta_re becomes infinite if Nre is positive, which
                    // ends the search.
                    n0 = 0;
                }

                var Sum_Lst = 0.0;
                var Sum_Nstj1 = 0.0;
                // Development length, taking the larger of the two expressions, with concrete
                // strength capped at 65.
                var Lst153 = Math.Max(0.50 * pr * k3 * fyk * dso / (mhat * Math.Sqrt(Math.Min(concreteStr, 65))), 0.058 * fyk * pr * dso);
                for (var i = 0; i < n0; i++)
                {
                    // Bars come in pairs on both sides of the anchor: i = 0 and 1 sit at s_re/2,
                    // and i = 2 and 3 at 1.5 s_re. Because s1j only grows, the break stops all
                    // later bars.
                    var s1j = s_re / 2.0 + s_re * Math.Floor(Math.Round(i / 2.0, 3));
                    if (s1j > smaxLst)
                        break;
                    var lj = 0.0;
                    // Embedded length of the bar inside the breakout body; bars outside the
                    // channel width lose half of their offset beyond wch, and bars shorter than 4
                    // dso are skipped without being counted.
                    if (s1j <= wch)
                    {
                        lj = c11 - cmin;
                        if (lj < 4.0 * dso)
                            continue;
                    }
                    else
                    {
                        lj = c11 - cmin - 0.5 * (s1j - wch);
                        if (lj < 4.0 * dso)
                            continue;
                    }

                    Sum_Lst = Sum_Lst + lj;
                    // Bar capacity scales with the embedded length relative to half the
                    // development length, including the 0.85 material factor.
                    var Nstj1 = Ase * gammas * fyk * lj / (0.50 * Lst153);
                    Sum_Nstj1 = Sum_Nstj1 + Nstj1;
                    nstj = nstj + 1;
                }

                Beta_re = Nre / Sum_Nstj1;
                supplementaryReinforcementCEN.ds.Value(Linear.mm, dso);
                supplementaryReinforcementCEN.k1 = pr;
                supplementaryReinforcementCEN.k2 = mhat;
                supplementaryReinforcementCEN.k3 = k3;
                supplementaryReinforcementCEN.Phi_re = gammas;
                supplementaryReinforcementCEN.n_re = nstj;
                supplementaryReinforcementCEN.s_re.Value(Linear.mm, s_re);
                supplementaryReinforcementCEN.a.Value(Linear.mm, a);
                supplementaryReinforcementCEN.cd.Value(Linear.mm, cd);
                supplementaryReinforcementCEN.Lsyt.Value(Linear.mm, Lst153);
                supplementaryReinforcementCEN.Nre.Value(Pointload.N, Nre);
                supplementaryReinforcementCEN.Phi_re_Sum_Nstj.Value(Pointload.N, Sum_Nstj1);
                // The sum without the 0.85 factor is stored alongside the factored one.
                supplementaryReinforcementCEN.Sum_Nstj.Value(Pointload.N, Sum_Nstj1 / gammas);
                supplementaryReinforcementCEN.Sum_Lst.Value(Linear.mm, Sum_Lst);
                supplementaryReinforcementCEN.Beta_re = Beta_re;
                // The loop stops after one pass for a standard layout, on infinite utilization, or
                // when both the bar and concrete interaction utilizations are below the limit.
                // Otherwise it tries one more bar, unless the spacing is already at aMin.
                if (!(standardSupplementaryReinforcement != null || double.IsInfinity(Beta_re) || Beta_re < ProgramProperties.MaxStressUtilization &&
                        anchorProofEOTA.TempProofs.Interaction.Concrete.Beta < ProgramProperties.MaxStressUtilization))
                    {
                        if (Math.Abs(s_re - aMin) < 0.0001)
                            break;
                        continue;}
                break;
            } while (true);
            supplementaryReinforcementCEN.LapSplice = Get_LapSplice(rail, supplementaryReinforcementCEN, fbd, Math.Max(cmin, rail.Properties.Hch.Value(Linear.mm)), dso, 500.0);
            // Restores the shear proof's original reinforcement so that Proof leaves the anchor
            // proof as it found it.
            anchorProofEOTA.TempProofs.ShearAnchorProof.SupplementaryReinforcement = shearAnchorProof;
            return supplementaryReinforcementCEN;
        }

        /// <summary>
        /// Bond strength from the cylinder strength: tensile strength uses a power law up to 50 and
        /// a log law above, with a fixed value of 3.05 above 60. The result is 2.25 × 0.7 × fctm /
        /// γMc, rounded to two decimals, e.g. fck 30 with γMc 1.5 gives about 3.04.
        /// </summary>
        protected double get_fcb(double FckCyl, double gammaMc)
        {
            var lambda = FckCyl;
            var labdaQuas = lambda + 8;
            double C_fctm;
            if (lambda <= 50.001)
            { C_fctm = Convert.ToSingle(0.3 * Math.Pow(lambda, 2f / 3f)); }
            else
            {
                C_fctm = Convert.ToSingle(2.12 * Math.Log(1 + labdaQuas / 10));
            }

            var fctd = 0.7 * C_fctm;
            if (lambda > 59.9999)
                fctd = 3.05f;
            var bond = 2.25 * fctd / gammaMc;
            return Math.Round(bond, 2);
        }

        /// <summary>
        /// Lap length uses the same form as the development length in Proof, with the factor 1.25
        /// and the yield strength read from the position.
        /// </summary>
        private IAnchorageOutsideBreakoutbodyEOTAAUS Get_LapSplice(IRail rail, SupplementaryReinforcementEOTAAUS supplementaryReinforcementCEN, double fbd, double cc2, double ds, double fyk)
        {
            var anchorageOutsideBreakoutbodyEOTAAUS = new AnchorageOutsideBreakoutbodyEOTAAUS();
            var cd = supplementaryReinforcementCEN.a.Value(Linear.mm) / 2.0;
            var position = applicationService.GetService<IViewController>().Model as IPosition;
            var fyk1 = position.Reinforcement.Fyk[Distributedload.MPa];
            var Ls = position.Geometry.ComponentThickness[Linear.mm];
            var cmin = position.Geometry.ConcreteCoverBack[Linear.mm];
            var hch = rail.Properties.Hch.Value(Linear.mm);
            // Same clamped cover factor as k3 in Proof, rebuilt from the stored clear spacing a.
            var c1 = Math.Min(Math.Max(1.0 - 0.15 * (cd - ds) / ds, 0.7), 1.0);
            var fck = Convert.ToDouble(position.Material.Concrete);
            var pr = Ls - Math.Max(cmin, hch) - ds > 300 ? 1.3 : 1.0;
            var mhat = (132.0 - ds) / 100.0;
            var phiLP1 = 1.25;
            anchorageOutsideBreakoutbodyEOTAAUS.Lsyt_lap.Value(Linear.mm, Math.Max(phiLP1 * 0.50 * pr * fyk1 * c1 * ds / (mhat * Math.Sqrt(Math.Min(fck, 65))), 0.058 * fyk1 * pr * ds));
            anchorageOutsideBreakoutbodyEOTAAUS.k1 = pr;
            anchorageOutsideBreakoutbodyEOTAAUS.k2 = mhat;
            anchorageOutsideBreakoutbodyEOTAAUS.k3 = c1;
            anchorageOutsideBreakoutbodyEOTAAUS.k7 = phiLP1;
            anchorageOutsideBreakoutbodyEOTAAUS.fsyk1db0058.Value(Linear.mm, 0.058 * fyk1 * pr * ds);
            anchorageOutsideBreakoutbodyEOTAAUS.k705k1k3fsydb_Div_k2Sqrtfc.Value(Linear.mm, phiLP1 * 0.50 * pr * fyk1 * c1 * ds / (mhat * Math.Sqrt(Math.Min(fck, 65))));
            anchorageOutsideBreakoutbodyEOTAAUS.cd.Value(Linear.mm, cd);
            return anchorageOutsideBreakoutbodyEOTAAUS;
        }

    }
}
