/*
 * Computes, for each proof point of a rail, the resultant design load and its direction angles,
 * then sets the resistance values FRd and zulDeltaN. The values come from tables keyed by rail
 * profile name, rail material and the concrete grade of the position being edited. Proof is the
 * only entry point: it stores the rail and the position from the view controller's model in
 * fields, then hands each point to ProofSingleLoad or ProofLoadPair, which read those fields. Load
 * pairs also reduce the table values by the spacing p and zero them for small edge distances.
 * Results are written back into the point objects, and nothing is returned.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Text.RegularExpressions;

namespace VALDEZO.Calculation.Strategies
{
    internal class RailProofStrategyDIBt : IRailProofStrategy
    {
        private IApplicationService applicationService;
        /// <summary>
        /// Set by Proof and read by both private helpers; they hold the rail and position of the
        /// most recent Proof call.
        /// </summary>
        private IRail rail;
        private IPosition position;

        public RailProofStrategyDIBt(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }

        public void Proof(IRail rail)
        {
            this.rail = rail;
            // The cast uses as, so a rail whose Proof is not an IRailProofDIBt yields null here
            // and the ProofPoints access throws a NullReferenceException.
            var proofPoints = (rail.Proof as IRailProofDIBt).ProofPoints;
            var viewController = applicationService.GetService<IViewController>();
            // If the model is not an IPosition this is null, and the helpers then fail on
            // position.Material.
            position = viewController.Model as IPosition;

            // Points are processed in list order, and each one is independent of the others.
            for (int i = 0; i < proofPoints.Count; i++)
            {
                // A point of neither interface type is skipped and keeps whatever values it
                // already had.
                if (proofPoints[i] is IRailProofPointDIBtSingleLoad)
                {
                    ProofSingleLoad(proofPoints[i] as IRailProofPointDIBtSingleLoad);
                }
                else if (proofPoints[i] is IRailProofPointDIBtLoadPair)
                {
                    ProofLoadPair(proofPoints[i] as IRailProofPointDIBtLoadPair);
                }
            }
        }

        private void ProofSingleLoad(IRailProofPointDIBtSingleLoad singleLoad)
        {
            // FEd is the length of the vector (Nd, Nxd, Vd); for example Nd = 3, Nxd = 0, Vd = 4
            // gives FEd = 5.
            singleLoad.FEd[Pointload.kN] =
                Math.Sqrt(Math.Pow(singleLoad.Load.Nd[Pointload.kN], 2) + Math.Pow(singleLoad.Load.Nxd[Pointload.kN], 2) + Math.Pow(singleLoad.Load.Vd[Pointload.kN], 2));
            // Alpha and beta are the angles of the load to the Vd and Nxd axes, stored in radians;
            // with the example above, alpha = acos(4/5) ≈ 0.644 and beta = acos(0) = π/2. An
            // all-zero load divides 0 by 0, so both angles become NaN.
            singleLoad.AngleAlpha[Degree.RAD] =
                Math.Acos(singleLoad.Load.Vd[Pointload.kN] / Math.Sqrt(Math.Pow(singleLoad.Load.Nd[Pointload.kN], 2) + Math.Pow(singleLoad.Load.Vd[Pointload.kN], 2) + Math.Pow(singleLoad.Load.Nxd[Pointload.kN], 2)));
            singleLoad.AngleBeta[Degree.RAD] =
                Math.Acos(singleLoad.Load.Nxd[Pointload.kN] / Math.Sqrt(Math.Pow(singleLoad.Load.Nd[Pointload.kN], 2) + Math.Pow(singleLoad.Load.Vd[Pointload.kN], 2) + Math.Pow(singleLoad.Load.Nxd[Pointload.kN], 2)));

            // A profile name not listed here leaves FRd and zulDeltaN as they were before, and the
            // concrete scaling below then applies to those old values.
            switch (rail.Profile.Name)
            {
                case "64/44":
                    singleLoad.FRd[Pointload.kN] = 37.8;
                    singleLoad.zulDeltaN[Pointload.kN] = 15;
                    // In this table a material other than fv only lowers zulDeltaN, except for
                    // 53/34, where FRd is lowered as well.
                    if (rail.Properties.Material != ERailMaterial.fv)
                    {
                        singleLoad.zulDeltaN[Pointload.kN] = 11;
                    }
                    break;

                case "53/34":
                    singleLoad.FRd[Pointload.kN] = 30.8;
                    singleLoad.zulDeltaN[Pointload.kN] = 6;
                    if (rail.Properties.Material != ERailMaterial.fv)
                    {
                        singleLoad.FRd[Pointload.kN] = 26.6;
                        singleLoad.zulDeltaN[Pointload.kN] = 4;
                    }
                    break;

                case "38/23":
                    singleLoad.FRd[Pointload.kN] = 16.8;
                    singleLoad.zulDeltaN[Pointload.kN] = 3;
                    if (rail.Properties.Material != ERailMaterial.fv)
                    {
                        singleLoad.zulDeltaN[Pointload.kN] = 2.4;
                    }
                    break;

                case "29/20":
                    singleLoad.FRd[Pointload.kN] = 11.2;
                    singleLoad.zulDeltaN[Pointload.kN] = 2;
                    if (rail.Properties.Material != ERailMaterial.fv)
                    {
                        singleLoad.zulDeltaN[Pointload.kN] = 1.8;
                    }
                    break;

                // 41/22 has no material variant and always starts with zulDeltaN = 0.
                case "41/22":
                    singleLoad.FRd[Pointload.kN] = 7;
                    singleLoad.zulDeltaN[Pointload.kN] = 0;
                    break;
            }

            // This runs before the concrete scaling, so a zero set here stays zero whatever the
            // grade.
            if (!position.Material.IsReinforcedConcrete)
            {
                singleLoad.zulDeltaN[Pointload.kN] = 0;
            }

            // The scaling multiplies the profile values: C12/15 by 0.7 and C16/20 by 0.85, and
            // 41/22 is set to zero under both of these grades. Any other grade is left unchanged
            // unless it matches the LC pattern.
            switch (position.Material.Concrete)
            {
                case "C12/15":
                    singleLoad.FRd[Pointload.kN] = singleLoad.FRd[Pointload.kN] * 0.7;
                    singleLoad.zulDeltaN[Pointload.kN] = singleLoad.zulDeltaN[Pointload.kN] * 0.7;
                    if (rail.Profile.Name == "41/22")
                    {
                        singleLoad.FRd[Pointload.kN] = 0;
                        singleLoad.zulDeltaN[Pointload.kN] = 0;
                    }
                    break;

                case "C16/20":
                    singleLoad.FRd[Pointload.kN] = singleLoad.FRd[Pointload.kN] * 0.85;
                    singleLoad.zulDeltaN[Pointload.kN] = singleLoad.zulDeltaN[Pointload.kN] * 0.85;
                    if (rail.Profile.Name == "41/22")
                    {
                        singleLoad.FRd[Pointload.kN] = 0;
                        singleLoad.zulDeltaN[Pointload.kN] = 0;
                    }
                    break;

                default:
                    // The pattern is not anchored, so it matches LC followed by two digits, a
                    // slash and two digits anywhere in the string. For a single load, a match
                    // scales FRd by 2/3 and sets zulDeltaN to 0. A null Concrete reaches this
                    // default branch, and Regex.Match throws on it.
                    if (Regex.Match(position.Material.Concrete, @"LC\d\d\/\d\d").Success)
                    {
                        singleLoad.FRd[Pointload.kN] = singleLoad.FRd[Pointload.kN] * (2.0 / 3.0);
                        singleLoad.zulDeltaN[Pointload.kN] = 0;
                    }
                    break;
            }
        }

        private void ProofLoadPair(IRailProofPointDIBtLoadPair loadPair)
        {
            // Each load of the pair gets the same magnitude and angle formulas as a single load,
            // so a zero load again gives NaN angles.
            loadPair.FEd1[Pointload.kN] =
                Math.Sqrt(Math.Pow(loadPair.Load1.Nd[Pointload.kN], 2) + Math.Pow(loadPair.Load1.Nxd[Pointload.kN], 2) + Math.Pow(loadPair.Load1.Vd[Pointload.kN], 2));
            loadPair.AngleAlpha1[Degree.RAD] =
                Math.Acos(loadPair.Load1.Vd[Pointload.kN] / Math.Sqrt(Math.Pow(loadPair.Load1.Nd[Pointload.kN], 2) + Math.Pow(loadPair.Load1.Vd[Pointload.kN], 2) + Math.Pow(loadPair.Load1.Nxd[Pointload.kN], 2)));
            loadPair.AngleBeta1[Degree.RAD] =
                Math.Acos(loadPair.Load1.Nxd[Pointload.kN] / Math.Sqrt(Math.Pow(loadPair.Load1.Nd[Pointload.kN], 2) + Math.Pow(loadPair.Load1.Vd[Pointload.kN], 2) + Math.Pow(loadPair.Load1.Nxd[Pointload.kN], 2)));
            loadPair.FEd2[Pointload.kN] =
                Math.Sqrt(Math.Pow(loadPair.Load2.Nd[Pointload.kN], 2) + Math.Pow(loadPair.Load2.Nxd[Pointload.kN], 2) + Math.Pow(loadPair.Load2.Vd[Pointload.kN], 2));
            loadPair.AngleAlpha2[Degree.RAD] =
                Math.Acos(loadPair.Load2.Vd[Pointload.kN] / Math.Sqrt(Math.Pow(loadPair.Load2.Nd[Pointload.kN], 2) + Math.Pow(loadPair.Load2.Vd[Pointload.kN], 2) + Math.Pow(loadPair.Load2.Nxd[Pointload.kN], 2)));
            loadPair.AngleBeta2[Degree.RAD] =
                Math.Acos(loadPair.Load2.Nxd[Pointload.kN] / Math.Sqrt(Math.Pow(loadPair.Load2.Nd[Pointload.kN], 2) + Math.Pow(loadPair.Load2.Vd[Pointload.kN], 2) + Math.Pow(loadPair.Load2.Nxd[Pointload.kN], 2)));

            // This is the reference distance in the spacing reduction; only the 29/20 case changes
            // it, to 200, and because it is a local it does not carry over between calls.
            var d150mm = 250.0;

            Linear b = null;

            // b becomes the smaller of b1 and b2 when both are non-negative, otherwise the
            // non-negative one, and b2 when both are negative. For example b1 = 300 and b2 = -1
            // give b = 300.
            if (loadPair.b1[Linear.mm] >= 0 && loadPair.b2[Linear.mm] >= 0)
            {
                if (loadPair.b1[Linear.mm] <= loadPair.b2[Linear.mm])
                {
                    b = loadPair.b1;
                }
                else
                {
                    b = loadPair.b2;
                }
            }
            else
            {
                if (loadPair.b1[Linear.mm] >= 0)
                {
                    b = loadPair.b1;
                }
                else
                {
                    b = loadPair.b2;
                }
            }

            // A non-negative b below 250 mm sets both values to zero and bypasses the profile
            // table; a negative b always goes on to the table.
            if (b[Linear.mm] >= 0 && b[Linear.mm] < 250)
            {
                loadPair.FRd[Pointload.kN] = 0;
                loadPair.zulDeltaN[Pointload.kN] = 0;
            }
            else
            {
                switch (rail.Profile.Name)
                {
                    case "64/44":
                        // The divisor is 1 + (250 - p) / 250, with a floor of 1, so a spacing p of
                        // 250 mm or more keeps the full table value. For example p = 150 gives
                        // 1.4, so FRd = 37.8 / 1.4 = 27.0.
                        loadPair.FRd[Pointload.kN] = 37.8 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        loadPair.zulDeltaN[Pointload.kN] = 15 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        if (rail.Properties.Material != ERailMaterial.fv)
                        {
                            loadPair.zulDeltaN[Pointload.kN] = 11 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        }
                        // The minimum-spacing check runs after the reduction and overrides it, so
                        // 64/44 and 53/34 need p ≥ 100 mm and 38/23 and 29/20 need p ≥ 50 mm.
                        if (loadPair.p[Linear.mm] < 100)
                        {
                            loadPair.FRd[Pointload.kN] = 0;
                            loadPair.zulDeltaN[Pointload.kN] = 0;
                        }
                        break;

                    case "53/34":
                        loadPair.FRd[Pointload.kN] = 30.8 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        loadPair.zulDeltaN[Pointload.kN] = 6 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        if (rail.Properties.Material != ERailMaterial.fv)
                        {
                            // For a material other than fv, FRd keeps the reduced value but is
                            // capped at 26.6.
                            loadPair.FRd[Pointload.kN] = Math.Min(26.6, loadPair.FRd[Pointload.kN]);
                            loadPair.zulDeltaN[Pointload.kN] = 4 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        }
                        if (loadPair.p[Linear.mm] < 100)
                        {
                            loadPair.FRd[Pointload.kN] = 0;
                            loadPair.zulDeltaN[Pointload.kN] = 0;
                        }
                        break;

                    case "38/23":
                        loadPair.FRd[Pointload.kN] = 16.8 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        loadPair.zulDeltaN[Pointload.kN] = 3 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        if (rail.Properties.Material != ERailMaterial.fv)
                        {
                            loadPair.zulDeltaN[Pointload.kN] = 2.4 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        }
                        if (loadPair.p[Linear.mm] < 50)
                        {
                            loadPair.FRd[Pointload.kN] = 0;
                            loadPair.zulDeltaN[Pointload.kN] = 0;
                        }
                        break;

                    case "29/20":
                        // With the reference distance 200, p = 100 gives a divisor of 1.5, so FRd
                        // = 11.2 / 1.5 ≈ 7.47, which the final rounding turns into 7.5.
                        d150mm = 200;
                        loadPair.FRd[Pointload.kN] = 11.2 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        loadPair.zulDeltaN[Pointload.kN] = 2 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        if (rail.Properties.Material != ERailMaterial.fv)
                        {
                            loadPair.zulDeltaN[Pointload.kN] = 1.8 / Math.Max((1 + ((d150mm - loadPair.p[Linear.mm]) / d150mm)), 1);
                        }
                        if (loadPair.p[Linear.mm] < 50)
                        {
                            loadPair.FRd[Pointload.kN] = 0;
                            loadPair.zulDeltaN[Pointload.kN] = 0;
                        }
                        break;

                    case "41/22":
                        // 41/22 uses fixed values instead of the spacing reduction: FRd starts at
                        // 4.9 and zulDeltaN is always 0.
                        loadPair.FRd[Pointload.kN] = 4.9;
                        loadPair.zulDeltaN[Pointload.kN] = 0;
                        //p < 100 mm => F, rd = 0.0
                        if (loadPair.p[Linear.mm] < 100)
                        {
                            loadPair.FRd[Pointload.kN] = 0;
                        }
                        //p ≥ 50 mm  => F, rd = 7.0
                        if (loadPair.p[Linear.mm] >= 50)
                        {
                            // This runs after the p < 100 check and can override it. For example p
                            // = 60 first zeroes FRd, but b ≥ 450 (or both b1 and b2 negative)
                            // together with both beta angles below 15° still sets FRd to 7. The
                            // beta angles stored in radians are read here through the degree
                            // indexer.
                            if (b[Linear.mm] >= 450 || (loadPair.b1[Linear.mm] < 0 && loadPair.b2[Linear.mm] < 0))
                            {
                                if (loadPair.AngleBeta1[Degree.DEG] < 15 && loadPair.AngleBeta2[Degree.DEG] < 15)
                                {
                                    loadPair.FRd[Pointload.kN] = 7;
                                }
                            }
                        }
                        break;
                }
            }

            // As for single loads, this happens before the grade scaling, so the zero survives it.
            if (!position.Material.IsReinforcedConcrete)
            {
                loadPair.zulDeltaN[Pointload.kN] = 0;
            }

            // The grade factors and the zeroing of 41/22 are the same as for single loads.
            switch (position.Material.Concrete)
            {
                case "C12/15":
                    loadPair.FRd[Pointload.kN] = loadPair.FRd[Pointload.kN] * 0.7;
                    loadPair.zulDeltaN[Pointload.kN] = loadPair.zulDeltaN[Pointload.kN] * 0.7;
                    if (rail.Profile.Name == "41/22")
                    {
                        loadPair.FRd[Pointload.kN] = 0;
                        loadPair.zulDeltaN[Pointload.kN] = 0;
                    }
                    break;

                case "C16/20":
                    loadPair.FRd[Pointload.kN] = loadPair.FRd[Pointload.kN] * 0.85;
                    loadPair.zulDeltaN[Pointload.kN] = loadPair.zulDeltaN[Pointload.kN] * 0.85;
                    if (rail.Profile.Name == "41/22")
                    {
                        loadPair.FRd[Pointload.kN] = 0;
                        loadPair.zulDeltaN[Pointload.kN] = 0;
                    }
                    break;

                default:
                    // Unlike a single load, an LC grade here scales zulDeltaN by 2/3 instead of
                    // setting it to zero.
                    if (Regex.Match(position.Material.Concrete, @"LC\d\d\/\d\d").Success)
                    {
                        loadPair.FRd[Pointload.kN] = loadPair.FRd[Pointload.kN] * (2.0 / 3.0);
                        loadPair.zulDeltaN[Pointload.kN] = loadPair.zulDeltaN[Pointload.kN] * (2.0 / 3.0);
                    }
                    break;
            }
            // Only FRd is rounded, to one decimal, and only for load pairs; Math.Round without a
            // mode rounds midpoints to even.
            loadPair.FRd[Pointload.kN] = Math.Round(loadPair.FRd[Pointload.kN], 1);
        }
    }
}
