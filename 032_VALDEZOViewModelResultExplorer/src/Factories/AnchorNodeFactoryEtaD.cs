/*
 * Builds the result-explorer tree for a rail's anchor proofs: a summary node, one child per
 * anchor, and under each anchor one node per proof kind that has a governing result.
 * CreateViewModel walks the anchors, CreateAnchorSubItems calls the sixteen Create...ProofNode
 * methods in a fixed order, and each of those passes a selector pair to the generic CreateNode,
 * which reads the maximum proof and its utilisation (beta). CreateNode uses the selected member's
 * name as the key into four dictionaries for display name, description, document builder and
 * status rule, with defaults when a key is absent. The children's text is then parsed back to a
 * percentage to flag the most utilised one as IsMax. One AnchorFactory is shared and retargeted
 * per anchor, so anchors are processed one at a time.
 */
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    partial class AnchorNodeFactoryEtaD : AbstractAnchorNodeFactory
    {
        /// <summary>
        /// Shared by all anchors of a rail: it builds each anchor's overview document and has its
        /// Anchor property reset to the current anchor in CreateAnchorSubItems, so it is not safe
        /// to build two anchors concurrently.
        /// </summary>
        readonly AnchorFactory m_documentFactory = new AnchorFactory();
        /// <summary>
        /// Keyed by the member name that CreateNode gets from a max-proof selector; maps to the
        /// short proof name shown in the header, and GetProofNameDescription falls back to the key
        /// itself when no entry exists.
        /// </summary>
        readonly Dictionary<string, string> m_proofNameDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Descriptions are stored as functions and evaluated at lookup time, so the text is
        /// produced when the header is built rather than when the entry is added.
        /// </summary>
        readonly Dictionary<string, Func<string>> m_proofDescriptionDictionary = new Dictionary<string, Func<string>>();
        /// <summary>
        /// Document builders per member name; CreateNode invokes the looked-up builder without a
        /// null check, so every member name used by a Create...ProofNode method needs an entry
        /// here.
        /// </summary>
        readonly Dictionary<string, Func<IAnchorProofETAD, FentaVan.Documents.Model.Document>> m_proofDocumentDictionary = new Dictionary<string, Func<IAnchorProofETAD, FentaVan.Documents.Model.Document>>();
        /// <summary>
        /// Per-proof status rules taking the beta value; a proof without an entry is rated by
        /// GetLessThan1AsStatus instead.
        /// </summary>
        readonly Dictionary<string, Func<double, eStatus?>> m_proofStatusDictionary = new Dictionary<string, Func<double, eStatus?>>();

        public AnchorNodeFactoryEtaD()
        {
        }

        /// <summary>
        /// Returns the summary node with one ProofDetailNodeViewModel per anchor, each carrying the
        /// anchor as Parameter and its proof nodes as Items; a null rail yields an empty summary.
        /// </summary>
        public override NodeViewModel CreateViewModel(IRail rail, int calculationVariant)
        {
            // The cast and the MaxLoadedAnchor access only run for a non-null rail; a null rail
            // gives an unsuccessful summary. The summary status comes from the rail's most loaded
            // anchor, not from the per-anchor results built afterwards.
            var node = new NodeViewModel(calculationVariant, GeneralResource.AnchorProofs, DetailViewIDType.SummaryAnchorProofs, rail != null && ((IRailProofETAD)(rail.Proof)).AnchorProofTotal.MaxLoadedAnchor.IsSuccessful);

            if (rail != null)
            {
                // The loop index drives the displayed numbering, so anchor i is shown as number i
                // + 1 (the first anchor is 1, not 0).
                for (var i = 0; i < rail.Anchors.Count; i++)
                {
                    var anchor = rail.Anchors[i];

                    var anchorNode = new ProofDetailNodeViewModel
                    {
                        Text = string.Format(GeneralResource.Anchor, (i + 1)),
                        HeaderText = string.Format("{0}. {1}", (i + 1), GeneralResource.AnchorProof),
                        DetailViewID = DetailViewIDType.AnchorProofsWithIndex,
                        Status = GetStatus(((IAnchorProofETAD)(anchor.Proof)).MaxProofs.IsSuccessful),
                        Parameter = anchor,
                        Document = m_documentFactory.CreateAnchorOverviewDocument(anchor)
                    };

                    // Now Proof Items

                    CreateAnchorSubItems(anchorNode, anchor);

                    node.Items.Add(anchorNode);
                }
            }

            return node;
        }

        eStatus GetLessThan1AsStatus(double value)
        {
            // The threshold is strict, so a value exactly equal to MaxStressUtilization is an
            // Error, not OK.
            return LessThan1(value) ? eStatus.OK : eStatus.Error;
        }

        bool LessThan1(double value)
        {
            return value < ProgramProperties.MaxStressUtilization;
        }

        /// <summary>
        /// Formats a utilisation ratio as a bracketed percentage, e.g. 0.856 becomes "[86%]"
        /// because the "0%" format multiplies by 100 and rounds to whole percent.
        /// </summary>
        string BetaPercent(double value)
        {
            // Infinity and NaN are written raw with a literal '%' appended, so the text still
            // holds the '[' ... '%' shape that CreateAnchorSubItems parses.
            if (double.IsInfinity(value) || double.IsNaN(value))
            {
                return string.Format("[{0}%]", value);
            }

            return string.Format("[{0:0%}]", value);
        }

        private void CreateAnchorSubItems(NodeViewModel anchorNode, IAnchor anchor)
        {
            // The cast requires every anchor proof to implement IAnchorProofETAD; any other proof
            // type throws InvalidCastException.
            var proof = (IAnchorProofETAD)(anchor.Proof);
            // Retargets the shared factory to this anchor before any proof node is built, so
            // documents built during this call refer to the current anchor.
            m_documentFactory.Anchor = anchor;

            // Receives the same proof before any sub-node is built; the Create...ProofNode calls
            // below read the four lookup dictionaries.
            InitDictionaries(proof);

            // Failure Node
            var maxFailureProofNode = CreateConcreteCollapsePullOutFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            maxFailureProofNode = CreateSteelCollapseConnectionAnchorChannelNProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateConcreteCollapseConcreteConeFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateConcreteCollapsePryOutFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            maxFailureProofNode = CreateSteelCollapseConnectionAnchorChannelVProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateConcreteCollapseConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateInteractionConcreteConePryOutFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateInteractionConcreteConeConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Failure Node
            maxFailureProofNode = CreateInteractionConcreteConeConcreteEdgeParallelFailureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Proof Node
            maxFailureProofNode = CreateInteractionConnectionAnchorChannelProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            maxFailureProofNode = CreateFatigueLoadingProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Fire Exposure
            maxFailureProofNode = CreateFireExposureNProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Fire Exposure
            maxFailureProofNode = CreateFireExposureVProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Fire Exposure
            maxFailureProofNode = CreateInteractionFireExposureProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Reinforcement Node
            maxFailureProofNode = CreateSupplementaryReinforcementCenProofNode(proof, anchorNode.Parameter);
            if (maxFailureProofNode != null)
                anchorNode.Items.Add(maxFailureProofNode);

            // Finds the child with the highest utilisation by parsing the percentage back out of
            // each node's Text, since the numeric beta is not stored on the node.
            NodeViewModel maxProofNode = null;
            // Starting at -1 means a node is only flagged if its parsed percentage is 0 or more;
            // with all values negative, nothing is marked.
            var maxBeta = -1;

            foreach (NodeViewModel subProofNode in anchorNode.Items)
            {
                if (subProofNode is ProofDetailNodeViewModel)
                    ((ProofDetailNodeViewModel)(subProofNode)).HeaderText = string.Format("{0}. {1}", anchor.Index + 1, GeneralResource.AnchorProof);

                int betaValue = int.MaxValue;

                // Takes the characters between the leading '[' and the first '%', e.g. "[86%] ..."
                // gives "86"; text that does not parse as a double is treated as the largest
                // possible value.
                if (!double.TryParse(subProofNode.Text.Substring(1, subProofNode.Text.IndexOf('%') - 1), out double beta))
                    beta = double.MaxValue;

                // Math.Min caps huge values at int.MaxValue before conversion, so Convert.ToInt32
                // cannot overflow; e.g. a failed parse gives double.MaxValue, capped to
                // int.MaxValue.
                if (double.IsInfinity(beta) || double.IsNaN(beta))
                    betaValue = int.MaxValue;
                else
                    betaValue = Convert.ToInt32(Math.Min(beta, int.MaxValue));

                // Strict comparison keeps the first of several equal maxima, so on a tie the
                // earlier child in the call order wins.
                if (betaValue > maxBeta)
                {
                    maxBeta = betaValue;
                    maxProofNode = subProofNode;
                }
            }

            if (maxProofNode != null)
                ((NodeViewModel)(anchorNode.Items[anchorNode.Items.IndexOf(maxProofNode)])).IsMax = true;
        }


        public NodeViewModel CreateConcreteCollapsePullOutFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, ITensionAnchorProofETAD>(proof, parameter,
                                         p => p.MaxProofs.N_cp,
                                         p => p.Beta_N_cp,
                                         DetailViewIDType.AnchorProof_N_cp);
        }
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelNProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, ITensionAnchorProofETAD>(proof, parameter,
                                         p => p.MaxProofs.N_sc,
                                         p => p.Beta_N_sc,
                                         DetailViewIDType.AnchorProof_N_sc);
        }
        public NodeViewModel CreateConcreteCollapseConcreteConeFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, ITensionAnchorProofETAD>(proof, parameter,
                                         p => p.MaxProofs.N_c,
                                         p => p.Beta_N_c,
                                         DetailViewIDType.AnchorProof_N_c);
        }
        public NodeViewModel CreateFireExposureNProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IFireExposureAnchorProof>(proof, parameter,
                                         p => p.MaxProofs.N_fi_a,
                                         p => p.BetaNRd_fi_a,
                                         DetailViewIDType.AnchorProof_N_fi_a);
        }
        public NodeViewModel CreateFatigueLoadingProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IFatigueLoadingAnchorProof>(proof, parameter,
                                         p => p.MaxProofs.DeltaN,
                                         p => p.BetaDeltaNRd_a,
                                         DetailViewIDType.AnchorProof_DeltaN);
        }
        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IShearAnchorProofETAD>(proof, parameter,
                                         p => p.MaxProofs.V_cp,
                                         p => p.Beta_V_cp,
                                         DetailViewIDType.AnchorProof_V_cp);
        }
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IShearAnchorProofETAD>(proof, parameter,
                                        p => p.MaxProofs.V_sc,
                                        p => p.Beta_V_sc,
                                        DetailViewIDType.AnchorProof_V_sc);
        }
        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IShearAnchorProofETAD>(proof, parameter,
                                        p => p.MaxProofs.V_c,
                                        p => p.Beta_V_c,
                                        DetailViewIDType.AnchorProof_V_c);
        }
        public NodeViewModel CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            // Reads Beta_V_c, the same beta property as the plain edge-failure node, from the
            // V_c_90 max proof.
            return CreateNode<IAnchorProofETAD, IShearAnchorProofETAD>(proof, parameter,
                                        p => p.MaxProofs.V_c_90,
                                        p => p.Beta_V_c,
                                        DetailViewIDType.AnchorProof_V_c_90);
        }
        public NodeViewModel CreateFireExposureVProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IFireExposureAnchorProof>(proof, parameter,
                                        p => p.MaxProofs.V_fi_a,
                                        p => p.BetaVRd_fi_a,
                                        DetailViewIDType.AnchorProof_V_fi_a);
        }
        public NodeViewModel CreateInteractionConcreteConePryOutFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            // The displayed utilisation is the smaller of the two interaction betas, e.g. 0.9 and
            // 0.8 give 0.8, shown as "[80%]".
            return CreateNode<IAnchorProofETAD, IAnchorProofETADTensionShearInteraction>(proof, parameter,
                                        p => p.MaxProofs.Nc_Vc_Interaction,
                                        p => Math.Min(p.BetaNc15_BetaVc15, p.BetaNc_BetaVc_Div_1dot2),
                                        DetailViewIDType.AnchorProof_Nc_Vc_Interaction);
        }
        public NodeViewModel CreateInteractionConcreteConeConcreteEdgeFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IAnchorProofETADTensionShearInteraction>(proof, parameter,
                                        p => p.MaxProofs.Nc_Vcp_Interaction,
                                        p => Math.Min(p.BetaNc15_BetaVcp15, p.BetaNc_BetaVcp_Div_1dot2),
                                        DetailViewIDType.AnchorProof_Nc_Vcp_Interaction);
        }
        public NodeViewModel CreateInteractionConcreteConeConcreteEdgeParallelFailureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IAnchorProofETADTensionShearInteraction>(proof, parameter,
                                        p => p.MaxProofs.Nc_Vc90_Interaction,
                                        p => Math.Min(p.BetaNc15_BetaVc15, p.BetaNc_BetaVc_Div_1dot2),
                                        DetailViewIDType.AnchorProof_Nc_Vc90_Interaction);
        }
        public NodeViewModel CreateInteractionConnectionAnchorChannelProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IAnchorProofETADTensionShearInteraction>(proof, parameter,
                                        p => p.MaxProofs.Nsc_Vsc_Interaction,
                                        p => p.BetaNsc2_BetaVsc2,
                                        DetailViewIDType.AnchorProof_Nsc_Vsc_Interaction);
        }
        public NodeViewModel CreateInteractionFireExposureProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, IFireExposureAnchorProof>(proof, parameter,
                                        p => p.MaxProofs.N_V_fi_a_Interaction,
                                        p => p.BetaNdfia2_BetaVdfia2,
                                        DetailViewIDType.AnchorProof_N_V_fi_a_Interaction);
        }
        public NodeViewModel CreateSupplementaryReinforcementCenProofNode(IAnchorProofETAD proof, object parameter)
        {
            return CreateNode<IAnchorProofETAD, ISupplementaryReinforcement>(proof, parameter,
                                        p => p.MaxProofs.SupplementaryReinforcement,
                                        p => p.Beta,
                                        DetailViewIDType.AnchorProof_A);
        }

        /// <summary>
        /// Builds one proof node or returns null when the selected max proof is null. The selector
        /// is an expression so its member name can be read and used as the key into all four
        /// dictionaries; it is also compiled and run against the proof to get the max proof, from
        /// which betaSelector extracts beta.
        /// </summary>
        private NodeViewModel CreateNode<ProofType, MaxProofType>(ProofType proof, object parameter,
                                                                  Expression<Func<ProofType, MaxProofType>> maxProofSelector, Func<MaxProofType, double> betaSelector,
                                                                  DetailViewIDType detailViewId, Func<ProofType, FentaVan.Documents.Model.Document> documentProvider = null,
                                                                  Func<string, double, string> headerProvider = null)
        {
            NodeViewModel result = null;
            var selectedMemberName = maxProofSelector.GetMemberName();
            // The expression is compiled anew on every call before being invoked.
            var maxProof = maxProofSelector.Compile().Invoke(proof);
            if (maxProof != null)
            {
                var maxBeta = betaSelector(maxProof);
                var headerText = string.Empty;

                if (headerProvider == null)
                {
                    // Header layout is "[beta%] name - description", e.g. "[86%] N_cp - ..." when
                    // no name entry exists and the key is used as is; CreateAnchorSubItems relies
                    // on this leading bracketed percentage.
                    headerText = $"{BetaPercent(maxBeta)} {GetProofNameDescription(selectedMemberName)} - {GetProofDescription(selectedMemberName)}";
                }
                else
                {
                    headerText = headerProvider(selectedMemberName, maxBeta);
                }

                if (documentProvider == null)
                {
                    // The stored builder takes IAnchorProofETAD, so the 'as' conversion succeeds
                    // when ProofType is IAnchorProofETAD, as in every caller here; otherwise, or
                    // when the key is missing, documentProvider ends up null.
                    documentProvider = GetProofDocumentProvider(selectedMemberName) as Func<ProofType, FentaVan.Documents.Model.Document>;
                }

                result = new ProofDetailNodeViewModel
                {
                    Text = headerText,
                    DetailViewID = detailViewId,
                    Status = GetProofStatus(selectedMemberName, maxBeta),
                    Parameter = parameter,
                    Document = documentProvider(proof),
                };
            }

            return result;
        }

        private string GetProofDescription(string proofName)
        {
            if (m_proofDescriptionDictionary.ContainsKey(proofName))
            {
                // Entries are functions, so the description is computed on each lookup.
                return m_proofDescriptionDictionary[proofName]();
            }

            // Missing keys give a fixed English placeholder rather than a resource string.
            return "Unknown Proof";
        }

        private string GetProofNameDescription(string proofName)
        {
            if (m_proofNameDictionary.ContainsKey(proofName))
            {
                return m_proofNameDictionary[proofName];
            }

            return proofName;
        }

        private Func<IAnchorProofETAD, FentaVan.Documents.Model.Document> GetProofDocumentProvider(string proofName)
        {
            if (m_proofDocumentDictionary.ContainsKey(proofName))
            {
                return m_proofDocumentDictionary[proofName];
            }

            // Callers must not invoke the result blindly when the key may be missing.
            return null;
        }

        private eStatus? GetProofStatus(string proofName, double beta)
        {
            if (m_proofStatusDictionary.ContainsKey(proofName))
            {
                return m_proofStatusDictionary[proofName](beta);
            }

            // Without a specific rule, beta below MaxStressUtilization is OK and anything else,
            // including NaN, is Error.
            return GetLessThan1AsStatus(beta);
        }
    }
}
