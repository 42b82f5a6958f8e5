/*
 * Holds the values of the Ncb check, evaluated for two cases, c1 and c2. Each case has its own
 * characteristic and design resistances, psi factors, distances and utilization. The shared inputs
 * fck, Ah, h, hef, f and Na_Ed apply to both cases. Every value starts as NaN, so a case that the
 * calculation never fills stays recognizably unset, and Beta combines only the cases that carry a
 * number. The check passes when that combined utilization is strictly below the program's maximum
 * stress utilization.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.EOTA
{
    internal class NcbProof : INcbEOTA
    {
        public NcbProof()
        {
            // NaN marks a value as not calculated. Beta depends on this to tell which of the two
            // cases was actually computed.
            k5 = double.NaN;
            fck.ValueSI = double.NaN;
            Ah.ValueSI = double.NaN;
            h.ValueSI = double.NaN;
            hef.ValueSI = double.NaN;
            f.ValueSI = double.NaN;
            Na_Ed.ValueSI = double.NaN;

            Gamma_Mc = double.NaN;
            Beta_c1 = double.NaN;
            NRk_cb_c1.ValueSI = double.NaN;
            NRd_cb_c1.ValueSI = double.NaN;
            N0Rk_cb_c1.ValueSI = double.NaN;
            Psi_ch_s_Nb_c1 = double.NaN;
            Psi_ch_c_Nb_c1 = double.NaN;
            Psi_ch_h_Nb_c1 = double.NaN;
            c1.ValueSI = double.NaN;
            c21.ValueSI = double.NaN;
            c22.ValueSI = double.NaN;

            Beta_c2 = double.NaN;
            NRk_cb_c2.ValueSI = double.NaN;
            NRd_cb_c2.ValueSI = double.NaN;
            N0Rk_cb_c2.ValueSI = double.NaN;
            Psi_ch_s_Nb_c2 = double.NaN;
            Psi_ch_c_Nb_c2 = double.NaN;
            Psi_ch_h_Nb_c2 = double.NaN;
            c2.ValueSI = double.NaN;
            c11.ValueSI = double.NaN;
            c12.ValueSI = double.NaN;
        }

        public Distributedload fck { get; } = Distributedload.Create();
        public Surface Ah { get; } = Surface.Create();
        public Linear h { get; } = Linear.Create();
        public Linear hef { get; } = Linear.Create();
        public Linear f { get; } = Linear.Create();
        public Pointload Na_Ed { get; } = Pointload.Create();
        public double Beta
        {
            get
            {
                // For example, Beta_c1 0.6 and Beta_c2 0.8 give 0.8, and Beta_c1 0.6 with Beta_c2
                // NaN gives 0.6. When neither case was computed the result is 0, which
                // IsSuccessful counts as passing.
                if (!double.IsNaN(Beta_c1) && !double.IsNaN(Beta_c2)) return Math.Max(Beta_c1, Beta_c2);
                else if (!double.IsNaN(Beta_c1) && double.IsNaN(Beta_c2)) return Beta_c1;
                else if (double.IsNaN(Beta_c1) && !double.IsNaN(Beta_c2)) return Beta_c2;


                return 0d;
            }
        }

        public double k5 { get; set; }

        public double Gamma_Mc { get; set; }
        public Pointload NRk_cb_c1 { get; } = Pointload.Create();
        public Pointload NRd_cb_c1 { get; } = Pointload.Create();
        public Pointload N0Rk_cb_c1 { get; } = Pointload.Create();
        public double Beta_c1 { get; set; }
        public double Psi_ch_s_Nb_c1 { get; set; }
        public double Psi_ch_c_Nb_c1 { get; set; }
        public double Psi_ch_h_Nb_c1 { get; set; }
        public Linear c1 { get; } = Linear.Create();
        public Linear c21 { get; } = Linear.Create();
        public Linear c22 { get; } = Linear.Create();
        public Pointload NRk_cb_c2 { get; } = Pointload.Create();
        public Pointload NRd_cb_c2 { get; } = Pointload.Create();
        public Pointload N0Rk_cb_c2 { get; } = Pointload.Create();
        public double Beta_c2 { get; set; }
        public double Psi_ch_s_Nb_c2 { get; set; }
        public double Psi_ch_c_Nb_c2 { get; set; }
        public double Psi_ch_h_Nb_c2 { get; set; }
        public Linear c2 { get; } = Linear.Create();
        public Linear c11 { get; } = Linear.Create();
        public Linear c12 { get; } = Linear.Create();
        /// <summary>
        /// The comparison is strict, so a Beta exactly equal to the limit fails.
        /// </summary>
        public bool IsSuccessful => this.Beta < ProgramProperties.MaxStressUtilization;

        /// <summary>
        /// Fixed at 1 for this proof, independent of every other value.
        /// </summary>
        public double Alpha_eq => 1d;
    }
}
