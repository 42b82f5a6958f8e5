/*
 * Fills four lookups that share one key per proof: a display name, a deferred description, a
 * factory that builds the proof's document, and a function that turns a value beta into a status.
 * Add writes all four entries for one key and gives every entry the same default status rule.
 * InitDictionaries empties the lookups and then adds the fixed proofs. It then adds a
 * reinforcement entry that depends on the reinforcement's type, and finally replaces two status
 * rules when any supplementary reinforcement is present.
 */
using System;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    partial class AnchorNodeFactoryEtaD
    {
        /// <summary>
        /// Fills the name, description, document and status lookups, keyed by the MaxProofs member
        /// name, for the given anchor proof.
        /// </summary>
        void InitDictionaries(IAnchorProofETAD proof)
        {
            // The lookups are reused between calls, so each call starts empty and keeps nothing
            // from the previous proof.
            m_proofNameDictionary.Clear();
            m_proofDescriptionDictionary.Clear();
            m_proofDocumentDictionary.Clear();
            m_proofStatusDictionary.Clear();

            // The first argument is the key and the second is the name shown. The description is a
            // lambda, so the resource texts are read when it is called, not when the lookup is
            // filled.
            Add("N_cp", "N_cp", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction, m_documentFactory.CreateConcreteCollapsePullOutFailureProofDocument);
            // N_sc and V_sc get the same description text; only their names and document factories
            // tell them apart.
            Add("N_sc", "N_sc", () => GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor, m_documentFactory.CreateSteelCollapseConnectionAnchorChannelNProofDocument);
            Add("N_c", "N_c", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteExcavation, m_documentFactory.CreateConcreteCollapseConcreteConeFailureProofDocument);
            Add("V_cp", "V_cp", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ReverseConcreteExcavation, m_documentFactory.CreateConcreteCollapsePryOutFailureProofDocument);
            Add("V_sc", "V_sc", () => GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor, m_documentFactory.CreateSteelCollapseConnectionAnchorChannelVProofDocument);
            Add("V_c", "V_c", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer, m_documentFactory.CreateConcreteCollapseConcreteEdgeFailureProofDocument);
            // V_c_90 has the same description as V_c but uses the factory for the parallel edge
            // failure document.
            Add("V_c_90", "V_c_90", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer, m_documentFactory.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument);
            // For the interaction entries the key and the shown name differ, for example key
            // Nc_Vcp_Interaction is shown as "N_c + V_cp".
            Add("Nc_Vcp_Interaction", "N_c + V_cp", () => GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ReverseConcreteExcavation, m_documentFactory.CreateInteractionConcreteConePryOutFailureProofDocument);
            Add("Nc_Vc_Interaction", "N_c + V_c", () => GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ConcreteChamfer, m_documentFactory.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument);
            Add("Nc_Vc90_Interaction", "N_c + V_c_90", () => GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ConcreteChamfer, m_documentFactory.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument);
            Add("Nsc_Vsc_Interaction", "Nsc + Vsc", () => GeneralResource.Interaction + " " + GeneralResource.ConnectionRailAnchor, m_documentFactory.CreateInteractionConnectionAnchorChannelProofDocument);
            // The fire entries are shown under the resistance names, for example key N_fi_a is
            // shown as NRd_fi_a.
            Add("N_fi_a", "NRd_fi_a", () => GeneralResource.TensionLoad, m_documentFactory.CreateFireExposureNDocument);
            Add("V_fi_a", "VRd_fi_a", () => GeneralResource.LateralTensionLoad, m_documentFactory.CreateFireExposureVDocument);
            Add("N_V_fi_a_Interaction", "Ndfia2 +Vdfia2", () => GeneralResource.Interaction, m_documentFactory.CreateFireExposureInteractionDocument);
            Add("DeltaN", "DeltaNRd", () => GeneralResource.FatigueLoading, m_documentFactory.CreateFatigueLoadingDocument);

            // The reinforcement kind decides the name, text and document of the reinforcement node.
            if (proof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementETAD)
            {
                // Both branches use the key SupplementaryReinforcement, so exactly one
                // reinforcement entry exists after either branch.
                Add("SupplementaryReinforcement", "V_re", () => GeneralResource.ETAReinforcement, m_documentFactory.CreateSupplementaryReinforcementEtaProofDocument);
            }
            else
            {
                Add("SupplementaryReinforcement", "A", () => GeneralResource.CENReinforcement, m_documentFactory.CreateSupplementaryReinforcementCenProofDocument);
            }

            // With supplementary reinforcement the concrete edge check and its interaction are shown
            // as a warning whatever their value.
            if (proof.MaxProofs.SupplementaryReinforcement != null)
            {
                // This has to come after the Add calls, because Add resets the status to the
                // default rule. V_c_90 and Nc_Vc90_Interaction keep the default.
                m_proofStatusDictionary["V_c"] = beta => eStatus.Warning;
                m_proofStatusDictionary["Nc_Vc_Interaction"] = beta => eStatus.Warning;
            }
        }

        /// <summary>
        /// Assigning through the indexer means a repeated key overwrites the earlier entry instead
        /// of throwing.
        /// </summary>
        void Add(string proofName, string name, Func<string> description, Func<IAnchorProofETAD, FentaVan.Documents.Model.Document> document)
        {
            m_proofNameDictionary[proofName] = name;
            m_proofDescriptionDictionary[proofName] = description;
            m_proofDocumentDictionary[proofName] = document;
            // The default status is worked out from beta by GetLessThan1AsStatus each time the
            // function is called.
            m_proofStatusDictionary[proofName] = beta => GetLessThan1AsStatus(beta);
        }
    }
}
