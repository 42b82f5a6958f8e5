/*
 * Prints the combined-loading section for the selected rail's most loaded anchor, or nothing if
 * that anchor has no interaction result, choosing the variant by whether its concrete shear proof
 * carries supplementary reinforcement.
 */
using System.Drawing;

using FentaVan.Extensions;

using SellaVia.Formulas;
using SellaVia.Math;
using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        protected override void PrintCombinedLoading(Graphics g)
        {
            var maxLoadedAnchor = _calculationService.SelectedRail.Proof.As<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;

            if (maxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction == null) { return; }

            // A null supplementary reinforcement on the interaction's governing shear proof
            // selects the unreinforced layout.
            if (maxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction.Proof.As<IAnchorProofEOTA>().MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete.ShearAnchorProof.SupplementaryReinforcement == null)
            {
                PrintCombinedLoading_Without_Reinforcement(g);
            }
            else
            {
                PrintCombinedLoading_With_Reinforcement(g);
            }
        }
    }
}
