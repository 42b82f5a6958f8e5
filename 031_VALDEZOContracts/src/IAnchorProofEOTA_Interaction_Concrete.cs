/*
 * The concrete side of the EOTA interaction holds the tension, shear and edge-parallel shear
 * proofs it draws on, plus three x-direction concrete shear proofs. Its intermediate values come
 * in three groups: c11, c21 and c22. Each group has three Beta values (suffixes Exp_15, Exp_1 and
 * none) and a matching Utilization for each, which makes eighteen values in all.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorProofEOTA_Interaction_Concrete : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        IShearAnchorProofEOTA ShearAnchorProof { get; }
        ITensionAnchorProofEOTA TensionAnchorProof { get; }
        IShearAnchorProofEOTA ShearParallelToEdgeAnchorProof { get; }

        IVcp_xEOTA Vcp_x { get; }
        IVc_xEOTA Vc_x { get; }
        IVc90_xEOTA Vc90_x { get; }


        double Beta_comp_c11_HAL_Exp_15 { get; }
        double Beta_comp_c11_HAL_Exp_1 { get; }
        double Beta_comp_c11_HAL { get; }

        double Utilization_Beta_comp_c11_HAL_Exp_15 { get; }
        double Utilization_Beta_comp_c11_HAL_Exp_1 { get; }
        double Utilization_Beta_comp_c11_HAL { get; }

        double Beta_comp_c21_HAL_Exp_15 { get; }
        double Beta_comp_c21_HAL_Exp_1 { get; }
        double Beta_comp_c21_HAL { get; }

        double Utilization_Beta_comp_c21_HAL_Exp_15 { get; }
        double Utilization_Beta_comp_c21_HAL_Exp_1 { get; }
        double Utilization_Beta_comp_c21_HAL { get; }

        double Beta_comp_c22_HAL_Exp_15 { get; }
        double Beta_comp_c22_HAL_Exp_1 { get; }
        double Beta_comp_c22_HAL { get; }

        double Utilization_Beta_comp_c22_HAL_Exp_15 { get; }
        double Utilization_Beta_comp_c22_HAL_Exp_1 { get; }
        double Utilization_Beta_comp_c22_HAL { get; }

    }
}
