/*
 * Computes the characteristic and design tension resistances of one anchor on a rail and collects
 * them in a TensionAnchorProof. Proof is the entry point. It looks up tabulated steel and pull-out
 * values by profile name, material, loading, performance category and intended use. It builds
 * NRk_c from a basic value multiplied by spacing, edge, corner and reinforcement factors, divides
 * each resistance by its partial factor, and forms load-to-resistance ratios. It then fills the
 * Nsp part through CalculationNsp and hands the Ncb part to TensionAnchorProofCore_Ncb. The
 * instance fields s_cr_N and c_cr_N are reset by Proof, overwritten by the factor methods and read
 * back afterwards, so those methods must run before the reads.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// The instance holds state between calls: s_cr_N and c_cr_N are written while a proof is
    /// computed. Two proofs running at the same time on one instance would overwrite each other's
    /// values.
    /// </summary>
    public class TensionAnchorProofCore
    {
        /// <summary>
        /// Resolved once in the constructor. In this class it is used only by CalculationNsp, to
        /// get the minimum member thickness for a rail.
        /// </summary>
        IValueKernelEOTA valueKernel;
        /// <summary>
        /// Characteristic spacing from the last Psi_ch_sN call that got past its zero-load check.
        /// Proof resets it to 0, so it stays 0 in the proof when the anchor's own load is 0.
        /// </summary>
        double s_cr_N;
        /// <summary>
        /// Characteristic edge distance from the last call to Psi_ch_eN or Psi_ch_cN. It depends
        /// only on hef, so every call in one proof writes the same value. Proof stores it, and
        /// CalculationNsp also reads it when clamping c1.
        /// </summary>
        double c_cr_N;

        /// <summary>
        /// Kept from the constructor. The only use shown is resolving the value kernel.
        /// </summary>
        IApplicationService applicationService;

        public TensionAnchorProofCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            // Requests the IValueService from the service container and asks it for the EOTA
            // kernel. The kernel must be available here, because CalculationNsp calls it without a
            // null check.
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();
        }

        /// <summary>
        /// Takes the ring area between diameters dh and d, then multiplies it by 6, by fck_cube and
        /// by 1.4 for non-cracked concrete (1 otherwise). Example: d = 10 and dh = 20 give an area
        /// of π/4·(400 − 100) ≈ 235.6; with fck_cube = 25 and cracked concrete this gives
        /// 6·235.6·25 ≈ 35,343.
        /// </summary>
        public double NRk_cp(ECrackedConcreteType crackedConcrete, double fck_cube, double d, double dh)
        {
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            // dh is expected to exceed d. Otherwise the area, and with it the result, comes out as
            // 0 or negative, and the method does not check for this.
            double area = (Math.PI / 4) * (Math.Pow(dh, 2) - Math.Pow(d, 2));

            return 6 * area * fck_cube * psi_ucr_N;
        }

        /// <summary>
        /// Same formula as the overload above, but it takes the area ah directly instead of
        /// deriving it from two diameters.
        /// </summary>
        public double NRk_cp(ECrackedConcreteType crackedConcrete, double fck_cube, double ah)
        {
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);
            return 6 * ah * fck_cube * psi_ucr_N;
        }
        //C12/15
        public double NRk_pC12_15(string profileType, ECrackedConcreteType crackedConcrete)
        {
            // Tabulated pull-out value in newtons for concrete class C12/15, chosen first by
            // cracked state and then by the exact profile name. The table entries are multiplied
            // by 1000 so that results come out in N. An unknown profile name, or a cracked state
            // other than Cracked or NonCracked, leaves result at 0.
            double result = 0;

            // Each profile appears in both branches. For every profile, the non-cracked value is
            // higher than the cracked one.
            switch (crackedConcrete)
            {
                // Profile names must match exactly, including spaces and the suffix: "40/22P" and
                // "53/34 PS" are separate keys from "40/22" and "53/34".
                case ECrackedConcreteType.Cracked:
                    switch (profileType)
                    {
                        case "28/15":
                            result = 7.6 * 1000;
                            break;
                        case "30/10":
                            result = 7.6 * 1000;
                            break;
                        case "30/20":
                            result = 13.6 * 1000;
                            break;
                        case "38/17":
                            result = 11.7 * 1000;
                            break;
                        case "40/25":
                            result = 13.6 * 1000;
                            break;
                        case "40/22":
                            result = 13.6 * 1000;
                            break;
                        case "40/22P":
                            result = 17.8 * 1000;
                            break;
                        case "49/30":
                            result = 21.0 * 1000;
                            break;
                        case "50/30":
                            result = 21.0 * 1000;
                            break;
                        case "50/30P":
                            result = 24.7 * 1000;
                            break;
                        case "52/34":
                            result = 29.7 * 1000;
                            break;
                        case "54/33":
                            result = 29.7 * 1000;
                            break;
                        case "55/42":
                            result = 40.6 * 1000;
                            break;
                        case "72/48":
                            result = 46.4 * 1000;
                            break;
                        case "72/49":
                            result = 46.4 * 1000;
                            break;
                        case "53/34 PS":
                            result = 92.6 * 1000;
                            break;
                        case "29/20":
                            result = 13.6 * 1000;
                            break;
                        case "38/23":
                            result = 21.2 * 1000;
                            break;
                        case "41/27":
                            result = 34 * 1000;
                            break;
                        case "53/34":
                            result = 34 * 1000;
                            break;
                        case "64/44":
                            result = 47.6 * 1000;
                            break;
                        case "41/22":
                            result = 13.6 * 1000;
                            break;
                        case "29/20 PS":
                            result = 37 * 1000;
                            break;
                        case "38/23 PS":
                            result = 55.5 * 1000;
                            break;
                        case "41/27 PS":
                            result = 74 * 1000;
                            break;
                        case "64/44 PS":
                            result = 123.4 * 1000;
                            break;
                    }
                    break;
                // Values for concrete treated as non-cracked, checked with the same profile keys
                // as the cracked table above.
                case ECrackedConcreteType.NonCracked:
                    switch (profileType)
                    {
                        case "28/15":
                            result = 10.6 * 1000;
                            break;
                        case "30/10":
                            result = 10.6 * 1000;
                            break;
                        case "30/20":
                            result = 19.0 * 1000;
                            break;
                        case "38/17":
                            result = 16.3 * 1000;
                            break;
                        case "40/25":
                            result = 19.0 * 1000;
                            break;
                        case "40/22":
                            result = 19.0 * 1000;
                            break;
                        case "40/22P":
                            result = 24.9 * 1000;
                            break;
                        case "49/30":
                            result = 29.4 * 1000;
                            break;
                        case "50/30":
                            result = 29.4 * 1000;
                            break;
                        case "50/30P":
                            result = 34.6 * 1000;
                            break;
                        case "52/34":
                            result = 41.5 * 1000;
                            break;
                        case "54/33":
                            result = 41.5 * 1000;
                            break;
                        case "55/42":
                            result = 56.8 * 1000;
                            break;
                        case "72/48":
                            result = 65.0 * 1000;
                            break;
                        case "72/49":
                            result = 65.0 * 1000;
                            break;
                        case "53/34 PS":
                            result = 129.6 * 1000;
                            break;
                        case "29/20":
                            result = 19.0 * 1000;
                            break;
                        case "38/23":
                            result = 29.7 * 1000;
                            break;
                        case "41/27":
                            result = 47.6 * 1000;
                            break;
                        case "53/34":
                            result = 47.6 * 1000;
                            break;
                        case "64/44":
                            result = 66.6 * 1000;
                            break;
                        case "41/22":
                            result = 19.0 * 1000;
                            break;
                        case "29/20 PS":
                            result = 51.8 * 1000;
                            break;
                        case "38/23 PS":
                            result = 77.7 * 1000;
                            break;
                        case "41/27 PS":
                            result = 103.7 * 1000;
                            break;
                        case "64/44 PS":
                            result = 172.8 * 1000;
                            break;

                    }
                    break;
            }

            // A result of 0 spreads through NRk_p, where Proof divides it by gammaM_cp. Beta_N_p
            // then becomes infinite, or NaN when the load is also 0.
            return result;
        }

        /// <summary>
        /// Returns the tabulated area Ah for a profile; Proof stores it in mm². The two regions
        /// group the profiles the same way as in NRk_sa and NRk_sc. Any unlisted name returns 0.
        /// </summary>
        public double Get_Ah(string profileType)
        {
            switch (profileType)
            {
                #region ETA-09/0319
                case "28/15":
                    return 85;
                case "30/10":
                    return 85;
                case "30/20":
                    return 151;
                case "38/17":
                    return 130;
                case "40/25":
                    return 151;
                case "40/22":
                    return 151;
                case "40/22P":
                    return 198;
                case "49/30":
                    return 234;
                case "50/30":
                    return 234;
                case "50/30P":
                    return 275;
                case "52/34":
                    return 330;
                case "54/33":
                    return 330;
                case "55/42":
                    return 452;
                case "72/48":
                    return 516;
                case "72/49":
                    return 516;
                case "53/34 PS":
                    return 1029;
                #endregion ETA-09/0319
                #region ETA-06/0164

                case "29/20":
                    return 151;
                case "38/23":
                    return 220;
                case "41/27":
                    return 275;
                case "53/34":
                    return 330;
                case "64/44":
                    return 529;
                case "41/22":
                    return 151;
                case "29/20 PS":
                    return 412;
                case "38/23 PS":
                    return 617;
                case "41/27 PS":
                    return 823;
                case "64/44 PS":
                    return 1372;
                // The default sits inside the second region but applies to every unmatched name.
                default:
                    return 0;
                    #endregion ETA-06/0164
            }
        }

        /// <summary>
        /// Scales the C12/15 pull-out value linearly by fck_cyl/12. Example: cracked "28/15" with
        /// fck_cyl = 25 gives 7600·25/12 ≈ 15,833 N. Proof stores the same ratio fck_cyl/12 as
        /// Psi_c.
        /// </summary>
        public double NRk_p(IRail rail, double fck_cyl, ECrackedConcreteType crackedConcrete)
        {

            // A null rail, a missing anchor list or an empty anchor list yields 0 rather than an
            // exception. The lookup itself never reads the anchors.
            if (rail == null || rail.Anchors == null || rail.Anchors.Count == 0)
            {
                return 0;
            }
            else
            {
                // rail.Profile must be non-null here. Only the rail and its anchor list are
                // checked above.
                return NRk_pC12_15(rail.Profile.Name, crackedConcrete) * fck_cyl / 12;
            }
        }

        /// <summary>
        /// Tabulated steel value NRk_sa in newtons. The selection runs through a filter on seismic
        /// loading, then the profile name, then material, loading, performance category and
        /// intended use. Every path that finds no value returns 0 instead of throwing.
        /// </summary>
        public double NRk_sa(string profileType, ERailMaterial railMaterial, ELoading loading, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            double result = 0;
            // isCarbon is true for every material except fv, so A4 and HCR also count as isCarbon
            // in the ternaries below. Only the "28/15" and "38/17" cases tell A4 and HCR apart.
            bool isCarbon = railMaterial != ERailMaterial.fv;

            // Under seismic loading only the PS profiles and 40/22P have values; every other
            // profile returns 0 at this point.
            if (loading == ELoading.Seismic
                && !profileType.Contains("PS")
                && !profileType.Contains("40/22P"))
            {
                return 0;
            }

            // Each case returns directly. The break statements after the nested switches are never
            // reached.
            switch (profileType)
            {
                #region ETA-09/0319
                // Three-way split by material: A4 12.7 kN, HCR 15.3 kN, and any other material (fv
                // included) 9.0 kN.
                case "28/15":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 12.7 * 1000;
                        case ERailMaterial.HCR:
                            return 15.3 * 1000;
                        default:
                            return 9.0 * 1000;
                    }
                    break;
                // From here on, ternaries give one value for fv and another for every other
                // material.
                case "30/10":
                    return isCarbon ? 12.6 * 1000 : 10.2 * 1000;
                case "30/20":
                    return isCarbon ? 20.9 * 1000 : 18.9 * 1000;
                case "38/17":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 22.6 * 1000;
                        case ERailMaterial.HCR:
                            return 27.2 * 1000;
                        default:
                            return 18.0 * 1000;
                    }
                    break;
                case "40/25":
                    return 20.0 * 1000;
                case "40/22":
                    return 20.0 * 1000;
                // Only "40/22P" reaches this seismic branch without the PS suffix, because the
                // filter above lets it through. Static and accidental loading give 31 kN for any
                // material. A loading value outside the three listed ones gives 0.
                case "40/22P":
                    switch (loading)
                    {
                        case ELoading.Seismic:
                            // For 40/22P, seismic loading is only allowed for intended use ZiE
                            // with category C1 and an fv rail.
                            return intendedUse == EIntendedUse.ZiE && performanceCategory == EPerformanceCategory.C1 && !isCarbon ? 31.0 * 1000 : 0;
                        case ELoading.Accidential:
                        case ELoading.Static:
                            return 31.0 * 1000;
                        default:
                            return 0;
                    }
                    break;
                // HCR raises the value from 31.0 to 35.3 kN. All other materials share 31.0 kN.
                case "49/30":
                    if (railMaterial == ERailMaterial.HCR)
                        return 35.3 * 1000;
                    return 31.0 * 1000;
                case "50/30":
                    return 31.0 * 1000;
                case "50/30P":
                    return 54.0 * 1000;
                case "52/34":
                    return 56.0 * 1000;
                case "54/33":
                    if (railMaterial == ERailMaterial.HCR)
                        return 56.5 * 1000;
                    return 56.0 * 1000;
                case "55/42":
                    return 80.0 * 1000;
                case "72/48":
                    return 102.0 * 1000;
                case "72/49":
                    return 102.0 * 1000;
                #endregion ETA-09/0319
                #region ETA-06/0164

                // For "29/20", "41/27" and the PS profiles, a 0 returned for non-fv materials
                // means no value is tabulated for that combination. Proof then gets NRd_sa = 0 and
                // an infinite Beta_N_sa for any nonzero load.
                case "29/20":
                    return isCarbon ? 0 : 20.1 * 1000;
                case "38/23":
                    // Both branches of this ternary, and of the "53/34" and "64/44" ternaries,
                    // return the same value, so material does not affect the result for these
                    // profiles.
                    return isCarbon ? 31.4 * 1000 : 31.4 * 1000;
                case "41/27":
                    return isCarbon ? 0 : 54 * 1000;
                case "53/34":
                    return isCarbon ? 56.5 * 1000 : 56.5 * 1000;
                case "64/44":
                    return isCarbon ? 100 * 1000 : 100 * 1000;
                case "41/22":
                    return isCarbon ? 22.6 * 1000 : 20.1 * 1000;
                // For "29/20 PS" the table has no seismic entry: the default returns 0 even for
                // seismic loading after the filter let the profile through.
                case "29/20 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return isCarbon ? 0 : 24.6 * 1000;
                        default:
                            return 0;
                    }
                    break;
                // Static or accidental: fv always gets 36.9 kN, other materials only with intended
                // use EvaluationReport. Seismic C1: fv only. Seismic C2: fv only for ETA, any
                // material for EvaluationReport. Example: A4, seismic, C2, ETA → 0.
                case "38/23 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            if (isCarbon && intendedUse == EIntendedUse.EvaluationReport)
                                return 36.9 * 1000;
                            else
                                return isCarbon ? 0 : 36.9 * 1000;
                        // The performance category is consulted only under seismic loading. Any
                        // category other than C1 or C2 returns 0.
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return isCarbon ? 0 : 36.9 * 1000;
                                // Under C2, an intended use other than ETA or EvaluationReport
                                // (such as ZiE) returns 0.
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return isCarbon ? 0 : 36.9 * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return 36.9 * 1000;
                                        default:
                                            return 0;
                                    }
                                    break;
                                default:
                                    return 0;
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                // Unlike "38/23 PS", non-fv materials return 0 here under every loading and
                // intended use. For fv, seismic C1 returns 0 and seismic C2 returns a value only
                // for EvaluationReport.
                case "41/27 PS":
                    if (isCarbon)
                        return 0;
                    else
                    {
                        switch (loading)
                        {
                            case ELoading.Static:
                            case ELoading.Accidential:
                                return 64.3 * 1000;
                            case ELoading.Seismic:
                                switch (performanceCategory)
                                {
                                    case EPerformanceCategory.C1:
                                        return 0;
                                    case EPerformanceCategory.C2:
                                        switch (intendedUse)
                                        {
                                            case EIntendedUse.EvaluationReport:
                                                return 64.3 * 1000;
                                            default:
                                                return 0;
                                        }
                                        break;
                                    default:
                                        return 0;
                                }
                                break;
                            default:
                                return 0;
                        }
                    }
                    break;
                // Same decision tree as "38/23 PS", with 80.3 kN in place of 36.9 kN.
                case "53/34 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            if (isCarbon && intendedUse == EIntendedUse.EvaluationReport)
                                return 80.3 * 1000;
                            else
                                return isCarbon ? 0 : 80.3 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return isCarbon ? 0 : 80.3 * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return isCarbon ? 0 : 80.3 * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return 80.3 * 1000;
                                        default:
                                            return 0;
                                    }
                                    break;
                                default:
                                    return 0;
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                // Static and accidental follow the "38/23 PS" pattern. Under seismic loading, only
                // C2 with EvaluationReport gives 100 kN, for any material. C1, and C2 with ETA,
                // return 0 even for fv.
                case "64/44 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            if (isCarbon && intendedUse == EIntendedUse.EvaluationReport)
                                return 100 * 1000;
                            else
                                return isCarbon ? 0 : 100 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                // Returns 0 here regardless of material, whereas "38/23 PS" and
                                // "53/34 PS" give fv a value under C1.
                                case EPerformanceCategory.C1:
                                    return 0;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return 0;
                                        case EIntendedUse.EvaluationReport:
                                            return 100 * 1000;
                                        default:
                                            return 0;
                                    }
                                    break;
                                default:
                                    return 0;
                            }
                            break;
                        default:
                            return 0;
                    }

                    break;
                #endregion ETA-06/0164
                // Reached for any profile name not listed. result is never changed above, so the
                // method returns 0.
                default:
                    return result;
            }
        }

        /// <summary>
        /// Tabulated steel value NRk_sc in newtons. The case structure and decision trees match
        /// NRk_sa; only the numbers differ, and for several profiles the fv and non-fv values now
        /// differ where NRk_sa had one value. Unmatched combinations return 0.
        /// </summary>
        public double NRk_sc(string profileType, ERailMaterial railMaterial, ELoading loading, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            double result = 0;
            // Same material grouping as NRk_sa: every material other than fv takes the isCarbon
            // branch.
            bool isCarbon = railMaterial != ERailMaterial.fv;

            // The same seismic-loading filter as NRk_sa.
            if (loading == ELoading.Seismic
                && !profileType.Contains("PS")
                && !profileType.Contains("40/22P"))
            {
                return 0;
            }

            // Each case returns directly, as in NRk_sa. The breaks after the nested switches are
            // never reached.
            switch (profileType)
            {
                #region ETA-09/0319
                case "28/15":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 12.7 * 1000;
                        case ERailMaterial.HCR:
                            return 15.3 * 1000;
                        default:
                            return 9.0 * 1000;
                    }
                    break;
                case "30/10":
                    return isCarbon ? 12.6 * 1000 : 10.2 * 1000;
                case "30/20":
                    return isCarbon ? 20.9 * 1000 : 18.9 * 1000;
                case "38/17":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 22.6 * 1000;
                        case ERailMaterial.HCR:
                            return 27.2 * 1000;
                        default:
                            return 18.0 * 1000;
                    }
                    break;
                case "40/25":
                    return 20.0 * 1000;
                case "40/22":
                    return 20.0 * 1000;
                // For "40/22P", seismic loading gives 29 kN only for ZiE, C1 and fv. Static and
                // accidental give 29 kN for any material.
                case "40/22P":
                    switch (loading)
                    {
                        case ELoading.Seismic:
                            return intendedUse == EIntendedUse.ZiE && performanceCategory == EPerformanceCategory.C1 && !isCarbon ? 29.0 * 1000 : 0;
                        case ELoading.Accidential:
                        case ELoading.Static:
                            return 29.0 * 1000;
                        default:
                            return 0;
                    }
                    break;
                case "49/30":
                    if (railMaterial == ERailMaterial.HCR)
                        return 35.3 * 1000;
                    return 31.0 * 1000;
                case "50/30":
                    return 31.0 * 1000;
                // "50/30P" gives 39 kN here against 54 kN in NRk_sa, so the two steel checks can
                // differ a lot for the same profile.
                case "50/30P":
                    return 39 * 1000;
                case "52/34":
                    return 55 * 1000;
                case "54/33":
                    if (railMaterial == ERailMaterial.HCR)
                        return 56.5 * 1000;
                    return 55 * 1000;
                case "55/42":
                    return 80.0 * 1000;
                case "72/48":
                    return 100 * 1000;
                case "72/49":
                    return 100 * 1000;
                #endregion ETA-09/0319
                #region ETA-06/0164

                // In this region, unlike NRk_sa, "38/23", "53/34", "64/44" and "41/22" give
                // different values for fv and for other materials.
                case "29/20":
                    return isCarbon ? 0 : 22.9 * 1000;
                case "38/23":
                    return isCarbon ? 40 * 1000 : 36 * 1000;
                case "41/27":
                    return isCarbon ? 0 : 53.6 * 1000;
                case "53/34":
                    return isCarbon ? 55 * 1000 : 59.6 * 1000;
                case "64/44":
                    return isCarbon ? 94.4 * 1000 : 106.1 * 1000;
                case "41/22":
                    return isCarbon ? 26.1 * 1000 : 18.1 * 1000;
                // "29/20 PS" has no seismic value here either; seismic loading falls to the
                // default 0.
                case "29/20 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return isCarbon ? 0 : 71.7 * 1000;
                        default:
                            return 0;
                    }
                    break;
                // Same branching as "38/23 PS" in NRk_sa, with 76.4 kN.
                case "38/23 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            if (isCarbon && intendedUse == EIntendedUse.EvaluationReport)
                                return 76.4 * 1000;
                            else
                                return isCarbon ? 0 : 76.4 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return isCarbon ? 0 : 76.4 * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return isCarbon ? 0 : 76.4 * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return 76.4 * 1000;
                                        default:
                                            return 0;
                                    }
                                    break;
                                default:
                                    return 0;
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                // Non-fv materials return 0 for every loading. For fv, only static/accidental
                // loading or seismic C2 with EvaluationReport gives 95.4 kN.
                case "41/27 PS":
                    if (isCarbon)
                        return 0;
                    else
                    {
                        switch (loading)
                        {
                            case ELoading.Static:
                            case ELoading.Accidential:
                                return 95.4 * 1000;
                            case ELoading.Seismic:
                                switch (performanceCategory)
                                {
                                    case EPerformanceCategory.C1:
                                        return 0;
                                    case EPerformanceCategory.C2:
                                        switch (intendedUse)
                                        {
                                            case EIntendedUse.EvaluationReport:
                                                return 95.4 * 1000;
                                            default:
                                                return 0;
                                        }
                                        break;
                                    default:
                                        return 0;
                                }
                                break;
                            default:
                                return 0;
                        }
                    }
                    break;
                case "53/34 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            if (isCarbon && intendedUse == EIntendedUse.EvaluationReport)
                                return 117.7 * 1000;
                            else
                                return isCarbon ? 0 : 117.7 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return isCarbon ? 0 : 117.7 * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return isCarbon ? 0 : 117.7 * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return 117.7 * 1000;
                                        default:
                                            return 0;
                                    }
                                    break;
                                default:
                                    return 0;
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                // Seismic loading gives 128.4 kN only for C2 with EvaluationReport, for any
                // material.
                case "64/44 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            if (isCarbon && intendedUse == EIntendedUse.EvaluationReport)
                                return 128.4 * 1000;
                            else
                                return isCarbon ? 0 : 128.4 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return 0;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return 0;
                                        case EIntendedUse.EvaluationReport:
                                            return 128.4 * 1000;
                                        default:
                                            return 0;
                                    }
                                    break;
                                default:
                                    return 0;
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                #endregion ETA-06/0164
                // Profile names outside both regions return the unchanged result of 0.
                default:
                    return result;
            }
        }

        /// <summary>
        /// Basic resistance k1·√fck_cyl·hef^1.5. alpha_ch and k1 are returned through out
        /// parameters so Proof can store them. Example: hef = 100 gives (100/180)^0.15 ≈ 0.916.
        /// Cracked concrete gives k1 = round(8.9·0.916, 1) = 8.2, and fck_cyl = 25 then gives
        /// 8.2·5·1000 = 41,000 N.
        /// </summary>
        public double N0Rk_c(double fck_cyl, double hef, ECrackedConcreteType crackedConcrete, out double alpha_ch, out double k1)
        {
            // Rounded to three decimals before the cap, so alpha_ch is 1 for any hef of 180 or
            // more.
            alpha_ch = Math.Min(1, Math.Round(Math.Pow(hef / 180, 0.15), 3));
            // k1 is rounded to one decimal after scaling. The rounded value is used in the product
            // and stored in the proof.
            k1 = Math.Round((crackedConcrete == ECrackedConcreteType.Cracked ? 8.9 : 12.7) * alpha_ch, 1);
            // A negative fck_cyl or hef gives NaN from Math.Sqrt or Math.Pow. The method does not
            // check for this.
            return k1 * Math.Sqrt(fck_cyl) * Math.Pow(hef, 1.5);
        }

        /// <summary>
        /// Spacing factor for the anchor at anchorIndex: 1/(1 + Σ(1 − s/s_cr_N)^1.5·|N_i/N_anchor|)
        /// over the neighbours inside the window set below. anchorPositions and anchorTensionLoads
        /// must share indices, and anchorIndex must be valid in both. As a side effect it sets the
        /// s_cr_N field.
        /// </summary>
        public double Psi_ch_sN(double hef, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            // A zero own load returns 1 before the ratio below would divide by zero. In this case
            // s_cr_N is not set, so Proof stores 0.
            if (anchorTensionLoads[anchorIndex] == 0)
            {
                return 1;
            }

            // s_cr_N = max(2·(2.8 − 1.3·hef/180)·hef, 3·hef). Example: hef = 100 gives max(415.6,
            // 300) = 415.6.
            s_cr_N = Math.Max(2 * (2.8 - 1.3 * hef / 180) * hef, 3 * hef);
            // The window runs from the first index whose position is at most s_cr_N before the
            // anchor to the last index whose position is at most s_cr_N after it. Every index
            // between these two is included.
            var indexPositions = -1;
            var indexNegatives = -1;
            for (int i = 0; i < anchorPositions.Count; i++)
            {
                if (anchorPositions[anchorIndex] - anchorPositions[i] <= s_cr_N)
                {
                    indexPositions = i;
                    indexNegatives = i;
                    break;
                }
            }
            // Example: positions [0, 200, 400, 900], anchorIndex 1, s_cr_N 415.6. The first loop
            // stops at index 0, this loop extends the window to index 2, and 900 lies 700 away, so
            // it is excluded.
            for (int i = indexPositions + 1; i < anchorPositions.Count; i++)
            {
                if (anchorPositions[i] - anchorPositions[anchorIndex] <= s_cr_N)
                {
                    indexNegatives = i;
                }
            }

            // The neighbour loads enter as absolute ratios to the anchor's own load. A neighbour
            // with load 0 adds nothing.
            double sum = 0;
            var logicN1 = anchorTensionLoads[anchorIndex];

            // Example: anchors at 0 and 400 around one at 200, all with equal loads and s_cr_N =
            // 415.6. Each term is (1 − 200/415.6)^1.5 ≈ 0.374, the sum is 0.747, and the factor is
            // 1/1.747 ≈ 0.572.
            for (int i = indexPositions; i <= indexNegatives; i++)
            {
                if (i != anchorIndex)
                {
                    var s_n = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                    sum += Math.Pow(1 - (s_n / s_cr_N), 1.5) * Math.Abs(anchorTensionLoads[i] / logicN1);
                }
            }

            // Neighbours only reduce the factor, so the result lies in (0, 1], with 1 for an
            // anchor without loaded neighbours in the window.
            return 1 / (1 + sum);
        }

        /// <summary>
        /// Edge factor √(c1/c_cr_N), capped at 1, where c1 is chosen from the two edge distances.
        /// Sets the c_cr_N field as a side effect.
        /// </summary>
        public double Psi_ch_eN(double hef, double c11, double c12)
        {
            // c_cr_N = max((2.8 − 1.3·hef/180)·hef, 1.5·hef). Example: hef = 100 gives max(207.8,
            // 150) = 207.8.
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);
            var c1 = c11;

            // A negative edge distance means no edge on that side. When only c12 is given it is
            // used; when both are given the smaller one governs. When both are negative, c1
            // stays negative and the factor is 1.
            if (c11 < 0 && c12 >= 0)
            {
                c1 = c12;
            }
            if (c11 >= 0 && c12 >= 0)
            {
                c1 = Math.Min(c11, c12);
            }
            // A distance beyond c_cr_N has no effect and returns 1, the same as a negative one.
            if (c1 > c_cr_N || c1 < 0)
            {
                return 1;
            }

            // Example: c1 = 100 and c_cr_N = 207.8 give √0.481 ≈ 0.694. An edge distance of
            // exactly 0 gives 0, and NRk_c with it.
            return Math.Min(Math.Sqrt(c1 / c_cr_N), 1);

        }

        /// <summary>
        /// Single-sided corner factor, using the same c_cr_N rule as Psi_ch_eN and writing it to
        /// the field. Negative or large distances give 1.
        /// </summary>
        public double Psi_ch_cN(double hef, double c2)
        {
            c_cr_N = Math.Max((2.8 - 1.3 * hef / 180) * hef, 1.5 * hef);

            // Example: hef = 100, c2 = 50 → √(50/207.8) ≈ 0.49. With c2 = 250 the distance exceeds
            // 207.8 and the factor is 1.
            if (c2 > c_cr_N || c2 < 0)
            {
                return 1;
            }

            return Math.Min(Math.Sqrt(c2 / c_cr_N), 1);
        }

        /// <summary>
        /// Two-sided form used by Proof: the product of both single-sided factors. Two corners at
        /// 50 mm each with hef = 100 give about 0.49·0.49 ≈ 0.24.
        /// </summary>
        public double Psi_ch_cN(double hef, double c21, double c22)
        {
            var psi_c21 = Psi_ch_cN(hef, c21);
            var psi_c22 = Psi_ch_cN(hef, c22);

            // No lower bound is applied to the product, so two close corners compound.
            return psi_c21 * psi_c22;
        }

        /// <summary>
        /// The compact reinforcement type, and any value not listed, give 1. The normal type gives
        /// 0.5 + hef/200, reaching the cap of 1 at hef = 100. Example: hef = 60 gives 0.8.
        /// </summary>
        public double Psi_reN(double hef, EEdgeReinforcementType edgeReinforcement)
        {
            switch (edgeReinforcement)
            {
                case EEdgeReinforcementType.compact:
                    return 1;
                case EEdgeReinforcementType.normal:
                    // hef above 100 would push the formula past 1, which Math.Min prevents.
                    return Math.Min(0.5 + (hef / 200), 1);
            }
            // Reached when the enum value matches neither case.
            return 1;
        }

        /// <summary>
        /// NonCracked gives 1.4. Cracked, or any other enum value, gives 1. NRk_cp uses this
        /// factor; Proof only records it.
        /// </summary>
        public double Psi_ucr_N(ECrackedConcreteType crackedConcrete)
        {
            if (crackedConcrete == ECrackedConcreteType.NonCracked)
            {
                return 1.4;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Standalone NRk_c combining the same factors as Proof, except that the corner factor here
        /// takes the single distance c2 rather than c21 and c22. It writes s_cr_N and c_cr_N
        /// through the factor methods, like Proof.
        /// </summary>
        public double NRk_c(ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double hef, double c11, double c12, double c2, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, double fck_cyl)
        {
            double alpha_ch, k1;
            var N0Rk_c = this.N0Rk_c(fck_cyl, hef, crackedConcrete, out alpha_ch, out k1);
            var psi_ch_sN = Psi_ch_sN(hef, anchorPositions, anchorTensionLoads, anchorIndex);
            var psi_ch_eN = Psi_ch_eN(hef, c11, c12);
            // The one-argument overload applies only one corner. Proof's two-argument call
            // multiplies the factors of both corners.
            var psi_ch_cN = Psi_ch_cN(hef, c2);
            var psi_reN = Psi_reN(hef, edgeReinforcement);

            return N0Rk_c * psi_ch_sN * psi_ch_eN * psi_ch_cN * psi_reN;
        }

        /// <summary>
        /// Partial factor for NRk_sa by profile, material and loading. Seismic loading always takes
        /// the lower value of each pair, for example 1.39 instead of 1.59. Non-fv materials get NaN
        /// for profiles whose steel table has no value for them.
        /// </summary>
        public double GammaM_sa(string profileType, ERailMaterial railMaterial, ELoading loading)
        {
            // Same material grouping as in NRk_sa: only fv counts as not isCarbon.
            bool isCarbon = railMaterial != ERailMaterial.fv;
            switch (profileType)
            {
                case "53/34 PS":
                    return loading == ELoading.Seismic ? 1.39 : 1.59;
                case "41/27 PS":
                    // NaN spreads through Proof: NRd_sa = NRk_sa/NaN and Beta_N_sa both become
                    // NaN, instead of the infinite ratio a zero resistance would give.
                    return !isCarbon ? (loading == ELoading.Seismic ? 1.39 : 1.59) : double.NaN;
                case "64/44 PS":
                    return loading == ELoading.Seismic ? 1.39 : 1.59;
                case "29/20 PS":
                    return !isCarbon ? (loading == ELoading.Seismic ? 1.58 : 1.8) : double.NaN;
                case "38/23 PS":
                    return loading == ELoading.Seismic ? 1.58 : 1.8;
                case "29/20":
                    return !isCarbon ? (loading == ELoading.Seismic ? 1.56 : 1.78) : double.NaN;
                case "38/23":
                    return isCarbon ? (loading == ELoading.Seismic ? 1.56 : 1.78) : (loading == ELoading.Seismic ? 1.56 : 1.78);
                case "41/27":
                    return !isCarbon ? (loading == ELoading.Seismic ? 1.58 : 1.8) : double.NaN;
                case "53/34":
                    return isCarbon ? (loading == ELoading.Seismic ? 1.46 : 1.67) : (loading == ELoading.Seismic ? 1.46 : 1.67);
                case "64/44":
                    return isCarbon ? (loading == ELoading.Seismic ? 1.58 : 1.8) : (loading == ELoading.Seismic ? 1.58 : 1.8);
                case "41/22":
                    return isCarbon ? (loading == ELoading.Seismic ? 1.58 : 1.8) : (loading == ELoading.Seismic ? 1.56 : 1.78);
                // Every ETA-09/0319 profile and any unknown name use 1.8, or 1.58 under seismic
                // loading.
                default:
                    return loading == ELoading.Seismic ? 1.58 : 1.8;
            }
        }

        /// <summary>
        /// Builds the TensionAnchorProof for the anchor at anchorIndex on rail. rail, rail.Proof,
        /// rail.Properties and rail.Profile must be non-null, and anchorIndex must index both
        /// lists. Steel results are always computed, while NRk_p and NRk_c depend on the validation
        /// check below. Each design value is a characteristic value divided by its gamma, and each
        /// Beta is NaEd divided by that design value. The Nsp and Ncb parts are filled last.
        /// </summary>
        public ITensionAnchorProofEOTA Proof(IRail rail, double gammaM_c, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double c11, double c12, double c21, double c22, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, double h, double fck_cyl, ELoading loading, EPerformanceCategory performanceCategory, EIntendedUse eIntendedUse)
        {

            // Concrete-side results (pull-out, cone) are computed when no validation has run or it
            // holds no message ID 4 (component too thin). Otherwise they are set to 0.
            bool isTAnchorProof = rail.Proof.getAs<IRailProofEOTA>().ValidationProof == null || !rail.Proof.getAs<IRailProofEOTA>().ValidationProof.MessageList.Where(n => n.ID == (int)EValidationMessageID.minComponentThickness).Any() ;

            // A new proof object is created on each call. Nothing from a previous call is reused,
            // apart from the shared fields reset next.
            var proof = new TensionAnchorProof();

            // Resetting here keeps values from a previous proof out of this one. The factor calls
            // below set them again.
            s_cr_N = 0;
            c_cr_N = 0;

            // hef is read in millimetres and used by every factor below.
            var hef = rail.Properties.hef[Linear.mm];


            // Stored as a reference value even when the validation check zeroes NRk_p.
            var NRk_pC12_15 = this.NRk_pC12_15(rail.Profile.Name, crackedConcrete);
            // NRk_p already returns 0 for a rail without anchors, independent of the validation
            // check.
            var NRk_p = isTAnchorProof ? this.NRk_p(rail, fck_cyl, crackedConcrete) : 0;
            var NRk_sa = this.NRk_sa(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
            var NRk_sc = this.NRk_sc(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
            double alpha_ch, k1;
            var N0Rk_c = this.N0Rk_c(fck_cyl, hef, crackedConcrete, out alpha_ch, out k1);
            // These factor calls must come before the fields are stored further down, because they
            // are what set s_cr_N and c_cr_N.
            var psi_ch_sN = Psi_ch_sN(hef, anchorPositions, anchorTensionLoads, anchorIndex);
            var psi_ch_eN = Psi_ch_eN(hef, c11, c12);
            // The two-sided corner factor. Both corner distances are also stored for the report
            // further down.
            var psi_ch_cN = Psi_ch_cN(hef, c21, c22);
            var psi_reN = Psi_reN(hef, edgeReinforcement);
            var psi_ucr_N = Psi_ucr_N(crackedConcrete);

            // Even when this is set to 0, the individual factors and N0Rk_c are still computed and
            // stored, so the report shows them.
            var nrk_c = isTAnchorProof ? N0Rk_c * psi_ch_sN * psi_ch_eN * psi_ch_cN * psi_reN : 0; ;
            // The pull-out check uses the same partial factor as NRk_c, as passed in by the
            // caller.
            var gammaM_cp = gammaM_c;

            // This may be NaN for some profile and material pairs; see GammaM_sa.
            var gammaM_sa = GammaM_sa(rail.Profile.Name, rail.Properties.Material, loading);

            // Partial factor for NRk_sc: 1.6 for accidental loading, 1.8 otherwise.
            var gammaM_sc = loading == ELoading.Accidential ? 1.6 : 1.8;

            //状態により変わる項目
            proof.GammaM_sa = gammaM_sa;
            proof.GammaM_sc = gammaM_sc;
            proof.GammaM_c = gammaM_c;
            proof.GammaM_cp = gammaM_cp;
            // The anchor's own load becomes the action for all four ratios below.
            proof.NaEd[Pointload.N] = anchorTensionLoads[anchorIndex];

            //設定
            proof.NRk_pC12_15[Pointload.N] = NRk_pC12_15;
            proof.NRk_p[Pointload.N] = NRk_p;
            // NRd_p is 0 when NRk_p was set to 0.
            proof.NRd_p[Pointload.N] = NRk_p / gammaM_cp;
            proof.N0Rk_c[Pointload.N] = N0Rk_c;

            proof.NRk_sa[Pointload.N] = NRk_sa;
            // NRd_sa is computed here once and is not recomputed after the seismic branch below.
            proof.NRd_sa[Pointload.N] = NRk_sa / gammaM_sa;
            //地震時荷重のみ上書き
            if (loading == ELoading.Seismic)
            {
                // This call passes the same arguments as the call near the top, so NRk_sa2 equals
                // NRk_sa. The branch therefore does not change NRk_sa; its effect is filling
                // N0Rk_sa_eq and N0Rk_sc_eq, which this method writes only for seismic loading.
                var NRk_sa2 = this.NRk_sa(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
                NRk_sa = NRk_sa2;
                proof.N0Rk_sa_eq[Pointload.N] = NRk_sa2;

                var NRk_sc2 = this.NRk_sc(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
                NRk_sc = NRk_sc2;
                proof.N0Rk_sc_eq[Pointload.N] = NRk_sc2;
            }

            // NRk_sc and NRd_sc are stored after the seismic branch, so they use the value it
            // assigned.
            proof.NRk_sc[Pointload.N] = NRk_sc;
            proof.NRd_sc[Pointload.N] = NRk_sc / gammaM_sc;

            proof.fck_cyl[Distributedload.N_mm2] = fck_cyl;

            proof.Alfa_ch = alpha_ch;
            // The same fck_cyl/12 scaling that NRk_p applies to the C12/15 table value.
            proof.Psi_c = fck_cyl / 12;
            proof.Psi_ch_sN = psi_ch_sN;
            proof.Psi_ch_eN = psi_ch_eN;
            proof.Psi_ch_cN = psi_ch_cN;
            proof.Psi_reN = psi_reN;
            proof.Psi_ucr_N = psi_ucr_N;

            proof.k1 = k1;
            // Stored for the report only: 7.5 for cracked concrete, 10.5 otherwise. No value
            // computed in this method uses it.
            proof.k2 = crackedConcrete == ECrackedConcreteType.Cracked ? 7.5 : 10.5;
            // Comes from the profile table. CalculationNsp uses the first anchor's Ah property
            // instead.
            proof.Ah[Surface.mm2] = Get_Ah(rail.Profile.Name);
            proof.Hef[Linear.mm] = hef;
            // Stays 0 if the anchor's own load was 0, because Psi_ch_sN then returns before it
            // sets the field.
            proof.S_cr_N[Linear.mm] = s_cr_N;
            proof.C_cr_N[Linear.mm] = c_cr_N;

            // Chooses c1 with the same rules as Psi_ch_eN, for display only.
            var c1 = c11;
            if (c11 < 0 && c12 >= 0)
            {
                c1 = c12;
            }
            if (c11 >= 0 && c12 >= 0)
            {
                c1 = Math.Min(c11, c12);
            }
            // A distance beyond c_cr_N, or no edge at all (negative), is reported as c_cr_N
            // itself. Example: c11 = −1, c12 = −1, hef = 100 → c1 = 207.8.
            if (c1 > c_cr_N || c1 < 0)
            {
                c1 = c_cr_N;
            }
            proof.c1[Linear.mm] = c1;
            proof.c21[Linear.mm] = c21;
            proof.c22[Linear.mm] = c22;

            proof.NRk_c[Pointload.N] = nrk_c;
            // A zero nrk_c from the validation check makes NRd_c 0 and Beta_N_c infinite for a
            // nonzero load, or NaN when the load is 0.
            proof.NRd_c[Pointload.N] = nrk_c / gammaM_c;

            // Ratios of action to design resistance. Example: NaEd = 10,000 N and NRd_c = 20,000 N
            // give Beta_N_c = 0.5.
            proof.Beta_N_c = proof.NaEd[Pointload.N] / proof.NRd_c[Pointload.N];
            proof.Beta_N_p = proof.NaEd[Pointload.N] / proof.NRd_p[Pointload.N];
            proof.Beta_N_sa = proof.NaEd[Pointload.N] / proof.NRd_sa[Pointload.N];
            proof.Beta_N_sc = proof.NaEd[Pointload.N] / proof.NRd_sc[Pointload.N];


            // Runs after the main fields are set, so s_cr_N and c_cr_N already hold this proof's
            // values. CalculationNsp reads c_cr_N.
            CalculationNsp(proof, rail, gammaM_c, crackedConcrete, edgeReinforcement, fck_cube, c11, c12, c21, c22, anchorPositions, anchorTensionLoads, anchorIndex, h, fck_cyl);
            CalculationNcb(proof, rail, gammaM_c, crackedConcrete, edgeReinforcement, fck_cube, c11, c12, c21, c22, anchorPositions, anchorTensionLoads, anchorIndex, h, fck_cyl);

            return proof;

        }

        /// <summary>
        /// Variant of Psi_ch_sN with a fixed characteristic spacing of 6·hef. The shared s_cr_N
        /// field is not touched. Here the neighbour loads enter with their sign, whereas Psi_ch_sN
        /// takes the absolute ratio.
        /// </summary>
        public double Psi_ch_s_sp(double hef, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            if (anchorTensionLoads[anchorIndex] == 0)
            {
                return 1;
            }

            // Example: hef = 100 gives a window of ±600, wider than the 415.6 used by Psi_ch_sN
            // for the same hef.
            var s_cr_N = 6 * hef;
            var indexPositions = -1;
            var indexNegatives = -1;
            for (int i = 0; i < anchorPositions.Count; i++)
            {
                if (anchorPositions[anchorIndex] - anchorPositions[i] <= s_cr_N)
                {
                    indexPositions = i;
                    indexNegatives = i;
                    break;
                }
            }
            for (int i = indexPositions + 1; i < anchorPositions.Count; i++)
            {
                if (anchorPositions[i] - anchorPositions[anchorIndex] <= s_cr_N)
                {
                    indexNegatives = i;
                }
            }

            double sum = 0;
            var logicN1 = anchorTensionLoads[anchorIndex];

            for (int i = indexPositions; i <= indexNegatives; i++)
            {
                if (i != anchorIndex)
                {
                    var s_n = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                    // Because the ratio keeps its sign, a neighbour load opposite in sign to the
                    // anchor's load makes the sum smaller.
                    sum += Math.Pow(1 - (s_n / s_cr_N), 1.5) * anchorTensionLoads[i] / logicN1;
                }
            }

            // Example: two neighbours 200 away with equal loads and a spacing limit of 600 give (1
            // − 1/3)^1.5 ≈ 0.544 each, a sum of 1.089 and a factor of about 0.479.
            return 1 / (1 + sum);
        }

        /// <summary>
        /// Edge factor with c_cr = 3·hef. The local variable hides the c_cr_N field, so this method
        /// leaves the field unchanged. The choice of c1 follows Psi_ch_eN.
        /// </summary>
        double Psi_ch_eN_sp(double hef, double c11, double c12)
        {
            // Example: hef = 100 and c1 = 150 give √(150/300) ≈ 0.707.
            var c_cr_N = 3 * hef;
            var c1 = c11;

            if (c11 < 0 && c12 >= 0)
            {
                c1 = c12;
            }
            if (c11 >= 0 && c12 >= 0)
            {
                c1 = Math.Min(c11, c12);
            }
            // As in Psi_ch_eN, no edge (negative) or a distance beyond 3·hef gives 1.
            if (c1 > c_cr_N || c1 < 0)
            {
                return 1;
            }

            return Math.Min(Math.Sqrt(c1 / c_cr_N), 1);

        }

        /// <summary>
        /// Single-sided corner factor with the same 3·hef limit. It does not write to the shared
        /// fields.
        /// </summary>
        public double Psi_ch_cN_sp(double hef, double c2)
        {
            var c_cr_N = 3 * hef;
            if (c2 > c_cr_N || c2 < 0)
            {
                return 1;
            }

            return Math.Min(Math.Sqrt(c2 / c_cr_N), 1);
        }

        /// <summary>
        /// Both corners multiplied, as in the Psi_ch_cN pair.
        /// </summary>
        public double Psi_ch_cN_sp(double hef, double c21, double c22)
        {
            var psi_c21 = Psi_ch_cN_sp(hef, c21);
            var psi_c22 = Psi_ch_cN_sp(hef, c22);

            return psi_c21 * psi_c22;
        }

        /// <summary>
        /// Fills the NspProof attached to tensionProof, or sets it to null when the check does not
        /// apply. N0Rk is the smaller of a pull-out value and NRk_c without edge factors. It is
        /// then multiplied by the spacing, corner, edge, thickness and reinforcement factors.
        /// </summary>
        void CalculationNsp(TensionAnchorProof tensionProof, IRail rail, double gammaM_c, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double c11, double c12, double c21, double c22, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, double h, double fck_cyl)
        {
            // c1min ends up as the smallest non-negative distance among c11, c12, c21 and c22, or
            // stays −1 when all four are negative.
            double c1min = -1;
            if (c11 >= 0)
                c1min = c1min < 0 ? c11 : Math.Min(c11, c1min);
            if (c12 >= 0)
                c1min = c1min < 0 ? c12 : Math.Min(c12, c1min);
            if (c21 >= 0)
                c1min = c1min < 0 ? c21 : Math.Min(c21, c1min);
            if (c22 >= 0)
                c1min = c1min < 0 ? c22 : Math.Min(c22, c1min);

            // hef is read again from the rail, in millimetres, as in Proof.
            var hef = rail.Properties.hef[Linear.mm];
            // h_min depends only on the rail here. Both the skip test and Psi_h_sp divide by it.
            double hmin = valueKernel.getH_min(rail);
            var temp_cr = (3 * hef);

            // The check is skipped for non-cracked concrete, or when every edge is farther than
            // 1.2·3·hef and h ≥ h_min. Example: hef = 100 needs all edges beyond 360. When all
            // distances are negative, c1min = −1 fails that test, so the check is computed.
            if (crackedConcrete == ECrackedConcreteType.NonCracked || (c1min > 1.2 * temp_cr && h >= hmin))
            {
                tensionProof.Nsp = null;
                return;
            }

            // Same validation test as in Proof. When it fails, the factors are still computed but
            // NRk_sp is 0.
            bool isTAnchorProof = rail.Proof.getAs<IRailProofEOTA>().ValidationProof == null || !rail.Proof.getAs<IRailProofEOTA>().ValidationProof.MessageList.Where(n => n.ID == (int)EValidationMessageID.minComponentThickness).Any();


            // This method does not create the NspProof; it fills in the object already held by
            // tensionProof.Nsp.
            var proof = (NspProof)tensionProof.Nsp;


            var Psi_ch_s_sp = this.Psi_ch_s_sp(hef, anchorPositions, anchorTensionLoads, anchorIndex);
            var Psi_ch_eN_sp = this.Psi_ch_eN_sp(hef, c11, c12);
            var Psi_ch_cN_sp_1 = this.Psi_ch_cN_sp(hef, c21);
            var Psi_ch_cN_sp_2 = this.Psi_ch_cN_sp(hef, c22);
            var Psi_ch_cN_sp = this.Psi_ch_cN_sp(hef, c21, c22);

            // ((hef + 3·hef)/h_min)^(2/3) is first kept within 1 to 2. Example: hef = 100, h_min =
            // 200 → 2^(2/3) ≈ 1.587.
            var Psi_h_sp = Math.Min(2, Math.Max(1, Math.Pow((hef + temp_cr) / hmin, 2d / 3)));
            // Then capped by (h/h_min)^(2/3). Example: h = 250 → 1.25^(2/3) ≈ 1.160, which
            // replaces 1.587. When h is below h_min the factor can drop under 1.
            Psi_h_sp = Math.Min(Math.Pow(h / hmin, 2d / 3), Psi_h_sp);
            var Psi_reN = this.Psi_reN(hef, edgeReinforcement);
            // This pull-out value uses the first anchor's Ah property and the factor 10.5, unlike
            // NRk_p in Proof. rail.Anchors must hold at least one anchor here.
            var NRk_p = 10.5 * rail.Anchors[0].Properties.Ah[Surface.mm2] * fck_cyl;
            var alpha_c = Math.Min(1, Math.Round(Math.Pow(hef / 180, 0.15), 3));
            var k1 = Math.Round((crackedConcrete == ECrackedConcreteType.Cracked ? 8.9 : 12.7) * alpha_c, 1);
            var NRk_c = k1 * Math.Sqrt(fck_cyl) * Math.Pow(hef, 1.5);
            // Example: NRk_p = 10.5·151·25 ≈ 39,638 N and NRk_c = 41,000 N give N0Rk = 39,638 N.
            var N0Rk = Math.Min(NRk_p, NRk_c);

            // The reinforcement factor is the same Psi_reN used for NRk_c.
            var NRk_sp = isTAnchorProof ? N0Rk * Psi_ch_s_sp * Psi_ch_cN_sp * Psi_ch_eN_sp * Psi_h_sp * Psi_reN : 0;

            proof.Psi_ch_sN = Psi_ch_s_sp;

            proof.Psi_ch_eN = Psi_ch_eN_sp;
            proof.Psi_ch_c21 = Psi_ch_cN_sp_1;
            proof.Psi_ch_c22 = Psi_ch_cN_sp_2;
            proof.Psi_ch_cN = Psi_ch_cN_sp;
            proof.Psi_h_sp = Psi_h_sp;
            proof.Psi_re = Psi_reN;

            // c_cr is 3·hef and s_cr is twice that, matching the limits inside the _sp factor
            // methods.
            proof.c_cr[Linear.mm] = temp_cr;

            proof.s_cr[Linear.mm] = 2 * temp_cr;

            var c1 = c11;
            if (c11 < 0 && c12 >= 0)
            {
                c1 = c12;
            }
            if (c11 >= 0 && c12 >= 0)
            {
                c1 = Math.Min(c11, c12);
            }
            // This clamp compares against the c_cr_N field that Proof's factor calls set, not
            // against temp_cr. The reported c1 can therefore exceed 3·hef, up to that field value.
            if (c1 > c_cr_N || c1 < 0)
            {
                c1 = c_cr_N;
            }
            proof.c1[Linear.mm] = c1;
            proof.c21[Linear.mm] = c21;
            proof.c22[Linear.mm] = c22;

            proof.h[Linear.mm] = h;
            proof.h_min[Linear.mm] = hmin;
            proof.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.N0Rk[Pointload.N] = N0Rk;
            proof.NRk_p[Pointload.N] = NRk_p;
            proof.NRk_c[Pointload.N] = NRk_c;
            proof.NRk_sp[Pointload.N] = NRk_sp;
            // Divides by the GammaM_c held by the Nsp object, not by the gammaM_c argument of this
            // method.
            proof.NRd_sp[Pointload.N] = NRk_sp / proof.GammaM_c;

        }

        /// <summary>
        /// The Ncb part comes entirely from a TensionAnchorProofCore_Ncb, which receives the same
        /// inputs; only its result is stored.
        /// </summary>
        void CalculationNcb(TensionAnchorProof tensionProof, IRail rail, double gammaM_c, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double c11, double c12, double c21, double c22, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, double h, double fck_cyl)
        {
            // A new helper instance is made for every call; none is kept in this class.
            var ncbProof = new TensionAnchorProofCore_Ncb();
            tensionProof.Ncb = ncbProof.Proof(rail, gammaM_c, crackedConcrete, edgeReinforcement, fck_cube, c11, c12, c21, c22, anchorPositions, anchorTensionLoads, anchorIndex, h, fck_cyl);

        }
    }
}
