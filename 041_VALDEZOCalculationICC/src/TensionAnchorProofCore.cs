using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Calculation.ICC;
using SellaVia.Measurement;


namespace VALDEZO.Calculation.ICC
{
    /// <summary>
    /// Provides the calculation for tension anchor proof
    /// </summary>
    internal class TensionAnchorProofCore
    {
        #region Private Fields

        /// <summary>
        /// Set by Psi_sN and reused by CalculationNcb to report the critical spacing. Because it is
        /// instance state, one instance must not run two proofs at the same time.
        /// </summary>
        private double c_cr_N;
        /// <summary>
        /// Set by Psi_sN. CalculationNcb reads it back and stores it in the breakout proof.
        /// </summary>
        private double s_cr_N;

        private IValueKernelICC valueKernel;

        private IApplicationService applicationService;

        #endregion

        #region Ctor
        /// <summary>
        /// Ctor for passing the service
        /// </summary>
        /// <param name="applicationService"></param>
        public TensionAnchorProofCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;

            IValueService valueService = applicationService.GetService<IValueService>();
            // The ICC value kernel is resolved once here and supplies all profile and material
            // values, such as Nsa, Nsc, hef, Abrg and the phi factors.
            valueKernel = valueService.GetKernel<IValueKernelICC>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Execute the proof for rail in tension
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="crackedConcrete"></param>
        /// <param name="edgeReinforcement"></param>
        /// <param name="fc"></param>
        /// <param name="c1"></param>
        /// <param name="c21"></param>
        /// <param name="c22"></param>
        /// <param name="h"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        public ITensionAnchorProofICC Proof(IRail rail, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fc
            , double c11, double c12, double c21, double c22, double h, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, bool isSeismicDesign, double lambdaA)
        {
            // The order of steps matters. Steel and connection values are filled first, then
            // breakout, side-face blowout and pull-out, each on the same proof object.
            TensionAnchorProof proof = new TensionAnchorProof(isSeismicDesign);

            // anchorIndex must be a valid index into both anchorTensionLoads and anchorPositions,
            // and both lists must be in the same anchor order.
            proof.Na_ua[Pointload.N] = anchorTensionLoads[anchorIndex];

            proof.Nsa.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.Nsa.Nsa[Pointload.N] = valueKernel.getNsa(rail.Profile.Name, rail.Properties.Material).Value(Pointload.N);

            ((NsaProof)proof.Nsa).Phi_Nsa = valueKernel.getPhiNsa(rail.Profile.Name, rail.Properties.Material);

            proof.Nsc.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.Nsc.Nsc[Pointload.N] = valueKernel.getNsc(rail.Profile.Name, rail.Properties.Material).Value(Pointload.N);

            ((NscProof)proof.Nsc).Phi_Nsc = valueKernel.getPhiNsc(rail.Profile.Name, rail.Properties.Material);

            // CalculationNcb resets and then refills c_cr_N and s_cr_N. It must run before any
            // later reader of those fields.
            CalculationNcb(rail, crackedConcrete, edgeReinforcement, fc, c11, c12, c21, c22, anchorPositions, anchorTensionLoads, anchorIndex, proof, lambdaA);
            CalculationNsb(rail, crackedConcrete, edgeReinforcement, fc, c11, c12, c21, c22, h, anchorPositions, anchorTensionLoads, anchorIndex, proof, lambdaA);
            CalculationNsb90(rail, crackedConcrete, edgeReinforcement, fc, c11, c12, c21, c22, h, anchorPositions, anchorTensionLoads, anchorIndex, proof, lambdaA);

            // Profiles whose name contains " R" get no pull-out value. Their Npn entry is set to
            // null, matching how CalculationNcb treats them.
            if (!rail.Profile.Name.Contains(" R"))
            {
                proof.Npn.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];

                switch (crackedConcrete)
                {
                    case ECrackedConcreteType.Cracked:
                        ((NpnProof)proof.Npn).Psi_cp = 1;
                        break;
                    case ECrackedConcreteType.NonCracked:
                        ((NpnProof)proof.Npn).Psi_cp = 1 * 1.4;
                        break;
                }

                // Pull-out capacity is computed when no validation proof exists or it holds no
                // message with ID 4 (component too thin). Otherwise Npn is 0.
                bool validation = rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any();
                ((NpnProof)proof.Npn).Phi_pn = 0.7;

                ((NpnProof)proof.Npn).Abrg[Surface.mm2] = valueKernel.getAbrg(rail.Profile.Name, rail.Properties.Material).Value(Surface.mm2);
                ((NpnProof)proof.Npn).fc[Distributedload.MPa] = fc;

                ((NpnProof)proof.Npn).Np[Pointload.N] = 8d * ((NpnProof)proof.Npn).Abrg.Value(Surface.mm2) * fc;
                // Np = 8 * Abrg * fc. For example, Abrg = 200 mm2 and fc = 30 MPa give 48000 N, or
                // 67200 N in uncracked concrete (factor 1.4).
                proof.Npn.Npn[Pointload.N] = validation ? ((NpnProof)proof.Npn).Psi_cp * ((NpnProof)proof.Npn).Np.Value(Pointload.N) : 0;
            }
            else
            {
                proof.Npn = null;// nicht vorhanden
            }


            return proof;
        }
        /// <summary>
        /// Calculate Psi_sN
        /// </summary>
        /// <param name="hef"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        /// <returns></returns>
        public double Psi_sN(double hef, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            // tension load of relevant anchor is 0-->no influence of other anchors, reduction factor is 1
            if (anchorTensionLoads[anchorIndex] == 0)
            {
                // A zero load on this anchor would make the load ratios below divide by zero, so
                // that case returns 1 early.
                return 1;
            }

            // calculate spacing
            s_cr_N = Math.Max(2 * (2.8 - 1.3 * hef / 180) * hef, 3 * hef);

            // determine start and end indices for loop rail anchors close to relevant rail anchor
            int startIndex = -1;
            int endIndex = -1;
            // set start index (first anchor closer than cr,N)
            for (int i = 0; i < anchorPositions.Count; i++)
            {
                // Anchor positions must be sorted in ascending order. The anchor itself has a
                // difference of 0, so startIndex is always found and is never -1 here.
                if ((anchorPositions[anchorIndex] - anchorPositions[i]) <= s_cr_N)
                {
                    startIndex = i;
                    endIndex = i;
                    break;
                }
            }
            // set end index (last anchor closer than cr,N)
            for (int i = startIndex + 1; i < anchorPositions.Count; i++)
            {
                // This keeps the last anchor after the current one that lies within s_cr_N.
                // Anchors before it were already covered by the start index.
                if ((anchorPositions[i] - anchorPositions[anchorIndex]) <= s_cr_N)
                {
                    endIndex = i;
                }
            }

            double psi_sN_sum = 0;
            double N_Ed = anchorTensionLoads[anchorIndex];

            for (int i = startIndex; i <= endIndex; i++)
            {
                if (i != anchorIndex)
                {
                    double s_i = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                    // Each neighbour reduces the factor by its distance weight times the absolute
                    // ratio of its load to this anchor's load. With s_i = s_cr_N / 2 and equal
                    // loads, one neighbour adds about 0.354.
                    psi_sN_sum += (Math.Pow(1 - (s_i / s_cr_N), 1.5)) * Math.Abs(anchorTensionLoads[i] / N_Ed);
                }
            }

            // The factor is 1 with no neighbours and falls toward 0 as more loaded neighbours sit
            // close by.
            double psi_sN = 1 / (1 + psi_sN_sum);

            return psi_sN;
        }
        /// <summary>
        /// Calculate Psi_s,Nb
        /// </summary>
        /// <param name="s_cr_Nb"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        /// <returns></returns>
        public double Psi_s_Nb(double s_cr_Nb, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex)
        {
            // tension load of relevant anchor is 0-->no influence of other anchors, reduction factor is 1
            if (anchorTensionLoads[anchorIndex] == 0)
            {
                // A zero load on this anchor would make the load ratios divide by zero, so that
                // case returns 1 early.
                return 1;
            }

            // determine start and end indices for loop rail anchors close to relevant rail anchor
            int startIndex = -1;
            int endIndex = -1;
            // set start index (first anchor closer than cr,N)
            for (int i = 0; i < anchorPositions.Count; i++)
            {
                // This uses the same window search as Psi_sN, but with the blowout spacing s_cr_Nb
                // and the same ascending-position rule.
                if ((anchorPositions[anchorIndex] - anchorPositions[i]) <= s_cr_Nb)
                {
                    startIndex = i;
                    endIndex = i;
                    break;
                }
            }
            // set end index (last anchor closer than cr,N)
            for (int i = startIndex + 1; i < anchorPositions.Count; i++)
            {
                if ((anchorPositions[i] - anchorPositions[anchorIndex]) <= s_cr_Nb)
                {
                    endIndex = i;
                }
            }

            double psi_sN_sum = 0;
            double N_Ed = anchorTensionLoads[anchorIndex];

            for (int i = startIndex; i <= endIndex; i++)
            {
                if (i != anchorIndex)
                {
                    double s_i = Math.Abs(anchorPositions[i] - anchorPositions[anchorIndex]);
                    // Clamping s_i to s_cr_Nb keeps the base of the power non-negative, so
                    // Math.Pow never yields NaN for anchors right at the window edge.
                    psi_sN_sum += (Math.Pow(1 - (Math.Min(s_i, s_cr_Nb) / s_cr_Nb), 1.5)) * Math.Abs(anchorTensionLoads[i] / N_Ed);
                }
            }

            double psi_sN = 1 / (1 + psi_sN_sum);

            return psi_sN;
        }
        /// <summary>
        /// Calculate Psi_ed,N
        /// </summary>
        /// <param name="hef"></param>
        /// <param name="c1"></param>
        /// <returns></returns>
        public double Psi_edN(double hef, double c11, double c12)
        {
            // Example: hef = 100 mm gives (2.8 - 0.722) * 100 = 207.8, which is larger than 150,
            // so c_cr_N = 207.8 mm. This line also overwrites the field.
            c_cr_N = Math.Max(((2.8 - 1.3 * hef / 180) * hef), 1.5 * hef);

            // A negative edge distance means there is no edge on that side. It is replaced by
            // c_cr_N, so the factor becomes 1.
            if (c11 < 0)
            {
                c11 = c_cr_N;
            }
            if (c12 < 0)
            {
                c12 = c_cr_N;
            }

            // The nearer edge governs. With c = 104 mm and c_cr_N = 207.8 mm the factor is
            // sqrt(0.5), about 0.71.
            return Math.Min(Math.Sqrt(Math.Min(c11, c12) / c_cr_N), 1.0);
        }
        /// <summary>
        /// Calculate Psi_co,N
        /// </summary>
        /// <param name="hef"></param>
        /// <param name="c2"></param>
        /// <returns></returns>
        public double Psi_coN(double hef, double c2)
        {
            c_cr_N = Math.Max(((2.8 - 1.3 * hef / 180) * hef), 1.5 * hef);

            // A negative distance, or one beyond c_cr_N, means the corner has no influence.
            if (c2 > c_cr_N || c2 < 0)
            {
                return 1;
            }
            else
            {
                return Math.Min(Math.Sqrt(c2 / c_cr_N), 1.0);
            }
        }
        /// <summary>
        /// Calculate Psi_co,N for two directions
        /// </summary>
        /// <param name="hef"></param>
        /// <param name="c21"></param>
        /// <param name="c22"></param>
        /// <returns></returns>
        public double Psi_coN(double hef, double c21, double c22)
        {
            double Psi_coN_pos = Psi_coN(hef, c21);
            double Psi_coN_neg = Psi_coN(hef, c22);

            // The corner factors from both rail-end directions multiply, so two near corners
            // reduce the capacity twice.
            return (Psi_coN_pos * Psi_coN_neg);
        }
        /// <summary>
        /// Calculate Ncb
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="crackedConcrete"></param>
        /// <param name="edgeReinforcement"></param>
        /// <param name="fc"></param>
        /// <param name="c1"></param>
        /// <param name="c21"></param>
        /// <param name="c22"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        /// <param name="tensionProof"></param>
        private void CalculationNcb(IRail rail, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement,
          double fc, double c11, double c12, double c21, double c22, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex,
          TensionAnchorProof tensionProof, double lambdaA)
        {
            // The fields are reset so that an early return for " R" profiles does not leave values
            // from an earlier anchor behind.
            c_cr_N = 0;
            s_cr_N = 0;

            NcbProof proof = tensionProof.Ncb as NcbProof;

            if (rail.Profile.Name.Contains(" R"))
            {
                tensionProof.Ncb = null; // nicht vorhanden
                return;
            }

            // Breakout capacity is computed unless a validation proof holds message ID 4.
            // Otherwise Ncb is 0.
            bool validation = rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any();

            proof.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.Phi_Ncb = valueKernel.getPhiNcb(rail.Profile.Name, rail.Properties.Material);

            double hef = valueKernel.getHef(rail, rail.Properties.Material).Value(Linear.mm);
            // Example: hef = 100 gives 0.5556^0.15 = 0.9156, rounded to two places as 0.92.
            double f_hef = Math.Round(Math.Pow(hef / 180, 0.15), 2);
            // factor lambdaA for lightweight concrete
            proof.Nb[Pointload.N] = 10 * lambdaA * f_hef * Math.Sqrt(fc) * Math.Pow(hef, 1.5);
            // Psi_sN sets s_cr_N and Psi_edN sets c_cr_N. Both must run before the Psi_cpN line,
            // which reads c_cr_N.
            proof.Psi_sN = Psi_sN(hef, anchorPositions, anchorTensionLoads, anchorIndex);

            proof.Psi_edN = Psi_edN(hef, c11, c12);
            proof.Psi_coN = Psi_coN(hef, c21, c22);

            switch (crackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    proof.Psi_cN = 1;
                    break;
                case ECrackedConcreteType.NonCracked:
                    proof.Psi_cN = 1.25;
                    break;
            }

            proof.Psi_cpN = 1;
            if (crackedConcrete == ECrackedConcreteType.NonCracked)
            {
                // set very high value in case of no edge distance in direction from rail anchor to the edge
                double val_c11 = c11 < 0 ? 1E305 : c11;
                double val_c12 = c12 < 0 ? 1E305 : c12;
                double val_c21 = c21 < 0 ? 1E305 : c21;
                double val_c22 = c22 < 0 ? 1E305 : c22;
                double val_x = 3 * hef;
                // Psi_cpN is capped at 1 and is never below c_cr_N / 3hef. For hef = 100 that
                // lower bound is 207.8 / 300, about 0.69.
                proof.Psi_cpN = Math.Min(1, Math.Max(c_cr_N / val_x, Math.Min(Math.Min(Math.Min(val_c11, val_c12), val_c21), val_c22) / val_x));
            }

            proof.Ncb[Pointload.N] = (validation == true ? proof.Nb.Value(Pointload.N) * proof.Psi_sN * proof.Psi_edN * proof.Psi_coN * proof.Psi_cN * proof.Psi_cpN : 0);

            proof.S_cr_N[Linear.mm] = s_cr_N;
            proof.C_cr_N[Linear.mm] = c_cr_N;
        }
        /// <summary>
        /// Calculation for Nsb
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="crackedConcrete"></param>
        /// <param name="edgeReinforcement"></param>
        /// <param name="fc"></param>
        /// <param name="c11"></param>
        /// <param name="c12"></param>
        /// <param name="c21"></param>
        /// <param name="c22"></param>
        /// <param name="h"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        /// <param name="tensionProof"></param>
        private void CalculationNsb(IRail rail, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fc, double c11, double c12, double c21, double c22,
          double h, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, TensionAnchorProof tensionProof, double lambdaA)
        {
            NsbProof proof = tensionProof.Nsb as NsbProof;

            double hef = valueKernel.getHef(rail, rail.Properties.Material).Value(Linear.mm);

            // Side-face blowout is checked only when there is an edge at c11 and hef > 2 * c11.
            // Otherwise Nsb is null.
            if (c11 < 0 || hef <= (2 * c11))
            {
                tensionProof.Nsb = null; // nicht vorhanden
                return;
            }

            bool validation = rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any();

            proof.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.Phi_Nc = valueKernel.getPhiNcb(rail.Profile.Name, rail.Properties.Material);

            double Abrg = valueKernel.getAbrg(rail.Profile.Name, rail.Properties.Material).Value(Surface.mm2);
            // factor lambdaA for lightweight concrete
            proof.N0sb[Pointload.N] = 10.63 * lambdaA * c11 * Math.Sqrt(Abrg) * Math.Sqrt(fc);
            // Example: c11 = 50 mm gives a critical spacing of 200 mm and a critical edge distance
            // of 100 mm.
            double s_cr_Nb = 4 * c11;
            proof.Psi_s_Nb = Psi_s_Nb(s_cr_Nb, anchorPositions, anchorTensionLoads, anchorIndex);

            // This count includes the anchor itself, so nbAnchor is at least 1.
            int nbAnchor = anchorPositions.Where(n => Math.Abs(n - anchorPositions[anchorIndex]) < s_cr_Nb).Count();
            // The spacing is taken to the previous anchor. For a single anchor the spacing is 0,
            // which does not affect Psi_g_Nb.
            double s = anchorIndex > 0 ? anchorPositions[anchorIndex] - anchorPositions[anchorIndex - 1] : anchorPositions.Count > 1 ? anchorPositions[1] - anchorPositions[0] : 0;

            // Example: three anchors at s = 100 mm with s_cr_Nb = 200 give 1.732 - 0.732 * 0.5,
            // about 1.37. A single anchor gives exactly 1.
            proof.Psi_g_Nb = Math.Max(1, Math.Sqrt(nbAnchor) + (1 - Math.Sqrt(nbAnchor)) * s / s_cr_Nb);

            double c_cr_Nb = 2 * c11;

            // A negative distance means there is no corner on that side. Only non-negative
            // distances compete for the minimum.
            if (c21 >= 0 || c22 >= 0)
            {
                double c2 = 0;

                if (c21 >= 0 && c22 >= 0)
                {
                    c2 = Math.Min(c21, c22);
                }
                else if (c21 >= 0)
                {
                    c2 = c21;
                }
                else
                {
                    c2 = c22;
                }

                proof.Psi_co_Nb = Math.Min(1, Math.Sqrt(c2 / c_cr_Nb));
            }
            else
            {
                proof.Psi_co_Nb = 1;
            }

            // When the concrete below the head is at least 2 * c11 deep, the factor is 1. Example:
            // c11 = 50 and h - hef = 40 give 140 / 200 = 0.7.
            double h_cr_Nb = Math.Min(h - hef, 2 * c11);
            proof.Psi_h_Nb = (2 * c11 + h_cr_Nb) / (4 * c11);

            switch (crackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    proof.Psi_c_Nb = 1;
                    break;
                case ECrackedConcreteType.NonCracked:
                    proof.Psi_c_Nb = 1.25;
                    break;
            }

            proof.Nsb[Pointload.N] = (validation == true ? proof.N0sb.Value(Pointload.N) * proof.Psi_s_Nb * proof.Psi_g_Nb * proof.Psi_co_Nb * proof.Psi_h_Nb * proof.Psi_c_Nb : 0);

            proof.s_cr_Nb[Linear.mm] = s_cr_Nb;
            proof.c_cr_Nb[Linear.mm] = c_cr_Nb;
        }
        /// <summary>
        /// Calculation for Nsb only for failure with dowels perpendicular to c1
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="crackedConcrete"></param>
        /// <param name="edgeReinforcement"></param>
        /// <param name="fc"></param>
        /// <param name="c11"></param>
        /// <param name="c12"></param>
        /// <param name="c21"></param>
        /// <param name="c22"></param>
        /// <param name="h"></param>
        /// <param name="anchorPositions"></param>
        /// <param name="anchorTensionLoads"></param>
        /// <param name="anchorIndex"></param>
        /// <param name="tensionProof"></param>
        private void CalculationNsb90(IRail rail, ECrackedConcreteType crackedConcrete, EEdgeReinforcementType edgeReinforcement, double fc, double c11, double c12, double c21, double c22,
          double h, List<double> anchorPositions, List<double> anchorTensionLoads, int anchorIndex, TensionAnchorProof tensionProof, double lambdaA)
        {
            // calculate only for anchor at rail start and at rail end
            if (anchorIndex != 0 && anchorIndex != (anchorPositions.Count - 1))
            {
                // non existent
                tensionProof.Nsb90 = null;
                return;
            }

            //Distance of first anchor from start or end of rail
            double c_diff;

            // The first anchor measures to the rail start using c21, and the last anchor measures
            // to the rail end using c22. With one anchor, c21 is used.
            if (anchorIndex == 0)
            {
                c_diff = c21;
            }
            else
            {
                c_diff = c22;
            }



            double hef = valueKernel.getHef(rail, rail.Properties.Material).Value(Linear.mm);

            // As with Nsb, the check applies only if the edge exists and hef > 2 * c_diff.
            if (c_diff < 0 || hef <= (2 * c_diff))
            {
                tensionProof.Nsb90 = null; // nicht vorhanden
                return;
            }

            bool validation = rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any();

            NsbProof90 proof = tensionProof.Nsb90 as NsbProof90;

            proof.Nua[Pointload.N] = anchorTensionLoads[anchorIndex];
            proof.Phi_Nc = valueKernel.getPhiNcb(rail.Profile.Name, rail.Properties.Material);

            double Abrg = valueKernel.getAbrg(rail.Profile.Name, rail.Properties.Material).Value(Surface.mm2);
            // factor lambdaA for lightweight concrete
            proof.N0sb[Pointload.N] = 10.63 * lambdaA * c_diff * Math.Sqrt(Abrg) * Math.Sqrt(fc);

            double c_cr_Nb = 4 * c_diff;

            // This local variable hides the field s_cr_N of the same name, so the field is not
            // changed here.
            double s_cr_N = 2 * c_diff;

            if (c11 >= 0 || c12 >= 0)
            {
                double c1 = 0;

                if (c11 >= 0 && c12 >= 0)
                {
                    c1 = Math.Min(c11, c12);
                }
                else if (c11 >= 0)
                {
                    c1 = c11;
                }
                else
                {
                    c1 = c12;
                }

                proof.Psi_co_Nb = Math.Min(1, Math.Sqrt(c1 / s_cr_N));
            }
            else
            {
                proof.Psi_co_Nb = 1;
            }

            double h_cr_Nb = Math.Min(h - hef, 2 * c_diff);
            proof.Psi_h_Nb = (2 * c_diff + h_cr_Nb) / (4 * c_diff);

            switch (crackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    proof.Psi_c_Nb = 1;
                    break;
                case ECrackedConcreteType.NonCracked:
                    proof.Psi_c_Nb = 1.25;
                    break;
            }

            // Unlike Nsb, no spacing or group factors are applied, because only a single end
            // anchor is considered.
            proof.Nsb[Pointload.N] = (validation == true ? proof.N0sb.Value(Pointload.N) * proof.Psi_co_Nb * proof.Psi_h_Nb * proof.Psi_c_Nb : 0);

            proof.s_cr_Nb[Linear.mm] = c_cr_Nb;
            proof.c_cr_Nb[Linear.mm] = s_cr_N;
        }
        #endregion

    }
}
