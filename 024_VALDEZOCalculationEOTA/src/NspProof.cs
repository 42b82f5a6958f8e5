/*
 * Holds the inputs and the result of an Nsp check under INspEOTA. The constructor creates every
 * Pointload and Linear member, so calculation code can write values into them without null checks.
 * The Psi factors have internal setters and are filled in by code inside this assembly. Beta and
 * IsSuccessful are worked out on each read from the stored loads.
 */
using VALDEZO.Contracts;

using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class NspProof : INspEOTA
    {
        public NspProof()
        {
            N0Rk = Pointload.Create();
            NRk_sp = Pointload.Create();
            NRd_sp = Pointload.Create();
            NRk_c = Pointload.Create();
            NRk_p = Pointload.Create();
            Nua = Pointload.Create();
            c1 = Linear.Create();
            c21 = Linear.Create();
            c22 = Linear.Create();
            h = Linear.Create();
            h_min = Linear.Create();
            c_cr = Linear.Create();
            s_cr = Linear.Create();
        }
        public bool IsSuccessful
        {
            // The comparison is strict, so a Beta exactly equal to MaxStressUtilization fails.
            get { return Beta < ProgramProperties.MaxStressUtilization; }
        }
        /// <summary>
        /// Beta is recomputed on every read, so it follows later writes into Nua or NRd_sp. For
        /// example, Nua 6 and NRd_sp 12 give 0.5.
        /// </summary>
        public double Beta { get { return Nua / NRd_sp; } }
        public Linear c1 { get; }
        public Linear c21 { get; }
        public Linear c22 { get; }
        public Linear c_cr { get; private set; }
        public Linear s_cr { get; private set; }
        public Linear h { get; }
        public Linear h_min { get; }
        public Pointload N0Rk { get; private set; }
        public Pointload NRk_sp { get; private set; }
        public Pointload NRd_sp { get; private set; }
        public Pointload NRk_c { get; private set; }
        public Pointload NRk_p { get; private set; }
        public Pointload Nua { get; private set; }
        public double Psi_ch_cN { get; internal set; }
        public double Psi_ch_c21 { get; internal set; }
        public double Psi_ch_c22 { get; internal set; }
        public double Psi_ch_eN { get; internal set; }
        public double Psi_ch_sN { get; internal set; }
        public double Psi_h_sp { get; internal set; }
        public double Psi_re { get; internal set; }
        /// <summary>
        /// This partial factor is a fixed 1.5 and cannot be set, unlike the settable GammaM_c on
        /// the shear proof classes.
        /// </summary>
        public double GammaM_c { get { return 1.5; } }
    }
}
