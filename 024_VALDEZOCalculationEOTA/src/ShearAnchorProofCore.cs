/*
 * Computes the shear resistances of one anchor on a rail and packs them into a ShearAnchorProof,
 * together with their partial factors and utilisation ratios. Proof is the main entry point. It
 * sets k8 from the profile name and takes VRk_cp as k8 times the NRk_c of a supplied tension
 * proof. It builds the concrete edge resistance from V0Rk_c and the Psi_ch_* factors, looks up
 * VRk_sa, VRk_sc and GammaM_sa in hard-coded tables keyed by profile name, and applies the seismic
 * annular-gap factor. The Psi_ch_* methods write the critical distances into fields as a side
 * effect, and Proof reads them back for the report, so ParallelToEdge must be set first and one
 * instance should run one proof at a time.
 */
using System;
using System.Collections.Generic;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using System.Linq;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Keeps state in fields between calls. parallelToEdge and k8 persist, while the three
    /// critical-distance fields are overwritten by each Psi_ch_* call and reset to 0 at the start
    /// of Proof.
    /// </summary>
    public class ShearAnchorProofCore
    {
        /// <summary>
        /// When true, VRk_c and Proof bypass Psi_ch_sV with 1, and Psi_ch_90V returns 2.5 instead
        /// of 1.
        /// </summary>
        private bool parallelToEdge;
        /// <summary>
        /// Critical spacing 4·c1 + 2·bch, last written by Psi_ch_sV; Proof reports it as S_cr_V.
        /// </summary>
        private double s_cr_V;
        /// <summary>
        /// Last written by Psi_ch_cV as 2·c1 + bch. The two-edge overload writes the same value
        /// twice, because both calls use the same bch and c1.
        /// </summary>
        private double c_cr_V;
        /// <summary>
        /// Last written by Psi_ch_hV as 2·c1 + 2·hch.
        /// </summary>
        private double h_cr_V;

        private IApplicationService applicationService;
        private VALDEZO.Contracts.ValueKernels.IValueKernelEOTA valueKernel;
        /// <summary>
        /// Factor between NRk_c and VRk_cp. It starts at 2, and every Proof call overwrites it from
        /// the profile name, so later direct VRk_cp calls use the value for the last profile
        /// proved.
        /// </summary>
        private double k8 = 2;

        /// <summary>
        /// Resolves the value kernel once through the service lookup. The application service is
        /// kept because the VRk_cp overload below builds a TensionAnchorProofCore from it.
        /// </summary>
        public ShearAnchorProofCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            valueKernel = applicationService.GetService<VALDEZO.Contracts.IValueService>().GetKernel<VALDEZO.Contracts.ValueKernels.IValueKernelEOTA>();
        }

        /// <summary>
        /// Set this before calling VRk_c or Proof, since both read the flag on every call.
        /// </summary>
        public bool ParallelToEdge
        {
            get
            {
                return parallelToEdge;
            }
            set
            {
                parallelToEdge = value;
            }
        }

        /// <summary>
        /// Scales a concrete tension resistance by k8. With NRk_c = 15000 N the result is 30000 N
        /// for k8 = 2 and 15000 N for k8 = 1.
        /// </summary>
        public double VRk_cp(double nRkc)
        {
            return k8 * nRkc;
        }

        /// <summary>
        /// Computes NRk_c for the given anchor with a fresh TensionAnchorProofCore and hands it to
        /// the single-argument overload, so whatever k8 the field currently holds applies.
        /// </summary>
        public double VRk_cp(ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fck_cube, double hef, double c11, double c12, double c2, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, double fck_cyl)
        {
            double nRkc;

            TensionAnchorProofCore tensionAnchorProof = new TensionAnchorProofCore(applicationService);
            nRkc = tensionAnchorProof.NRk_c(crackedConcrete, edgeReinforcement, fck_cube, hef, c11, c12, c2, anchorPositions, anchorTensionLoads, anchorIndex, fck_cyl);

            return VRk_cp(nRkc);
        }

        /// <summary>
        /// Basic concrete edge resistance k12·√fck·c1^(4/3). For k12 = 7.5, fck = 25 and c1 = 100
        /// this is 7.5·5·464.16 ≈ 17406, which Proof stores in newtons.
        /// </summary>
        public double V0Rk_c(double k12, double fck_cube, double c1)
        {
            return k12 * Math.Sqrt(fck_cube) * Math.Pow(c1, 4.0 / 3.0);
        }

        /// <summary>
        /// Spacing factor for the anchor at anchorIndex. Each neighbour within s_cr_V adds (1 −
        /// d/s_cr_V)^1.5, weighted by its shear load relative to this anchor's load, and the result
        /// is 1/(1 + sum). The index search expects anchorPositions in ascending order and the same
        /// length as anchorShearLoads.
        /// </summary>
        public double Psi_ch_sV(double bch, double c1, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex)
        {
            // An unloaded anchor gets no reduction. This early return also keeps loadSum below
            // from being a zero divisor.
            if (anchorShearLoads[anchorIndex] == 0)
            {
                return 1;
            }

            // Stored in the field so that Proof can report it.
            s_cr_V = 4 * c1 + 2 * bch;

            int startIndex = -1;
            int endIndex = -1;

            // Scanning from the left, finds the first anchor that lies no more than s_cr_V before
            // this one. The anchor itself always meets the test when s_cr_V is not negative, so
            // startIndex is then always set.
            for (int i = 0; i < anchorPositions.Count; i++)
            {
                if (anchorPositions[anchorIndex] - anchorPositions[i] <= s_cr_V)
                {
                    startIndex = i;
                    endIndex = i;
                    break;
                }
            }

            // Moves endIndex to the last anchor at most s_cr_V beyond this one. With ascending
            // positions this gives a contiguous window [startIndex, endIndex] around anchorIndex.
            for (int i = startIndex + 1; i < anchorPositions.Count; i++)
            {
                if (anchorPositions[i] - anchorPositions[anchorIndex] <= s_cr_V)
                {
                    endIndex = i;
                }
            }

            double sum = 0;
            double loadSum = anchorShearLoads[anchorIndex];

            // Math.Max counts neighbours with negative shear as 0, so they never lower the factor.
            // Example: s_cr_V = 480 and neighbours at ±200 carrying the same load as this anchor
            // give 2·(1 − 200/480)^1.5 ≈ 0.891, so the factor is 1/1.891 ≈ 0.529.
            for (int i = startIndex; i <= endIndex; i++)
            {
                if (i != anchorIndex)
                {
                    double dist = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                    sum += Math.Pow(1 - (dist / s_cr_V), 1.5) * (Math.Max(anchorShearLoads[i], 0) / loadSum);
                }
            }

            return 1 / (1 + sum);
        }

        /// <summary>
        /// Factor for one side edge at distance c2. It is 1 beyond c_cr_V = 2·c1 + bch and
        /// √(c2/c_cr_V) otherwise. With c1 = 100 and bch = 40, c_cr_V = 240, and c2 = 60 gives
        /// √0.25 = 0.5; a very large c2 gives 1.
        /// </summary>
        public double Psi_ch_cV(double bch, double c1, double c2)
        {
            c_cr_V = 2 * c1 + bch;

            if (c2 > c_cr_V)
            {
                return 1;
            }
            else
            {
                return Math.Min(Math.Sqrt(c2 / c_cr_V), 1);
            }
        }

        /// <summary>
        /// Product of the factors for both side edges. Example: c_cr_V = 240 with c21 = 60 and c22
        /// = 500 gives 0.5·1 = 0.5.
        /// </summary>
        public double Psi_ch_cV(double bch, double c1, double c21, double c22)
        {
            double psi21 = Psi_ch_cV(bch, c1, c21);
            double psi22 = Psi_ch_cV(bch, c1, c22);

            return psi21 * psi22;
        }

        /// <summary>
        /// Member-thickness factor √(h/h_cr_V), capped at 1, with h_cr_V = 2·c1 + 2·hch. For c1 =
        /// 100 and hch = 25, h_cr_V = 250, and h = 160 gives √0.64 = 0.8.
        /// </summary>
        public double Psi_ch_hV(double hch, double c1, double h)
        {
            h_cr_V = 2 * c1 + 2 * hch;

            return Math.Min(Math.Pow(h / h_cr_V, 0.5), 1);
        }

        /// <summary>
        /// Raises the concrete edge resistance by 2.5 when the shear runs parallel to the edge and
        /// leaves it unchanged otherwise.
        /// </summary>
        public double Psi_ch_90V()
        {
            if (parallelToEdge)
            {
                return 2.5;
            }

            return 1;
        }

        /// <summary>
        /// Looks up the characteristic resistance VRk_sa by exact profile name. The figures are
        /// multiplied by 1000 and handled as newtons in Proof, and isSteel means any material other
        /// than fv. A return of 0 means no value exists for that combination, and an unknown
        /// profile name also ends at 0 through the default branch.
        /// </summary>
        public double VRk_sa(string profileType, ERailMaterial railMaterial, ELoading loading, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            double VRk_s = 0;
            bool isSteel = railMaterial != ERailMaterial.fv;

            // Seismic loading only has values for the PS profiles and 40/22P. Every other profile
            // returns 0 here.
            if (loading == ELoading.Seismic && !profileType.Contains("PS") && !profileType.Contains("40/22P"))
            {
                return 0;
            }

            // Apart from 40/22P, names without PS reach this switch only under static or
            // accidental loading, because of the early return above. Those cases therefore ignore
            // loading, category and intended use.
            switch (profileType)
            {
                case "28/15":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 12.7 * 1000;
                        case ERailMaterial.HCR:
                            return 18 * 1000;
                        default:
                            return 9 * 1000;
                    }
                case "30/10":
                    return (isSteel ? 12.6 : 10.2) * 1000;
                case "30/20":
                    return (isSteel ? 20.9 : 18.9) * 1000;
                case "38/17":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 22.6 * 1000;
                        case ERailMaterial.HCR:
                            return 30 * 1000;
                        default:
                            return 18 * 1000;
                    }
                case "40/25":
                    return railMaterial == ERailMaterial.HCR ? 31 * 1000 : 20 * 1000;
                case "40/22":
                    return 35 * 1000;
                // 40/22P is the only name without PS that passes the seismic cut-off, so its
                // seismic case is resolved here.
                case "40/22P":
                    switch (loading)
                    {
                        case ELoading.Seismic:
                            // Under seismic loading, 40/22P has a value only for the high-strength
                            // alloy with intended use ZiE and performance category C1.
                            return (intendedUse == EIntendedUse.ZiE) && (performanceCategory == EPerformanceCategory.C1) && !isSteel ? 35000 : 0;
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return 35 * 1000;
                        default:
                            return 0;
                    }
                case "49/30":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 35.3 * 1000;
                        case ERailMaterial.HCR:
                            return 58.9 * 1000;
                        default:
                            return 31 * 1000;
                    }
                case "50/30":
                    return 52 * 1000;
                case "50/30P":
                    return 59 * 1000;
                case "52/34":
                    return 78 * 1000;
                case "54/33":
                    return railMaterial == ERailMaterial.HCR ? 56.5 * 1000 : 55 * 1000;
                case "55/42":
                    return 110 * 1000;
                case "72/48":
                    return 146 * 1000;
                case "72/49":
                    return 100 * 1000;
                case "29/20":
                    return (isSteel ? 0 : 20.1) * 1000;
                case "38/23":
                    return (isSteel ? 39 : 43.9) * 1000;
                case "41/27":
                    return (isSteel ? 0 : 53.6) * 1000;
                case "53/34":
                    return (isSteel ? 95.5 : 101.1) * 1000;
                case "64/44":
                    return (isSteel ? 94.4 : 156.3) * 1000;
                case "41/22":
                    return (isSteel ? 22.6 : 29.7) * 1000;
                case "29/20 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel ? 0 : 22.9) * 1000;
                        case ELoading.Seismic:
                        default:
                            return 0;
                    }
                case "38/23 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            // Steel gets 38.9 only for intended use EvaluationReport and 0 for any
                            // other; fv gets 43.9 for every intended use.
                            return (isSteel && (intendedUse == EIntendedUse.EvaluationReport)) ? 38.9 * 1000 : (isSteel ? 0 : 43.9) * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return (isSteel ? 0 : 43.9) * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return (isSteel ? 0 : 32) * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return (isSteel ? 27 : 32) * 1000;
                                        case EIntendedUse.ZiE:
                                        default:
                                            return 0;
                                    }
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case "41/27 PS":
                    // This profile has no steel value under any loading.
                    if (isSteel)
                    {
                        return 0;
                    }
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return 53.6 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return 0;
                                case EPerformanceCategory.C2:
                                    // The first condition is implied by the second, so only
                                    // EvaluationReport gets 40000 N.
                                    return (intendedUse != EIntendedUse.ETA) && (intendedUse == EIntendedUse.EvaluationReport) ? 40 * 1000 : 0;
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case "53/34 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel && (intendedUse == EIntendedUse.EvaluationReport)) ? 95.5 * 1000 : (isSteel ? 0 : 101.1) * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return (isSteel ? 0 : 101.1) * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return (isSteel ? 0 : 79.9) * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return (isSteel ? 75.2 : 84.1) * 1000;
                                        case EIntendedUse.ZiE:
                                        default:
                                            return 0;
                                    }
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case "64/44 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel && (intendedUse == EIntendedUse.EvaluationReport)) ? 94.4 * 1000 : (isSteel ? 0 : 156.3) * 1000;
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
                                            return (isSteel ? 75.2 : 84.1) * 1000;
                                        case EIntendedUse.ZiE:
                                        default:
                                            return 0;
                                    }
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                default:
                    return VRk_s;
            }
        }

        /// <summary>
        /// Same table structure and figures as VRk_sa, except for seismic C2 with intended use
        /// EvaluationReport. There, 38/23 PS fv gives 31 instead of 32, 41/27 PS gives 37 instead
        /// of 40, and 53/34 PS and 64/44 PS fv give 79.6 instead of 84.1. Shared entries have to be
        /// edited in both methods to stay aligned.
        /// </summary>
        public double VRk_sc(string profileType, ERailMaterial railMaterial, ELoading loading, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            double VRk_s = 0;
            bool isSteel = railMaterial != ERailMaterial.fv;

            // Same seismic cut-off as in VRk_sa: the substring test lets through any name
            // containing PS or 40/22P.
            if (loading == ELoading.Seismic && !profileType.Contains("PS") && !profileType.Contains("40/22P"))
            {
                return 0;
            }

            switch (profileType)
            {
                case "28/15":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 12.7 * 1000;
                        case ERailMaterial.HCR:
                            return 18 * 1000;
                        default:
                            return 9 * 1000;
                    }
                case "30/10":
                    return (isSteel ? 12.6 : 10.2) * 1000;
                case "30/20":
                    return (isSteel ? 20.9 : 18.9) * 1000;
                case "38/17":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 22.6 * 1000;
                        case ERailMaterial.HCR:
                            return 30 * 1000;
                        default:
                            return 18 * 1000;
                    }
                case "40/25":
                    return railMaterial == ERailMaterial.HCR ? 31 * 1000 : 20 * 1000;
                case "40/22":
                    return 35 * 1000;
                case "40/22P":
                    switch (loading)
                    {
                        case ELoading.Seismic:
                            return (intendedUse == EIntendedUse.ZiE) && (performanceCategory == EPerformanceCategory.C1) && !isSteel ? 35000 : 0;
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return 35 * 1000;
                        default:
                            return 0;
                    }
                case "49/30":
                    switch (railMaterial)
                    {
                        case ERailMaterial.A4:
                            return 35.3 * 1000;
                        case ERailMaterial.HCR:
                            return 58.9 * 1000;
                        default:
                            return 31 * 1000;
                    }
                case "50/30":
                    return 52 * 1000;
                case "50/30P":
                    return 59 * 1000;
                case "52/34":
                    return 78 * 1000;
                case "54/33":
                    return railMaterial == ERailMaterial.HCR ? 56.5 * 1000 : 55 * 1000;
                case "55/42":
                    return 110 * 1000;
                case "72/48":
                    return 146 * 1000;
                case "72/49":
                    return 100 * 1000;
                case "29/20":
                    return (isSteel ? 0 : 20.1) * 1000;
                case "38/23":
                    return (isSteel ? 39 : 43.9) * 1000;
                case "41/27":
                    return (isSteel ? 0 : 53.6) * 1000;
                case "53/34":
                    return (isSteel ? 95.5 : 101.1) * 1000;
                case "64/44":
                    return (isSteel ? 94.4 : 156.3) * 1000;
                case "41/22":
                    return (isSteel ? 22.6 : 29.7) * 1000;
                case "29/20 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel ? 0 : 22.9) * 1000;
                        case ELoading.Seismic:
                        default:
                            return 0;
                    }
                case "38/23 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel && (intendedUse == EIntendedUse.EvaluationReport)) ? 38.9 * 1000 : (isSteel ? 0 : 43.9) * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return (isSteel ? 0 : 43.9) * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return (isSteel ? 0 : 32) * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return (isSteel ? 27 : 31) * 1000;
                                        case EIntendedUse.ZiE:
                                        default:
                                            return 0;
                                    }
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case "41/27 PS":
                    if (isSteel)
                    {
                        return 0;
                    }
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return 53.6 * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return 0;
                                case EPerformanceCategory.C2:
                                    return (intendedUse != EIntendedUse.ETA) && (intendedUse == EIntendedUse.EvaluationReport) ? 37 * 1000 : 0;
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case "53/34 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel && (intendedUse == EIntendedUse.EvaluationReport)) ? 95.5 * 1000 : (isSteel ? 0 : 101.1) * 1000;
                        case ELoading.Seismic:
                            switch (performanceCategory)
                            {
                                case EPerformanceCategory.C1:
                                    return (isSteel ? 0 : 101.1) * 1000;
                                case EPerformanceCategory.C2:
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ETA:
                                            return (isSteel ? 0 : 79.9) * 1000;
                                        case EIntendedUse.EvaluationReport:
                                            return (isSteel ? 75.2 : 79.6) * 1000;
                                        case EIntendedUse.ZiE:
                                        default:
                                            return 0;
                                    }
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                case "64/44 PS":
                    switch (loading)
                    {
                        case ELoading.Static:
                        case ELoading.Accidential:
                            return (isSteel && (intendedUse == EIntendedUse.EvaluationReport)) ? 94.4 * 1000 : (isSteel ? 0 : 156.3) * 1000;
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
                                            return (isSteel ? 75.2 : 79.6) * 1000;
                                        case EIntendedUse.ZiE:
                                        default:
                                            return 0;
                                    }
                                default:
                                    return 0;
                            }
                        default:
                            return 0;
                    }
                default:
                    return VRk_s;
            }
        }

        /// <summary>
        /// Partial factor for VRk_sa per profile. Most branches return the same figure for seismic
        /// and non-seismic loading; only 41/22 steel (1.50 against 1.48) and unlisted profiles (1.8
        /// against 1.6) differ.
        /// </summary>
        public double GammaM_sa(string profileType, ERailMaterial railMaterial, ELoading loading)
        {
            bool isSteel = railMaterial != ERailMaterial.fv;

            switch (profileType)
            {
                case "29/20":
                    if (!isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.48;
                        }
                        return 1.48;
                    }
                    else
                    {
                        // NaN where no steel value exists. In Proof, NaN makes VRd_sa NaN, and
                        // red_VRd_sa and the Beta ratios built on it follow, because Math.Min
                        // returns NaN when either argument is NaN.
                        return double.NaN;
                    }
                case "38/23":
                    if (isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.48;
                        }

                        return 1.48;
                    }
                    else
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.48;
                        }
                        return 1.48;
                    }
                case "41/27":
                    if (!isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.50;
                        }
                        return 1.50;
                    }
                    else
                    {
                        return double.NaN;
                    }
                case "53/34":
                    if (isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.39;
                        }
                        return 1.39;
                    }
                    else
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.39;
                        }
                        return 1.39;
                    }
                case "64/44":
                    if (isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.50;
                        }
                        return 1.50;
                    }
                    else
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.50;
                        }
                        return 1.50;
                    }
                case "41/22":
                    if (!isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.48;
                        }
                        return 1.48;
                    }
                    else
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.50;
                        }
                        return 1.48;
                    }
                case "29/20 PS":
                    if (!isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.50;
                        }
                        return 1.50;
                    }
                    else
                    {
                        return double.NaN;
                    }
                case "38/23 PS":
                    if (loading != ELoading.Seismic)
                    {
                        return 1.50;
                    }
                    return 1.50;
                case "41/27 PS":
                    if (!isSteel)
                    {
                        if (loading != ELoading.Seismic)
                        {
                            return 1.32;
                        }
                        return 1.32;
                    }
                    else
                    {
                        return double.NaN;
                    }
                case "53/34 PS":
                    if (loading != ELoading.Seismic)
                    {
                        return 1.32;
                    }
                    return 1.32;
                case "64/44 PS":
                    if (loading != ELoading.Seismic)
                    {
                        return 1.32;
                    }
                    return 1.32;
                // Every profile not listed above ends here, including base profiles such as 28/15
                // or 49/30.
                default:
                    if (loading != ELoading.Seismic)
                    {
                        return 1.8;
                    }
                    return 1.6;
            }
        }

        /// <summary>
        /// Concrete edge resistance on its own: V0Rk_c times the spacing, side-edge, thickness and
        /// parallel factors and psi_reV. It takes c1 as given, passes fck_cube to V0Rk_c, and
        /// applies no thickness check and no seismic reduction.
        /// </summary>
        public double VRk_c(ECrackedConcreteType crackedConcrete, double fck_cube, double bch, double hch, double h, double c1, double c21, double c22, double k12, double psi_reV, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex)
        {
            double V0Rk_c = this.V0Rk_c(k12, fck_cube, c1);

            // The spacing factor is forced to 1 when the shear is parallel to the edge or this
            // anchor carries no positive shear. Psi_ch_sV is therefore never reached from here
            // with a zero or negative own load.
            double Psi_ch_sV = (parallelToEdge || (anchorShearLoads[anchorIndex] <= 0)) ? 1 : this.Psi_ch_sV(bch, c1, anchorPositions, anchorShearLoads, anchorIndex);
            double Psi_ch_cV = this.Psi_ch_cV(bch, c1, c21, c22);
            double Psi_ch_hV = this.Psi_ch_hV(hch, c1, h);
            double Psi_ch_90V = this.Psi_ch_90V();

            return V0Rk_c * Psi_ch_sV * Psi_ch_cV * Psi_ch_hV * Psi_ch_90V * psi_reV;
        }

        /// <summary>
        /// Builds the full shear proof for one anchor, and the order of steps matters. k8 is set
        /// before VRk_cp, the distance fields are reset before the Psi_ch_* calls that refill them,
        /// and every resistance is final before the design values and Beta ratios are derived.
        /// </summary>
        public IShearAnchorProofEOTA Proof(IRail rail, double gammaM_c, ITensionAnchorProofEOTA nRkc_ShearAnchorProof, double fck_cube, double h, double hef, double c1, double c21, double c22, double k12, double psi_reV, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex, ITensionAnchorProofEOTA tensionProof, double fck_cyl, ELoading loading, EPerformanceCategory performanceCategory, EIntendedUse eIntendedUse, bool ImpactOfAnnularGap, bool isShearParallelToEdgeAnchorProof = false)
        {
            // The concrete tension resistance is read from the supplied tension proof, not
            // recalculated; VRk_cp below is k8 times this value.
            double nRkc = nRkc_ShearAnchorProof.NRk_c.Value(Pointload.N);
            double n0Rkc = nRkc_ShearAnchorProof.N0Rk_c.Value(Pointload.N);
            ShearAnchorProof proof = new ShearAnchorProof();

            // k8 is 1 for 28/15 and 30/10 and 2 for every other profile. It must be set before the
            // VRk_cp call below.
            k8 = (rail.Profile.Name == "28/15" || rail.Profile.Name == "30/10") ? 1 : 2;

            // Both branches below overwrite these starting values, including when c1 is NaN, since
            // NaN takes the first branch.
            double VRk_c = double.MaxValue;

            double V0Rk_c = double.MaxValue;
            double Psi_ch_sV = -1;
            double Psi_ch_cV = -1;
            double Psi_ch_hV = -1;
            double Psi_ch_90V = -1;

            // Reset so that distances not computed in this call report 0. In the c1 < 0 branch
            // Psi_ch_cV and Psi_ch_hV are skipped, so C_cr_V and H_cr_V stay 0, and S_cr_V stays 0
            // whenever the spacing factor is bypassed.
            s_cr_V = 0;
            c_cr_V = 0;
            h_cr_V = 0;

            double VRk_sa = this.VRk_sa(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
            double VRk_sc = this.VRk_sc(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
            // True when the rail has no validation proof or none of its messages carries the
            // minimum-component-thickness ID. When false, VRk_c is set to 0 in both branches
            // below.
            bool noMinThicknessError = rail.Proof.getAs<IRailProofEOTA>().ValidationProof == null ||
                                            !rail.Proof.getAs<IRailProofEOTA>().ValidationProof.MessageList.Where(n => n.ID == (int)VALDEZO.Calculation.Common.EValidationMessageID.minComponentThickness).Any();

            double VRk_cp = this.VRk_cp(nRkc);

            double bch = rail.Properties.Bch.Value(Linear.mm);
            double hch = rail.Properties.Hch.Value(Linear.mm);

            // A non-negative c1 means there is an edge in the load direction. A negative c1 takes
            // the else branch, which uses 10·hef instead.
            if (!(c1 < 0))
            {
                // These locals hide the fields of the same name and only serve the reduction test;
                // the fields are filled by the Psi_ch_* calls below.
                double s_cr_V = 4 * c1 + 2 * bch;
                double c_min_max = 0.5 * s_cr_V;
                double h_cr_V = 2 * c1 + 2 * hch;

                // c1 is reduced when both side edges lie within half the critical spacing (2·c1 +
                // bch) and the member is no thicker than h_cr_V. Example: c1 = 200, bch = 40 and
                // hch = 25 give a limit of 440 and h_cr_V = 450. With c21 = 150, c22 = 300 and h =
                // 200, the new c1 is max((300 − 40)/2, (200 − 50)/2) = 130.
                if ((Math.Max(c21, c22) <= c_min_max) && (h <= h_cr_V))
                {
                    c1 = Math.Max((Math.Max(c21, c22) - bch) / (2), (h - 2 * hch) / (2));
                }

                // The reported c1 is the possibly reduced one, and the same value feeds all
                // factors and the later c1 >= 0 tests. A reduction that comes out negative
                // therefore sets Beta_V_c to 0 and HasEdgeC11 to false.
                proof.c1_.Value(Linear.mm, c1);

                V0Rk_c = this.V0Rk_c(k12, fck_cyl, c1);
                Psi_ch_sV = (parallelToEdge || (anchorShearLoads[anchorIndex] <= 0)) ? 1 : this.Psi_ch_sV(bch, c1, anchorPositions, anchorShearLoads, anchorIndex);
                Psi_ch_cV = this.Psi_ch_cV(bch, c1, c21, c22);
                Psi_ch_hV = this.Psi_ch_hV(hch, c1, h);
                Psi_ch_90V = this.Psi_ch_90V();

                // With a minimum-thickness error the edge resistance is 0. VRd_c is then 0, and
                // Beta_V_c, when computed, becomes infinite for any nonzero shear.
                VRk_c = noMinThicknessError ? V0Rk_c * Psi_ch_sV * Psi_ch_cV * Psi_ch_hV * Psi_ch_90V * psi_reV : 0;
            }
            else
            {
                // With no edge in the load direction, c1 becomes 10·hef (hef = 60 gives 600), and
                // the side-edge and thickness factors are fixed at 1.
                double maxC1 = 10 * hef;

                proof.c1_.Value(Linear.mm, maxC1);

                V0Rk_c = this.V0Rk_c(k12, fck_cyl, maxC1);
                Psi_ch_sV = (parallelToEdge || (anchorShearLoads[anchorIndex] <= 0)) ? 1 : this.Psi_ch_sV(rail.Properties.Bch.Value(Linear.mm), maxC1, anchorPositions, anchorShearLoads, anchorIndex);
                Psi_ch_cV = 1;
                Psi_ch_hV = 1;
                Psi_ch_90V = this.Psi_ch_90V();

                VRk_c = noMinThicknessError ? V0Rk_c * Psi_ch_sV * Psi_ch_cV * Psi_ch_hV * Psi_ch_90V * psi_reV : 0;
            }

            // For seismic loading all resistances are multiplied by alpha_imp·alpha_gap. An
            // annular gap halves them: for example, 40000 N becomes 20000 N. The *_eq values keep
            // the figures from before this reduction.
            if (loading == ELoading.Seismic)
            {
                // alpha_imp is fixed at 1.0, so only alpha_gap changes the values, and
                // proof.Alpha_gap is assigned only in this branch.
                double alpha_imp = 1.0;
                double alpha_gap = ImpactOfAnnularGap ? 0.5 : 1.0;

                // The arguments match the first lookup, so this unreduced value equals the VRk_sa
                // computed above.
                double VRk_sa_impact = this.VRk_sa(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
                VRk_sa = VRk_sa_impact * alpha_imp * alpha_gap;

                double VRk_sc_impact = this.VRk_sc(rail.Profile.Name, rail.Properties.Material, loading, performanceCategory, eIntendedUse);
                VRk_sc = VRk_sc_impact * alpha_imp * alpha_gap;

                proof.Alpha_gap = alpha_gap;
                proof.V0Rk_sa_eq.Value(Pointload.N, VRk_sa_impact);
                proof.V0Rk_sc_eq.Value(Pointload.N, VRk_sc_impact);
                proof.V0Rk_cp_y_eq.Value(Pointload.N, VRk_cp);
                VRk_cp = VRk_cp * alpha_imp * alpha_gap;

                proof.V0Rk_c_y_eq.Value(Pointload.N, VRk_c);
                VRk_c = VRk_c * alpha_imp * alpha_gap;
            }

            // The concrete factor comes in as a parameter and is reused for VRk_cp. GammaM_sc is a
            // constant 1.8 for every profile and loading.
            double GammaM_c = gammaM_c;
            double GammaM_cp = GammaM_c;
            double GammaM_sa = this.GammaM_sa(rail.Profile.Name, rail.Properties.Material, loading);
            double GammaM_sc = 1.8;

            proof.GammaM_c = gammaM_c;
            proof.GammaM_cp = GammaM_cp;
            proof.GammaM_sa = GammaM_sa;
            proof.GammaM_sc = GammaM_sc;
            proof.NRkc_ShearAnchorProof = nRkc_ShearAnchorProof;
            proof.NRk_c.Value(Pointload.N, nRkc);
            proof.N0Rk_c.Value(Pointload.N, n0Rkc);
            // VaEd is stored as a magnitude with its sign kept separately, so the Beta ratios
            // below work on the magnitude.
            proof.VaEd.Value(Pointload.N, Math.Abs(anchorShearLoads[anchorIndex]));
            proof.Sign_VaEd = Math.Sign(anchorShearLoads[anchorIndex]);
            proof.VRk_cp.Value(Pointload.N, VRk_cp);
            proof.VRd_cp.Value(Pointload.N, VRk_cp / GammaM_cp);
            proof.V0Rk_c.Value(Pointload.N, V0Rk_c);
            proof.k12 = k12;
            proof.Psi_ch_sV = Psi_ch_sV;
            proof.Psi_ch_cV = Psi_ch_cV;
            proof.Psi_ch_hV = Psi_ch_hV;
            proof.Psi_ch_90V = Psi_ch_90V;
            proof.Psi_reV = psi_reV;
            proof.VRk_c.Value(Pointload.N, VRk_c);
            proof.VRd_c.Value(Pointload.N, VRk_c / GammaM_c);
            proof.S_cr_V.Value(Linear.mm, s_cr_V);
            proof.C_cr_V.Value(Linear.mm, c_cr_V);
            proof.H_cr_V.Value(Linear.mm, h_cr_V);
            proof.K8 = k8;
            proof.c21.Value(Linear.mm, c21);
            proof.c22.Value(Linear.mm, c22);
            proof.fck_cyl.Value(Distributedload.N_mm2, fck_cyl);
            // Spacing between the first two anchors of the rail, so the rail needs at least two
            // anchors or the indexing throws.
            proof.s.Value(Linear.mm, rail.Anchors[1].x.Value(Linear.mm) - rail.Anchors[0].x.Value(Linear.mm));
            proof.bch.Value(Linear.mm, bch);
            proof.h.Value(Linear.mm, h);
            proof.hch.Value(Linear.mm, hch);
            proof.VRk_sa.Value(Pointload.N, VRk_sa);
            proof.VRd_sa.Value(Pointload.N, VRk_sa / GammaM_sa);
            proof.VRk_sc.Value(Pointload.N, VRk_sc);
            proof.VRd_sc.Value(Pointload.N, VRk_sc / GammaM_sc);
            // The reduced steel resistance is the smallest of the tension NRd_sa and NRd_sc and
            // the shear VRd_sa and VRd_sc. With 20000, 18000, 25000 and 22000 N it is 18000 N, and
            // red_VRd_sc gets the same value.
            proof.red_VRd_sa.Value(Pointload.N, Math.Min(Math.Min(Math.Min(tensionProof.NRd_sa.Value(Pointload.N), tensionProof.NRd_sc.Value(Pointload.N)), proof.VRd_sa.Value(Pointload.N)), proof.VRd_sc.Value(Pointload.N)));
            proof.red_VRd_sc.Value(Pointload.N, proof.red_VRd_sa.Value(Pointload.N));
            proof.NRd_sa.Value(Pointload.N, tensionProof.NRd_sa.Value(Pointload.N));
            proof.NRd_sc.Value(Pointload.N, tensionProof.NRd_sc.Value(Pointload.N));

            // The concrete edge ratio is computed only when an edge exists (c1 after any reduction
            // is not negative) and either the shear is not negative or the caller marks this as a
            // parallel-to-edge proof; otherwise it is 0.
            if ((c1 >= 0) && ((anchorShearLoads[anchorIndex] >= 0) || isShearParallelToEdgeAnchorProof))
            {
                proof.Beta_V_c = proof.VaEd.Value(Pointload.N) / proof.VRd_c.Value(Pointload.N);
            }
            else
            {
                proof.Beta_V_c = 0;
            }

            // Each Beta is load over design resistance, so VaEd = 9000 N against VRd = 12000 N
            // gives 0.75. A design resistance of 0, such as from a VRk_sa of 0 in the tables,
            // yields infinity or NaN rather than an exception, as double division does.
            proof.Beta_V_cp = proof.VaEd.Value(Pointload.N) / proof.VRd_cp.Value(Pointload.N);
            proof.Beta_V_sa_1 = proof.VaEd.Value(Pointload.N) / proof.VRd_sa.Value(Pointload.N);
            proof.Beta_V_sa_2 = proof.VaEd.Value(Pointload.N) / proof.red_VRd_sa.Value(Pointload.N);
            proof.Beta_V_sc_1 = proof.VaEd.Value(Pointload.N) / proof.VRd_sc.Value(Pointload.N);
            proof.Beta_V_sc_2 = proof.VaEd.Value(Pointload.N) / proof.red_VRd_sc.Value(Pointload.N);

            // c21 and c22 of 1E300 or more count as a missing side edge.
            proof.HasEdgeC11 = c1 >= 0;
            proof.HasEdgeC21 = c21 < 1E300;
            proof.HasEdgeC22 = c22 < 1E300;

            return proof;
        }
    }
}
