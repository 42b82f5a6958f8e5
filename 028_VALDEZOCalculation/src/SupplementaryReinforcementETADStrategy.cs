/*
 * Checks whether supplementary reinforcement bars beside one anchor of a rail can carry that
 * anchor's load, and searches for a bar spacing that does. Proof reads geometry, material and
 * design-code data from the current view model and from the anchor's existing proof. It first
 * compares the anchor shear with a concrete-edge capacity and stops there if that already fails.
 * Otherwise it repeatedly picks a spacing, sums the hook and bond resistance of the bars that fit,
 * caps the total by steel yield, and stops at the first exit condition met. Working values live in
 * instance fields that each call overwrites.
 */
using SellaVia.Common;
using SellaVia.Log;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace VALDEZO.Calculation
{
    class SupplementaryReinforcementETADStrategy
    {
        private IApplicationService applicationService;
        private IValueService valueService;

        /// <summary>
        /// Only defaults: Proof replaces _fyk, gammaMs_re and gammaMc with the position's
        /// reinforcement and concrete values before they are used.
        /// </summary>
        private double _fyk = 500;
        private double gammaMs_re = 1.15;
        private double gammaMc = 1.5;
        private double ds;
        private double dsL;
        private double a_s;
        private double cc;
        private double es;
        /// <summary>
        /// Lower bound on the bar spacing a, in mm; once a reaches it, the spacing search ends.
        /// </summary>
        private double aMin = 50;
        private double hch;
        private double bch;
        private double d;
        private double h;
        private double hef;
        private double c1;
        private double z;
        private double aMax;
        private double eMax;
        private int neff;
        private int neff_;
        private double a;

        private ICalculationModel calculationModel;

        public SupplementaryReinforcementETADStrategy(IApplicationService applicationService, ICalculationModel calculationModel)
        {
            this.applicationService = applicationService;
            this.calculationModel = calculationModel;
            valueService = applicationService.GetService<IValueService>();
        }

        public ISupplementaryReinforcementETAD Proof(IRail rail, int anchorIndex, double dx) => Proof(rail, anchorIndex, dx, null);

        /// <summary>
        /// When standardSupplementaryReinforcement is given, its n and its a (clamped to
        /// aMin..aMax) are evaluated once instead of searched.
        /// </summary>
        public ISupplementaryReinforcementETAD Proof(IRail rail, int anchorIndex, double dx, ISupplementaryReinforcementETAD standardSupplementaryReinforcement)
        {
            var suppReinforcement = new SupplementaryReinforcementETAD();

            IPosition pos = applicationService.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;

            double anchorSpacing;
            // End anchors take the distance to their one neighbour; inner anchors take half the
            // distance between both neighbours, e.g. neighbours at 100 and 400 mm give 150 mm.
            if (anchorIndex == 0) anchorSpacing = rail.Anchors[anchorIndex + 1].x[Linear.mm] - rail.Anchors[anchorIndex].x[Linear.mm];
            else if (anchorIndex == rail.Anchors.Count - 1) anchorSpacing = rail.Anchors[anchorIndex].x[Linear.mm] - rail.Anchors[anchorIndex - 1].x[Linear.mm];
            else anchorSpacing = (rail.Anchors[anchorIndex + 1].x[Linear.mm] - rail.Anchors[anchorIndex - 1].x[Linear.mm]) / 2;

            double maxNaEd = 0;

            // Largest absolute N component over all point loads; stays 0 when there are none.
            for (int i = 0; i < calculationModel.Pointloads.Count; i++) maxNaEd = Math.Max(maxNaEd, Math.Abs(calculationModel.Pointloads[i].Vd[Pointload.N]));

            // Must run before a_s, es and d are derived, since all of them use ds.
            SetDiameters(pos);

            _fyk = pos.Reinforcement.Fyk[Distributedload.MPa];
            gammaMs_re = pos.Reinforcement.GammaMs;
            cc = pos.Geometry.ConcreteCoverBack[Linear.mm];

            c1 = pos.Geometry.c11[Linear.mm];

            // Bar cross-section, e.g. ds = 10 gives 78.54 mm².
            a_s = Math.PI / 4 * Math.Pow(ds, 2);
            bch = rail.Properties.Bch[Linear.mm];
            hch = rail.Properties.Hch[Linear.mm];

            h = pos.Geometry.ComponentThickness[Linear.mm];
            hef = rail.Properties.hef[Linear.mm];
            // d is capped by h - es, by 2·hef and by 2·c1; with z = 0.85·d, n = es/z + 1 divides
            // every resistance below, e.g. es = 40 and z = 160 give n = 1.25.
            es = Math.Max(hch, pos.Geometry.ConcreteCoverBack[Linear.mm]) + ds / 2;
            d = Math.Min(h - es, Math.Min(2 * hef, 2 * c1));

            z = 0.85 * d;

            double n = es / z + 1;

            //Nel calcolo dell'ancorante si considera ancora la forza Va_Ed senza riduzioni:

            var p = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().ShearAnchorProof.VRk_c[Pointload.N];

            // Capacity ceiling taken from the anchor's VRk_c; it is reported as VRk_c_re_max and
            // compared with the summed bar resistance in the exit tests.
            double ip = 4.2 * Math.Pow(c1, -0.12) * p;

            var concrete = applicationService.GetService<IDesignCodeService>()[pos.Common.DesignCode].Concretes[pos.Material.Concrete];
            gammaMc = concrete.GammaMc;
            double Vaed = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().VaEd[Pointload.N];

            // Equal to Vaed divided by ip/gammaMc.
            double t_V = Vaed / ip * gammaMc;

            double betaNv = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().TensionAnchorProof.Beta_N_c + t_V;

            suppReinforcement.dx.set_Value(Linear.mm, dx);
            suppReinforcement.NaEd.ValueSI = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().NaEd.ValueSI;
            suppReinforcement.VaEd.ValueSI = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().VaEd.ValueSI;
            suppReinforcement.fyk.set_Value(Distributedload.MPa, _fyk);
            suppReinforcement.cc.set_Value(Linear.mm, cc);
            suppReinforcement.ds.set_Value(Linear.mm, ds);
            suppReinforcement.As.set_Value(Surface.mm2, a_s);
            suppReinforcement.dsL.set_Value(Linear.mm, dsL);
            suppReinforcement.d.set_Value(Linear.mm, d);
            suppReinforcement.z.set_Value(Linear.mm, z);
            suppReinforcement.es.set_Value(Linear.mm, es);
            suppReinforcement.VRk_c_re_max.set_Value(Pointload.N, ip);
            suppReinforcement.BetaV = t_V;
            suppReinforcement.BetaN_BetaV = betaNv;

            // On this early return, n, a and the bar resistances are never set.
            if (t_V > 1 || betaNv > 1) return suppReinforcement;//non serve proseguire con il calcolo

            // aMax and eMax bound the spacing and the farthest bar offset; both shrink as c1 - cc
            // approaches 4·ds.
            aMax = Math.Min(anchorSpacing, Math.Min(150, Math.Min((c1 - cc + 0.7 * bch - 4 * ds) / 0.35, c1 - cc)));
            eMax = Math.Min(anchorSpacing / 2, (c1 - cc - 4 * ds) / 0.7 + bch);

            // Infinity means no bar has been counted yet, and it ends the search when no bar
            // contributes.
            double maxBetaV = Double.PositiveInfinity;
            double maxBetaVN = Double.PositiveInfinity;

            double hookResistance = 0;
            double bondResistance = 0;

            int n_ = 0;

            int n__ = 0;

            double checkVRd = 0;

            double beta_VRe = 0;

            double VRk_c_re_max_As = 0;

            double VRk_c_re = 0;

            double VRk_re = 0;

            double VRd_re = 0;

            double gammaMs = 1.5;

            do
            {
                if (standardSupplementaryReinforcement == null)
                {
                    n__++;

                    // Each pass adds one division, so a = anchorSpacing/n__ shrinks until aMin;
                    // e.g. spacing 300 with aMax 150 gives a = 150, 150, 100, 75, 60, 50.
                    a = Math.Max(aMin, Math.Min(anchorSpacing / n__, aMax));
                }
                else
                {
                    n__ = standardSupplementaryReinforcement.n;
                    a = Math.Max(aMin, Math.Min(standardSupplementaryReinforcement.a[Linear.mm], aMax));
                }

                // Rounding to 4 decimals keeps floor(anchorSpacing/a) from losing a bar to
                // floating error, e.g. 300/100.
                anchorSpacing = Math.Round(anchorSpacing, 4);
                a = Math.Round(a, 4);

                neff = (int)Math.Floor(anchorSpacing / a);

                double tanArmatureAngle = Math.Tan(55 * 2 * Math.PI / 360) * (c1 - cc);

                // The bar count is also limited by 2·bch widened on each side by a 55° spread over
                // c1 - cc.
                n_ = (int)Math.Floor((2 * bch + 2 * tanArmatureAngle) / a);

                neff = Math.Min(neff, n_);

                neff_ = 0;

                hookResistance = 0;

                bondResistance = 0;

                // If even a first bar at a/2 lies beyond eMax, no bar fits; the infinite betas
                // make the IsInfinity test below end the search.
                if (a / 2 > eMax)
                {
                    maxBetaV = Double.PositiveInfinity;
                    maxBetaVN = Double.PositiveInfinity;
                    neff = 0;
                }

                for (int i = 0; i < neff; i++)
                {
                    // Bars sit in pairs symmetric about the anchor: with a = 50, i = 0..3 gives
                    // offsets 25, 25, 75, 75.
                    double e_A = a / 2 + a * Math.Floor(Math.Round(i / 2.0, 3));

                    if (e_A > eMax) break;//no need for cycling further

                    double c1_i = 0;
                    double c2_i = 0.67;
                    double c3_i = 0.11;
                    // e.g. ds = 10 and dsL = 12 give (1.2)^(2/3) ≈ 1.129.
                    double c4_i = Math.Pow(dsL / ds, (double)2 / 3);
                    double c5_i = 0;

                    double fckCube = concrete.FckCube[Distributedload.N_mm2];
                    // Fbd is multiplied by GammaMc, so the bond term stays unfactored like the
                    // hook term until it is divided by gammaMc below.
                    double fbd = concrete.Fbd[Distributedload.N_mm2] * concrete.GammaMc;

                    if (e_A <= bch)
                    {
                        c1_i = (c1 - cc);
                        // A bar whose length c1_i is under 4·ds adds neither hook nor bond
                        // resistance and is not counted in neff_.
                        if (c1_i < 4 * ds) continue;
                        c5_i = Math.Pow(c1_i / c1, 0.4) * Math.Pow(10 / ds, 0.25);

                        hookResistance += c2_i * c4_i * c5_i * a_s * _fyk * Math.Pow(fckCube / 30, 0.1);
                    }
                    else
                    {
                        // Beyond bch the usable length shrinks by 0.7 per mm of extra offset; only
                        // bars with i < 2 keep factor 0.67, the others get 0.11.
                        c1_i = (c1 - cc - 0.7 * (e_A - bch));
                        if (c1_i < 4 * ds) continue;

                        c5_i = Math.Pow(c1_i / c1, 0.4) * Math.Pow(10 / ds, 0.25);

                        if (i < 2) hookResistance += c2_i * c4_i * c5_i * a_s * _fyk * Math.Pow(fckCube / 30, 0.1);
                        else hookResistance += c3_i * c4_i * c5_i * a_s * _fyk * Math.Pow(fckCube / 30, 0.1);
                    }

                    bondResistance += Math.PI * ds * c1_i * fbd;

                    // Hook and bond sums accumulate, so checkVRd is the total for bars 0..i.
                    checkVRd = hookResistance + bondResistance;

                    VRk_c_re = checkVRd;

                    VRk_re = VRk_c_re / n;

                    VRd_re = VRk_re / gammaMc;

                    VRk_c_re_max_As = (i + 1) * a_s * _fyk;

                    // Design resistance is the smaller of the concrete path (divided by gammaMc)
                    // and yield of i + 1 bars (divided by gammaMs_re); gammaMs records which one
                    // governed, and the characteristic values are derived back from it.
                    if (checkVRd / n / gammaMc <= VRk_c_re_max_As / n / gammaMs_re)
                    {
                        gammaMs = gammaMc;
                        VRd_re = checkVRd / n / gammaMc;
                        VRk_re = VRd_re * gammaMc;
                        VRk_c_re = VRk_re * n;
                    }
                    else
                    {
                        gammaMs = gammaMs_re;
                        VRd_re = VRk_c_re_max_As / n / gammaMs_re;
                        VRk_re = VRd_re * gammaMs_re;
                        VRk_c_re = VRk_re * n;
                    }

                    // Uses the larger of the anchor shear and the largest point-load N; after the
                    // loop maxBetaV holds the value for the last bar counted.
                    beta_VRe = Math.Max(Vaed, maxNaEd) / VRd_re;

                    maxBetaV = beta_VRe;
                    maxBetaVN = rail.Anchors[anchorIndex].Proof.getAs<IAnchorProofETAD>().TensionAnchorProof.Beta_N_c + maxBetaV;

                    neff_++;
                }

                if (standardSupplementaryReinforcement != null) break;

                if (double.IsInfinity(maxBetaV)) break;

                // Stops at the first spacing that meets both utilisation limits.
                if (maxBetaV < ProgramProperties.MaxStressUtilization && maxBetaVN < ProgramProperties.MaxStressUtilization) break;

                // Also stops once the bars exceed the ip ceiling and n__ has reached the bar count
                // n_ allowed at this spacing.
                if (ip - checkVRd < 0 && n__ >= n_) break;

                // No smaller spacing is possible at aMin, so the search ends with a result that
                // fails the utilisation test above.
                if (Math.Abs(a - aMin) < 0.0001)
                {
                    break;
                }
            }
            while (true);

            suppReinforcement.n = n__;
            // neff_ counts only bars that lay within eMax and passed the 4·ds check, while n is
            // the number of divisions used.
            suppReinforcement.neff = neff_;
            suppReinforcement.a.set_Value(Linear.mm, a);
            suppReinforcement.aMax.set_Value(Linear.mm, aMax);
            suppReinforcement.eMax.set_Value(Linear.mm, eMax);
            suppReinforcement.VRk_c_hook.set_Value(Pointload.N, hookResistance);
            suppReinforcement.VRk_c_bond.set_Value(Pointload.N, bondResistance);
            suppReinforcement.VRk_c_re.set_Value(Pointload.N, VRk_c_re);
            suppReinforcement.VRk_c_re_max_As.set_Value(Pointload.N, VRk_c_re_max_As);
            suppReinforcement.VRk_re.set_Value(Pointload.N, VRk_re);
            suppReinforcement.VRd_re.set_Value(Pointload.N, VRd_re);
            // Stays 1.5 when no bar was counted in any pass.
            suppReinforcement.GammaMs_re = gammaMs;
            suppReinforcement.BetaV_re = maxBetaV;
            suppReinforcement.BetaN_BetaV_re = maxBetaVN;

            return suppReinforcement;
        }

        void SetDiameters(IPosition pos)
        {
            // A ds of 8 or 10 mm (within 0.0001) gets dsL = 12; any other ds gets 16.
            ds = pos.Reinforcement.Diameter[Linear.mm];

            double error = 0.0001;

            if (Math.Abs(ds - 8) < error || Math.Abs(ds - 10) < error)
            {
                dsL = 12;
                return;
            }

            dsL = 16;
        }
    }
}
