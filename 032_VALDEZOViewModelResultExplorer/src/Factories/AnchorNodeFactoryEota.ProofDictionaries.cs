/*
 * Fills the four lookups of the EOTA anchor node factory for one anchor proof: a shown name, a
 * description, a document builder and a status rule for each proof. All four share the same keys,
 * the member names of the proof's MaxProofs. InitDictionaries clears all four and then fills them
 * through Add, which writes the same key into each one. The proof's supplementary reinforcement
 * then decides the reinforcement entry and whether two status rules are replaced.
 */
namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    using VALDEZO.Contracts;
    using VALDEZO.ViewModel.ResultExplorer.Resources;

    internal partial class AnchorNodeFactoryEota
    {
        /// <summary>
        /// Fills the name, description, document and status lookups, keyed by the MaxProofs member
        /// name, for the given anchor proof.
        /// </summary>
        private void InitDictionaries(IAnchorProofEOTA proof)
        {
            // Clearing all four first leaves only what this call adds, so nothing stays behind
            // from a proof handled earlier.
            this.m_proofNameDictionary.Clear();
            this.m_proofDescriptionDictionary.Clear();
            this.m_proofDocumentDictionary.Clear();
            this.m_proofStatusDictionary.Clear();

            // The first argument is the key and the second the name shown, and they can differ,
            // e.g. the key V_c_90 is shown as V_c90. Each description is a lambda, so its resource
            // text is read each time it is called, not once here.
            this.Add("N_p", "N_p", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction, this.m_documentFactory.CreateConcreteCollapsePullOutFailureProofDocument);
            this.Add("N_sa", "N_sa", () => GeneralResource.SteelFailureAnchorNode, this.m_documentFactory.CreateSteelCollapseAnchorNProofDocument);
            this.Add("N_sc", "N_sc", () => GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor, this.m_documentFactory.CreateSteelCollapseConnectionAnchorChannelNProofDocument);
            this.Add("N_c", "N_c", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteExcavation, this.m_documentFactory.CreateConcreteCollapseConcreteConeFailureProofDocument);
            this.Add("N_cb", "N_cb", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteSideFaceBlowout, this.m_documentFactory.CreateConcreteCollapseBlowOutFailureProofDocument);
            this.Add("N_sp", "N_sp", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteSplitting, this.m_documentFactory.CreateConcreteCollapseConcreteSplittingFailureProofDocument);
            this.Add("V_cp", "V_cp", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ReverseConcreteExcavation, this.m_documentFactory.CreateConcreteCollapsePryOutFailureProofDocument);
            // Each _x entry reuses the description of its base entry but has its own document
            // builder, e.g. Vcp_x uses CreateConcreteCollapsePryOutFailureProofDocument_x.
            this.Add("Vcp_x", "Vcp_x", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ReverseConcreteExcavation, this.m_documentFactory.CreateConcreteCollapsePryOutFailureProofDocument_x);
            this.Add("V_sa", "V_sa", () => GeneralResource.SteelFailureAnchorNode, this.m_documentFactory.CreateSteelCollapseAnchorVProofDocument);
            this.Add("Vsa_x", "Vsa_x", () => GeneralResource.SteelFailureAnchorNode, this.m_documentFactory.CreateSteelCollapseAnchorVProofDocument_x);
            this.Add("V_sc", "V_sc", () => GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor, this.m_documentFactory.CreateSteelCollapseConnectionAnchorChannelVProofDocument);
            this.Add("Vsc_x", "Vsc_x", () => GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor, this.m_documentFactory.CreateSteelCollapseConnectionAnchorChannelVProofDocument_x);
            this.Add("V_c", "V_c", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer, this.m_documentFactory.CreateConcreteCollapseConcreteEdgeFailureProofDocument);
            this.Add("Vc_x", "Vc_x", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer, this.m_documentFactory.CreateConcreteCollapseConcreteEdgeFailureProofDocument_x);
            this.Add("V_c_90", "V_c90", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer, this.m_documentFactory.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument);
            this.Add("Vc90_x", "Vc90_x", () => GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer, this.m_documentFactory.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument_x);
            // The interaction names join the partial proofs with commas and a plus sign, e.g. the
            // key Nsac_Vsac_Interaction is shown as Nsa,c + Vsa,c.
            this.Add("Nsac_Vsac_Interaction", "Nsa,c + Vsa,c", () => GeneralResource.Interaction + " " + GeneralResource.SteelFailureInteractionAnchorNode, this.m_documentFactory.CreateInteractionAnchorProofDocument);
            this.Add("Nc_p_sp_Vc_cp_Interaction", "Nc,p,sp + Vc,cp", () => GeneralResource.Interaction + " " + GeneralResource.ConcreteCollapse, this.m_documentFactory.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument);

            // The reinforcement kind decides the name, text and document of the reinforcement node.
            if (proof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCEN)
            {
                // A CEN reinforcement gets the shown name A, the CEN text and the CEN document.
                this.Add("SupplementaryReinforcement", "A", () => GeneralResource.CENReinforcement, this.m_documentFactory.CreateSupplementaryReinforcementCenProofDocument);
            }
            else
            {
                // A null SupplementaryReinforcement is not ISupplementaryReinforcementCEN, so it
                // also lands here and the key exists in every case, shown as V_re with the ETA
                // text and the EOTA document.
                this.Add("SupplementaryReinforcement", "V_re", () => GeneralResource.ETAReinforcement, this.m_documentFactory.CreateSupplementaryReinforcementEotaProofDocument);
            }

            // With supplementary reinforcement a failing concrete edge check is a warning, not an error.
            if (proof.MaxProofs.SupplementaryReinforcement != null)
            {
                // This must come after the Add calls above, because Add sets the status rule of
                // its key back to GetLessThan1AsStatus. Here a beta for which LessThan1 is false
                // gives Warning.
                this.m_proofStatusDictionary["V_c"] = beta => this.LessThan1(beta) ? eStatus.OK : eStatus.Warning;
                this.m_proofStatusDictionary["Nc_p_sp_Vc_cp_Interaction"] = beta => this.LessThan1(beta) ? eStatus.OK : eStatus.Warning;
            }
        }

        /// <summary>
        /// Writes one entry under proofName into each of the four lookups, so all of them keep the
        /// same keys. Each write goes through the indexer, so a later Add under the same key
        /// replaces the earlier entries.
        /// </summary>
        private void Add(string proofName, string name, System.Func<string> description, System.Func<IAnchorProofEOTA, FentaVan.Documents.Model.Document> document)
        {
            this.m_proofNameDictionary[proofName] = name;
            this.m_proofDescriptionDictionary[proofName] = description;
            this.m_proofDocumentDictionary[proofName] = document;
            // Every key starts with the default rule. The lambda captures this factory, so
            // GetLessThan1AsStatus runs on each beta only when a status is asked for.
            this.m_proofStatusDictionary[proofName] = beta => this.GetLessThan1AsStatus(beta);
        }
    }
}
