using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Schraubennachweis für Lasten, welche nieder- und oberhalb der Schiene liegen. 
    /// Auf Grundlage der ICC
    /// </summary>
    public interface IBoltProofICC: IBoltProof
    {
        /// <summary>
        /// Factored tension on the bolt.
        /// </summary>
        Pointload Nua { get; }

        /// <summary>
        /// Querkraft senkrecht zur Schiene
        /// </summary>
        Pointload Vua_x { get; }
                       
        /// <summary>
        /// Querkraft parallel zur Schiene
        /// </summary>
        Pointload Vua { get; }

        /// <summary>
        /// Randabstand Ausnutzung 
        /// </summary>
        Pointload Vbua { get; }
                       

        /// <summary>
        /// Tension utilization, built from the Phi-reduced capacities below.
        /// </summary>
        double BetaN_ss { get; }
        /// <summary>
        /// Tension utilization in the optimized row spacing variant.
        /// </summary>
        double BetaNx_ss { get; }
        /// <summary>
        /// Shear utilization without bending.
        /// </summary>
        double BetaV_ss { get; }
        /// <summary>
        /// Shear utilization with bending, from VssM.
        /// </summary>
        double BetaV_ssM { get; }
        /// <summary>
        /// Interaction of tension and shear written as a sum of squares.
        /// </summary>
        double BetaNss2_BetaVss2 { get; }

        /// <summary>
        /// Characteristic tension capacity.
        /// </summary>
        Pointload Nss { get; }
        /// <summary>
        /// Reduction factor for Nss.
        /// </summary>
        double Phi_Nss { get; }

        /// <summary>
        /// Reduced tension capacity, Phi_Nss times Nss.
        /// </summary>
        Pointload Phi_x_Nss { get; }
        /// <summary>
        /// Characteristic shear capacity.
        /// </summary>
        Pointload Vss { get; }

        /// <summary>
        /// Characteristic shear capacity with bending.
        /// </summary>
        Pointload VssM { get; }
        /// <summary>
        /// Reduction factor for Vss.
        /// </summary>
        double Phi_Vss { get; }

        /// <summary>
        /// Reduction factor for VssM.
        /// </summary>
        double Phi_VssM { get; }

        /// <summary>
        /// Reduced shear capacity, Phi_Vss times Vss.
        /// </summary>
        Pointload Phi_x_Vss { get; }

        /// <summary>
        /// Reduced shear-with-bending capacity, Phi_VssM times VssM.
        /// </summary>
        Pointload Phi_x_VssM { get; }

        /// <summary>
        /// Characteristic bending capacity of the bolt.
        /// </summary>
        PointMoment M0ss { get; }

        /// <summary>
        /// Wert auf der sicheren Seite liegt
        /// </summary>
        PointMoment Mss { get; }

        /// <summary>
        /// Reduction factor for M0ss.
        /// </summary>
        double Phi_M0ss { get; }
    }
}
