/*
 * Declares an ICC proof with a settable Beta and read-only Pointload values, plain and reduced,
 * their Phi-scaled forms, and double factors.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVsaICC : IProof
    {
        /// <summary>
        /// Beta is the only settable member.
        /// </summary>
        double Beta { get; set; }
        double Beta_Vsa { get; }
        double Beta_Vsa_red { get; }
        Pointload Vua { get; }
        Pointload Nsa { get; }
        Pointload Vsa { get; }
        Pointload Vsa_red { get; }
        Pointload Phi_x_Vsa { get; }
        Pointload Phi_x_Vsa_red { get; }
        Pointload Phi_x_Nsa { get; }
        double Phi_Vsa { get; }
        double Lambda_Vsa { get; }
    }
}
