/*
 * ICC concrete interaction over tension and two shear directions: Beta, three component betas, an
 * alpha exponent, the loads Na_ua, Va_uaY and Va_uaX, and the matching Phi_x values.
 */
using SellaVia.Measurement;
namespace VALDEZO.Contracts
{
    public interface IAnchorProofICCNnc_Vncy_VncxInteraction : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        double Beta_Nnc { get; }
        double Beta_VncY { get; }
        double Beta_VncX { get; }

        double AlphaExponent { get; }

        Pointload Na_ua { get; }
        Pointload Va_uaY { get; }
        Pointload Va_uaX { get; }

        Pointload Phi_x_Nnc { get; }
        Pointload Phi_x_VncY { get; }
        Pointload Phi_x_VncX { get; }
    }
}
