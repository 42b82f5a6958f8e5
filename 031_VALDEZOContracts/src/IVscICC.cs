/*
 * Declares an ICC proof with a settable Beta and read-only Pointload values, plain and reduced,
 * their Phi-scaled forms, and double factors.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IVscICC : IProof
    {
        /// <summary>
        /// Beta is the only settable member, matching IVsaICC.
        /// </summary>
        double Beta { get; set; }
        double Beta_Vsc { get; }
        double Beta_Vsc_red { get; }
        Pointload Vua { get; }
        Pointload Nsc { get; }
        Pointload Vsc { get; }
        Pointload Vsc_red { get; }
        Pointload Phi_x_Vsc { get; }
        Pointload Phi_x_Vsc_red { get; }
        Pointload Phi_x_Nsc { get; }
        double Phi_Vsc { get; }
        double Lambda_Vsc { get; }
    }
}
