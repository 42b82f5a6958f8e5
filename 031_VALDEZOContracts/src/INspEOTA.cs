/*
 * Read-only results of one EOTA Nsp proof. It exposes a Beta value, several Pointload values, Psi
 * factors and GammaM_c as doubles, and the Linear values c1, c21, c22, c_cr, s_cr, h and h_min.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface INspEOTA : IProof
    {
        double Beta { get; }
        Pointload Nua { get; }
        Pointload N0Rk { get; }
        Pointload NRk_sp { get; }
        Pointload NRd_sp { get; }
        Pointload NRk_p { get; }
        Pointload NRk_c { get; }
        Linear c_cr { get; }
        Linear s_cr { get; }
        double Psi_ch_sN { get; }
        double Psi_ch_eN { get; }
        double Psi_ch_c21 { get; }
        double Psi_ch_c22 { get; }
        double Psi_ch_cN { get; }
        double Psi_h_sp { get; }
        double Psi_re { get; }
        double GammaM_c { get; }
        Linear c1 { get; }
        Linear c21 { get; }
        Linear c22 { get; }
        Linear h { get; }
        Linear h_min { get; }
    }
}
