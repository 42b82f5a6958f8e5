/*
 * Builds the result-explorer tree of anchor proofs for a rail: a summary node, one child node per
 * anchor, and under each anchor one node per proof result that exists. CreateViewModel walks the
 * rail's anchors, and for each one CreateAnchorSubItems points the shared document factory at the
 * anchor, refreshes the lookup dictionaries for its proof, and calls one factory method per proof
 * kind. Those methods all go through CreateNode, which reads the max proof, formats a "[percent]
 * name - description" header, and looks up the document and status by the proof's member name.
 * After an anchor's children exist, their headers are parsed back to percentages so that the most
 * utilized proof can be flagged as IsMax.
 */
namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    using System;
    using System.Linq.Expressions;
    using FentaVan.Documents.Model;
    using FentaVan.Extensions;
    using VALDEZO.Contracts;
    using VALDEZO.Services;
    using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota;
    using VALDEZO.ViewModel.ResultExplorer.Resources;
    using System.Collections.Generic;
    using System.Resources;

    internal partial class AnchorNodeFactoryEota : AbstractAnchorNodeFactory
    {
        /// <summary>
        /// Shared by every anchor. The constructor replaces it with a seismic variant when needed,
        /// and CreateAnchorSubItems sets its Anchor before each anchor's sub-nodes are built.
        /// </summary>
        private readonly AnchorFactory m_documentFactory = new AnchorFactory();

        /// <summary>
        /// Lookups keyed by the proof name that CreateNode takes from its selector expression;
        /// InitDictionaries refills them from each anchor's proof. A missing key falls back to the
        /// raw proof name here, to "Unknown Proof" for descriptions, to null for documents and to
        /// the utilization threshold for status.
        /// </summary>
        private readonly Dictionary<string, string> m_proofNameDictionary = new Dictionary<string, string>();
        private readonly Dictionary<string, Func<string>> m_proofDescriptionDictionary = new Dictionary<string, Func<string>>();
        private readonly Dictionary<string, Func<IAnchorProofEOTA, Document>> m_proofDocumentDictionary = new Dictionary<string, Func<IAnchorProofEOTA, Document>>();
        /// <summary>
        /// A status function may return null, and CreateNode passes that null on unchanged as the
        /// node's Status.
        /// </summary>
        private readonly Dictionary<string, Func<double, eStatus?>> m_proofStatusDictionary = new Dictionary<string, Func<double, eStatus?>>(); 

        public AnchorNodeFactoryEota()
        {
            IPosition position = ApplicationServices.getService<IViewController>().Model as IPosition;
            // Seismic loading on the current model selects SeismicAnchorFactory, so every overview
            // and proof document comes from the seismic variant; any other loading keeps the plain
            // AnchorFactory.
            this.m_documentFactory = position.Common.Loading.Loading.Equals(ELoading.Seismic)
                ? new SeismicAnchorFactory()
                : new AnchorFactory();
        }

        /// <summary>
        /// Returns the summary node with one child per anchor of the rail. A null rail yields a
        /// summary with no children whose status comes from GetStatus(false).
        /// </summary>
        public override NodeViewModel CreateViewModel(IRail rail, int calculationVariant)
        {
            // The summary status comes from the rail's most loaded anchor; a null rail gives an
            // unsuccessful summary.
            var anchorNode = new NodeViewModel(calculationVariant, GeneralResource.AnchorProofs,
                DetailViewIDType.SummaryAnchorProofsEota,
                this.GetStatus(rail != null &&
                    ((rail.Proof as IRailProofEOTA).AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsEOTATotal)
                    .IsSuccessful));
            if (rail != null)
            {
                // The loop index gives the 1-based number in the label, e.g. the third anchor
                // shows as number 3.
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    IAnchor anchor = rail.Anchors[i];
                    // The anchor node's status reflects only the anchor's overall
                    // MaxProofs.IsSuccessful, independent of which sub-proof nodes appear below
                    // it.
                    var node = new ProofDetailNodeViewModel
                    {
                        Text = string.Format(GeneralResource.Anchor, i + 1),
                        HeaderText = string.Format("{0}. {1}", i + 1, GeneralResource.AnchorProof),
                        DetailViewID = DetailViewIDType.AnchorProofsWithIndexEota,
                        Status = this.GetStatus(((IAnchorProof)anchor.Proof as IAnchorProofEOTA).MaxProofs.IsSuccessful),
                        Parameter = anchor,
                        Document = this.m_documentFactory.CreateAnchorOverviewDocument(anchor)
                    };
                    // Sub-proof nodes are attached before the anchor node joins the summary, so
                    // the anchor's IsMax marking is complete by the time the node is visible in
                    // the tree.
                    this.CreateAnchorSubItems(node, anchor);
                    anchorNode.Items.Add(node);
                }
            }
            return anchorNode;
        }

        /// <summary>
        /// Maps a utilization to OK only when it is strictly below
        /// ProgramProperties.MaxStressUtilization. A value exactly equal to the limit is Error, and
        /// so is NaN, because every comparison with NaN is false.
        /// </summary>
        private eStatus GetLessThan1AsStatus(double value)
        {
            return (this.LessThan1(value) ? eStatus.OK : eStatus.Error);
        }

        private bool LessThan1(double value)
        {
            return value < ProgramProperties.MaxStressUtilization;
        }


        /// <summary>
        /// Formats beta as a bracketed whole percentage, e.g. 0.853 gives "[85%]". Infinite or NaN
        /// values are written raw with a % appended. The leading bracket and the % sign are
        /// required, because CreateAnchorSubItems parses the text between them.
        /// </summary>
        private String BetaPercent(double value)
        {
            return double.IsInfinity(value) || double.IsNaN(value)
                ? string.Format("[{0}%]", value)
                : string.Format("[{0:0%}]", value);
        }

        /// <summary>
        /// Fills one anchor node with its proof sub-nodes and then marks the one with the highest
        /// displayed percentage as IsMax. The order of the calls below fixes the display order and
        /// decides ties.
        /// </summary>
        private void CreateAnchorSubItems(NodeViewModel anchorNode, IAnchor anchor)
        {
            IAnchorProofEOTA proof = (IAnchorProofEOTA)anchor.Proof;
            // The factory and the dictionaries must point at this anchor before any CreateNode
            // call, because CreateNode builds each node's document immediately.
            this.m_documentFactory.Anchor = anchor;
            this.InitDictionaries(proof);
            // Each factory method returns null when the proof has no max result for that kind, and
            // such proofs get no node.
            NodeViewModel node = this.CreateConcreteCollapsePullOutFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }
          
            node = this.CreateSteelCollapseAnchorNProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateSteelCollapseConnectionAnchorChannelNProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseConcreteConeFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseBlowOutFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseConcreteSplittingFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapsePryOutFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapsePryOutFailureProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateSteelCollapseAnchorVProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateSteelCollapseAnchorVProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateSteelCollapseConnectionAnchorChannelVProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateSteelCollapseConnectionAnchorChannelVProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseConcreteEdgeFailureProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateConcreteCollapseConcreteEdgeParallelFailureProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateInteractionConcreteConePryOutFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateInteractionConcreteConeConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateSupplementaryReinforcementCenProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateInteractionAnchorProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            node = this.CreateInteractionConcreteCollapseProofNode(proof, anchorNode.Parameter);
            if (node != null)
            {
                anchorNode.Items.Add(node);
            }

            // maxNumber starts at -1, so a node qualifies once its percentage is 0 or more. A node
            // whose parsed percentage is negative can never be picked.
            INode maxNode = null;
            int maxNumber = -1;
            foreach (INode subNode in anchorNode.Items)
            {
                // Sub-nodes are relabelled with anchor.Index + 1, replacing whatever header they
                // had.
                if (subNode is ProofDetailNodeViewModel)
                {
                    (subNode as ProofDetailNodeViewModel).HeaderText = string.Format("{0}. {1}", anchor.Index + 1, GeneralResource.AnchorProof);
                }

                int betaPercentValue = int.MaxValue;
                double betaValue;
                // Takes the text between the first character and the first '%', e.g. "[85%] ..."
                // gives "85". Every item's Text must contain a '%'; otherwise IndexOf returns -1
                // and Substring throws. Text that does not parse becomes double.MaxValue.
                if (!double.TryParse(subNode.Text.Substring(1, subNode.Text.IndexOf('%') - 1), out betaValue))
                {
                    betaValue = double.MaxValue;
                }
                

                // Infinite or NaN text such as "[NaN%]" ranks as int.MaxValue, so such a proof
                // wins over any finite one.
                if (double.IsInfinity(betaValue) || double.IsNaN(betaValue))
                {
                    betaPercentValue = int.MaxValue;
                }
                else
                {
                    // Math.Min clamps huge values, including the double.MaxValue parse fallback,
                    // to int.MaxValue before the conversion, so Convert.ToInt32 cannot overflow.
                    betaPercentValue = Convert.ToInt32(Math.Min(betaValue, int.MaxValue));
                }

                // The comparison is strict, so among equal percentages the earliest node in
                // creation order stays the maximum.
                if (betaPercentValue > maxNumber)
                {
                    maxNumber = betaPercentValue;
                    maxNode = subNode;
                }
            }

            // maxNode stays null only when no item reached 0 or more, for example when the anchor
            // has no sub-nodes.
            if (maxNode != null)
            {
                (anchorNode.Items[anchorNode.Items.IndexOf(maxNode)] as NodeViewModel).IsMax = true;
            }
        }

        /// <summary>
        /// Each proof-kind method below passes CreateNode a selector for one MaxProofs member, a
        /// function that reads beta from that result, and the detail view to open. The member
        /// selector also serves as the dictionary key.
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePullOutFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.N_p,
                p => p.Beta_N_p,
                DetailViewIDType.AnchorProof_N_cp);
        }

        public NodeViewModel CreateSteelCollapseAnchorNProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.N_sa,
                p => p.Beta_N_sa,
                DetailViewIDType.AnchorProof_N_sa);
        }

        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelNProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.N_sc,
                p => p.Beta_N_sc, 
                DetailViewIDType.AnchorProof_N_sc);
        }

        public NodeViewModel CreateConcreteCollapseConcreteConeFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof, parameter, 
                p => p.MaxProofs.N_c,
                p => p.Beta_N_c,
                DetailViewIDType.AnchorProof_N_c);
        }

        public NodeViewModel CreateConcreteCollapseBlowOutFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            // Beta for this and the splitting proof is read from the nested Ncb and Nsp results
            // instead of a Beta_ property.
            return this.CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.N_cb,
                p => p.Ncb.Beta,
                DetailViewIDType.AnchorProof_N_cb);
        }

        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.V_cp,
                p => p.Beta_V_cp,
                DetailViewIDType.AnchorProof_V_cp);
        }

        /// <summary>
        /// The _x variants select a separate max result type whose own Beta property supplies the
        /// percentage.
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode_x(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IVcp_xEOTA>(proof, parameter,
                p => p.MaxProofs.Vcp_x,
                p => p.Beta,
                DetailViewIDType.AnchorProof_V_cp_x);
        }

        public NodeViewModel CreateConcreteCollapseConcreteSplittingFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.N_sp,
                p => p.Nsp.Beta, 
                DetailViewIDType.AnchorProof_N_sp);
        }

        public NodeViewModel CreateSteelCollapseAnchorVProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA_Vsa>(proof, parameter,
                p => p.MaxProofs.V_sa, 
                p => p.Beta_V_sa,
                DetailViewIDType.AnchorProof_V_sa);
        }

        public NodeViewModel CreateSteelCollapseAnchorVProofNode_x(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IVsa_xEOTA>(proof, parameter, 
                p => p.MaxProofs.Vsa_x,
                p => p.Beta,
                DetailViewIDType.AnchorProof_V_sa_x);
        }

        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.V_sc, 
                p => p.Beta_V_sc,
                DetailViewIDType.AnchorProof_V_sc);
        }

        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode_x(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IVsc_xEOTA>(proof, parameter,
                p => p.MaxProofs.Vsc_x,
                p => p.Beta,
                DetailViewIDType.AnchorProof_V_sc_x);
        }

        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof, parameter, 
                p => p.MaxProofs.V_c,
                p => p.Beta_V_c,
                DetailViewIDType.AnchorProof_V_c);
        }

        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode_x(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IVc_xEOTA>(proof, parameter,
                p => p.MaxProofs.Vc_x,
                p => p.Beta,
                DetailViewIDType.AnchorProof_V_c_x);
        }

        public NodeViewModel CreateInteractionConcreteConePryOutFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return null;
        }

        public NodeViewModel CreateInteractionConcreteConeConcreteEdgeFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return null;
        }

        public NodeViewModel CreateInteractionAnchorProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            // Both interaction nodes read the same max-proof type but take beta from different
            // parts: AnchorRail here and Concrete in the next method.
            return this.CreateNode<IAnchorProofEOTA, IAnchorProofEOTATensionShearInteraction>(proof, parameter,
                p => p.MaxProofs.Nsac_Vsac_Interaction, 
                p => p.AnchorRail.Beta,
                DetailViewIDType.AnchorProof_Nsa_Vsa_Interaction);
        }

        public NodeViewModel CreateInteractionConcreteCollapseProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IAnchorProofEOTATensionShearInteraction>(proof, parameter,
                p => p.MaxProofs.Nc_p_sp_Vc_cp_Interaction, 
                p => p.Concrete.Beta,
                DetailViewIDType.AnchorProof_Nc_Vcp_Interaction);
        }

        public NodeViewModel CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            // Selects the V_c_90 result but reads its beta through Beta_V_c of that result's shear
            // interface.
            return this.CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof, parameter,
                p => p.MaxProofs.V_c_90,
                p => p.Beta_V_c,
                DetailViewIDType.AnchorProof_V_c_90);
        }

        public NodeViewModel CreateConcreteCollapseConcreteEdgeParallelFailureProofNode_x(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, IVc90_xEOTA>(proof, parameter,
                p => p.MaxProofs.Vc90_x,
                p => p.Beta,
                DetailViewIDType.AnchorProof_V_c_90_x);
        }

        public NodeViewModel CreateInteractionConcreteConeConcreteEdgeParallelFailureProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return null;
        }

        public NodeViewModel CreateSupplementaryReinforcementCenProofNode(IAnchorProofEOTA proof, Object parameter)
        {
            return this.CreateNode<IAnchorProofEOTA, ISupplementaryReinforcement>(proof, parameter,
                p => p.MaxProofs.SupplementaryReinforcement,
                p => p.Beta,
                DetailViewIDType.AnchorProof_A);
        }

        /// <summary>
        /// Central node builder. It returns null when the selected max proof is null; otherwise it
        /// returns a ProofDetailNodeViewModel whose text, status and document are all chosen by
        /// proofName. No caller here passes headerProvider or documentProvider, so the default
        /// header and the dictionary document are always used.
        /// </summary>
        private NodeViewModel CreateNode<ProofType, MaxProofType>(ProofType proof, Object parameter,
            Expression<Func<ProofType, MaxProofType>> maxProofSelector,
            Func<MaxProofType, double> betaSelector,
            DetailViewIDType detailViewId,
            Func<ProofType, Document> documentProvider = null,
            Func<string, double, string> headerProvider = null)
        {
            NodeViewModel node = null;
            // proofName comes from the member in the selector expression, which is why the
            // selector is an Expression instead of a plain Func; it keys all four dictionaries.
            string proofName = maxProofSelector.GetMemberName();
            // The expression is compiled on every call and then run against the proof to get the
            // max result.
            MaxProofType maxProof = maxProofSelector.Compile().Invoke(proof);
            if (maxProof != null)
            {
                double beta = betaSelector.Invoke(maxProof);
                string header = string.Empty;
                if (headerProvider == null)
                {
                    // Default header, e.g. beta 0.853 gives "[85%] " followed by the proof's name
                    // and description, which puts the '%' where CreateAnchorSubItems expects it.
                    header = string.Format("{0} {1} - {2}",
                        BetaPercent(beta),
                        this.GetProofNameDescription(proofName),
                        this.GetProofDescription(proofName));

                }
                else
                {
                    header = headerProvider.Invoke(proofName, beta);
                }

                if (documentProvider == null)
                {
                    // The cast through object succeeds when ProofType is IAnchorProofEOTA, as in
                    // every caller here. A proof name with no registered provider yields null
                    // here, and the Invoke below then fails, so each proof that produces a node
                    // needs a document entry.
                    documentProvider = (Func<ProofType, Document>)(object)this.GetProofDocumentProvider(proofName);
                }

                // Document is built eagerly from the proof with the factory state current at this
                // moment.
                node = new ProofDetailNodeViewModel
                {
                    Text = header,
                    DetailViewID = detailViewId,
                    Status = this.GetProofStatus(proofName, beta),
                    Parameter = parameter,
                    Document = documentProvider.Invoke(proof)
                };
            }

            return node;
        }

        /// <summary>
        /// Description functions are invoked on each lookup, so their text is produced at
        /// header-build time.
        /// </summary>
        private String GetProofDescription(string proofName)
        {
            return m_proofDescriptionDictionary.ContainsKey(proofName)
                ? m_proofDescriptionDictionary[proofName].Invoke()
                : "Unknown Proof";
        }

        /// <summary>
        /// Without an entry, the raw member name itself appears in the header.
        /// </summary>
        private String GetProofNameDescription(string proofName)
        {
            return m_proofNameDictionary.ContainsKey(proofName)
                ? m_proofNameDictionary[proofName]
                : proofName;
        }

        /// <summary>
        /// Returns null for unregistered names, which CreateNode cannot handle.
        /// </summary>
        private Func<IAnchorProofEOTA, Document> GetProofDocumentProvider(string proofName)
        {
            return m_proofDocumentDictionary.ContainsKey(proofName)
                ? m_proofDocumentDictionary[proofName]
                : null;
        }

        /// <summary>
        /// A registered status function takes precedence; otherwise beta is judged against
        /// MaxStressUtilization.
        /// </summary>
        private eStatus? GetProofStatus(string proofName, double beta)
        {
            return m_proofStatusDictionary.ContainsKey(proofName)
                ? m_proofStatusDictionary[proofName].Invoke(beta)
                : GetLessThan1AsStatus(beta);
        }
    }
}
