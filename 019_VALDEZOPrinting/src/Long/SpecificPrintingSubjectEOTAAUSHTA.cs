/*
 * Prints the combined-loading section for the selected rail's most loaded anchor, choosing the
 * layout with or without supplementary reinforcement from its concrete shear proof.
 */
using System.Drawing;
using FentaVan.Printing;
using SellaVia.Math;
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        protected override void PrintCombinedLoading(Graphics g)
        {
            var anchor = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            // Without an interaction result, nothing is drawn for this section.
            if (anchor.Nc_p_sp_Vc_cp_Interaction == null) return;

            if ((anchor.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA).MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete.ShearAnchorProof.SupplementaryReinforcement != null)
            {
                PrintCombinedLoading_With_Reinforcement(g);
                // Returning here keeps the without-reinforcement layout from also being drawn.
                return;
            }

            PrintCombinedLoading_Without_Reinforcement(g);
        }
    }
}
