/*
 * Builds the result-explorer tree for a rail's anchor proofs. The tree has one summary node, one
 * child per anchor, and under each anchor one node per check whose governing proof object exists.
 * CreateViewModel walks the rail's anchors. CreateAnchorSubItems points the shared document
 * factory at the anchor, calls InitDictionaries, then asks each check-specific method for its
 * node; those methods all go through the generic CreateNode. CreateNode reads the governing proof
 * and its beta through selectors, then looks up printable name, description, document builder and
 * status rule in four dictionaries keyed by proof name. The percentage written at the front of
 * each node's text is later parsed back to flag the anchor's most utilized check.
 */
using FentaVan.Documents.Model;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota_Aus;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    partial class AnchorNodeFactoryEotaAus : AbstractAnchorNodeFactory
    {
        // documents
        private readonly AnchorFactory m_documentFactory = new AnchorFactory();

        // dictionaries

        // mapping of proof to its printable name
        private readonly Dictionary<string, string> m_proofNameDictionary = new Dictionary<string, string>();

        // mapping of proof to its description
        private readonly Dictionary<string, Func<string>> m_proofDescriptionDictionary
            = new Dictionary<string, Func<string>>();

        // mapping of proof to document
        private readonly Dictionary<string, Func<IAnchorProofEOTA, Document>> m_proofDocumentDictionary
            = new Dictionary<string, Func<IAnchorProofEOTA, Document>>();

        // mapping of proof to Status
        private readonly Dictionary<string, Func<double, eStatus?>> m_proofStatusDictionary
            = new Dictionary<string, Func<double, eStatus?>>();

        #region Factory Methods

        /// <summary>
        /// Every field is set by its initializer; the four lookup dictionaries start empty until
        /// InitDictionaries runs for an anchor.
        /// </summary>
        public AnchorNodeFactoryEotaAus()
        {

        }

        /// <summary>
        /// Returns the summary node even for a null rail, in which case it has no children;
        /// otherwise each anchor becomes a child, in list order.
        /// </summary>
        public override NodeViewModel CreateViewModel(IRail rail, int calculationVariant)
        {
            // The summary node's status reflects only the success flag of the rail's maximum
            // loaded anchor; a null rail gives an unsuccessful summary.
            var result = new NodeViewModel(calculationVariant,
                                          ResultExplorer.Resources.GeneralResource.AnchorProofs,
                                          DetailViewIDType.SummaryAnchorProofsEota,
                                          rail != null && ((IRailProofEOTA)rail.Proof).AnchorProofTotal.MaxLoadedAnchor.IsSuccessful);

            if (rail != null)
            {
                // The loop index, not anchor.Index, gives this node's 1-based label: the third
                // anchor in the list is shown as 3.
                for (var i = 0; i < rail.Anchors.Count; i++)
                {
                    var anchor = rail.Anchors[i];                    
                    // The anchor node's status comes only from the success flag of the anchor's
                    // own max proofs, and its overview document is built directly from the anchor
                    // argument rather than from the factory's Anchor property.
                    var anchorNode = new ProofDetailNodeViewModel
                    {
                        Text = string.Format(ResultExplorer.Resources.GeneralResource.Anchor, i + 1),
                        HeaderText = $"{i + 1}. {ResultExplorer.Resources.GeneralResource.AnchorProof}",
                        DetailViewID = DetailViewIDType.AnchorProofsWithIndexEota,
                        Status = GetStatus(((IAnchorProofEOTA)anchor.Proof).MaxProofs.IsSuccessful),
                        Parameter = anchor,
                        Document = m_documentFactory.CreateAnchorOverviewDocument(anchor)
                    };
					// Fills the node with its per-check children and marks the most utilized one;
					// this also reassigns m_documentFactory.Anchor, which stays set to this anchor
					// until the next iteration.
					CreateAnchorSubItems(anchorNode, anchor);
					result.Items.Add(anchorNode);
                   
                }
            }

			return result;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Converts a utilization into a two-valued status, using the strict comparison in
        /// LessThan1.
        /// </summary>
        private eStatus GetLessThan1AsStatus(double value)
        {
            return LessThan1(value) ? eStatus.OK : eStatus.Error;
        }

        /// <summary>
        /// True only when value is strictly below ProgramProperties.MaxStressUtilization; a value
        /// equal to the limit, NaN or infinity is false, because every comparison with NaN is false
        /// and infinity exceeds any finite limit.
        /// </summary>
        private bool LessThan1(double value)
        {
            return value < ProgramProperties.MaxStressUtilization;
        }
        /// <summary>
        /// Produces the bracketed percentage that opens every default node header;
        /// CreateAnchorSubItems reads back the text between '[' and the first '%', so both
        /// characters must stay in this output.
        /// </summary>
        private string BetaPercent(double value)
        {
            // Non-finite values skip percent formatting and print the raw value followed by a
            // literal %, keeping the bracket-and-% shape the parser expects.
            if (double.IsInfinity(value) || double.IsNaN(value))
            {
                return $"[{value}%]";
            }
            else
            {
                // The "0%" custom format multiplies by 100 and rounds to a whole number: 0.873
                // becomes [87%] and 1.2 becomes [120%].
                return $"[{value:0%}]";
            }
            
        }


        #endregion


        #region Anchor Documents

        /// <summary>
        /// Creates the child node view models of an Anchor node
        /// </summary>
        /// <param name="anchorNode">The UI representation of the Anchor</param>
        /// <param name="anchor">The Domain Model</param>
        private void CreateAnchorSubItems(NodeViewModel anchorNode, IAnchor anchor)
        {
            // The cast requires the anchor's proof to implement IAnchorProofEOTA; any other proof
            // type raises InvalidCastException here.
            var proof = (IAnchorProofEOTA)anchor.Proof;
            // The document factory is a single instance shared by all anchors, so its Anchor is
            // reassigned here before any child node or document for this anchor is created.
            m_documentFactory.Anchor = anchor;

            // Must run before the node creators below, because CreateNode reads names,
            // descriptions, document builders and status rules from the dictionaries through the
            // lookup helpers.
            InitDictionaries(proof);
			
			// N_cp
			var node = CreateConcreteCollapsePullOutFailureProofNode(proof, anchorNode.Parameter);
			// Each creator returns null when its max proof is absent or the check is not offered,
			// and such results are skipped. The order of these calls fixes the child order, which
			// also decides ties in the maximum search below.
			if (node != null)
				anchorNode.Items.Add(node);
			// N_sa
			node = CreateSteelCollapseAnchorNProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// N_sc
			node = CreateSteelCollapseConnectionAnchorChannelNProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// N_cc
			node = CreateConcreteCollapseConcreteConeFailureProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// N_cb
			node = CreateConcreteCollapseBlowOutFailureProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// N_sp
			node = CreateConcreteCollapseConcreteSplittingFailureProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_cp
			node = CreateConcreteCollapsePryOutFailureProofNode(proof, anchorNode.Parameter);
			// Shear pry-out is offered both as V_cp and as its separate _x variant, and the two
			// become independent children.
			if (node != null)
				anchorNode.Items.Add(node);
			// V_cp_x
			node = CreateConcreteCollapsePryOutFailureProofNode_x(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_sa
			node = CreateSteelCollapseAnchorVProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_sa_x
			node = CreateSteelCollapseAnchorVProofNode_x(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_sc
			node = CreateSteelCollapseConnectionAnchorChannelVProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_sc_x
			node = CreateSteelCollapseConnectionAnchorChannelVProofNode_x(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_c
			node = CreateConcreteCollapseConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_c_x
			node = CreateConcreteCollapseConcreteEdgeFailureProofNode_x(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// V_c_90
			node = CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(proof, anchorNode.Parameter);
			// V_c_90 reports Beta_V_c of its own max proof, the same beta member that V_c uses.
			if (node != null)
				anchorNode.Items.Add(node);
			// V_c_90_x
			node = CreateConcreteCollapseConcreteEdgeParallelFailureProofNode_x(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// N_cpang
			node = CreateInteractionConcreteConePryOutFailureProofNode(proof, anchorNode.Parameter);
			// This creator always returns null, so this slot never adds a child.
			if (node != null)
				anchorNode.Items.Add(node);
			// N_cc_V_cc
			node = CreateInteractionConcreteConeConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
			// Also always null, so no N_cc_V_cc child is ever added.
			if (node != null)
				anchorNode.Items.Add(node);
			// Cen
			node = CreateSupplementaryReinforcementCenProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);
			// Interaction Nsac_Vsac_Interaction
			node = CreateInteractionAnchorProofNode(proof, anchorNode.Parameter);
			// The two interaction nodes come last and read their beta from nested AnchorRail and
			// Concrete sub-results.
			if (node != null)
				anchorNode.Items.Add(node);
			// Interaction Nc_p_Vc_p_Interaction
			node = CreateInteractionConcreteCollapseProofNode(proof, anchorNode.Parameter);
			if (node != null)
				anchorNode.Items.Add(node);

			//selective maximum node selection
			INode maxNode = null;
			// Starts at -1 so that a child reading [0%] still qualifies as the maximum.
			int maxPercent = -1;
			// Every child's Text is parsed here, so each must start with the '[' and contain the
			// '%' written by BetaPercent.
			foreach (INode item in anchorNode.Items)
			{
				//replace some nodes header text
				if (item is ProofDetailNodeViewModel)
				{
					((ProofDetailNodeViewModel)item).HeaderText = $"{anchor.Index + 1}. {ResultExplorer.Resources.GeneralResource.AnchorProof}";
				}
				int currentPercent = Int32.MaxValue;
				double betaPercent;
				// Takes the text between the leading '[' and the first '%'. For "[87%] ..."
				// IndexOf('%') is 3, so Substring(1, 2) yields "87". Text without '%' would make
				// IndexOf return -1 and the length -2, which Substring rejects.
				if (!Double.TryParse(item.Text.Substring(1, item.Text.IndexOf('%') - 1), out betaPercent))
				{
					// Text that does not parse is ranked as the largest possible value, so it
					// outranks any finite percentage.
					betaPercent = double.MaxValue;
				}
				// Non-finite values, whether parsed from text such as NaN or set above, always
				// rank at int.MaxValue.
				if (Double.IsInfinity(betaPercent) || Double.IsNaN(betaPercent))
				{
					currentPercent = int.MaxValue;
				}
				else
				{
					// Math.Min keeps the value inside int range before Convert.ToInt32, which
					// would otherwise throw. For example, double.MaxValue from a failed parse, or
					// 1e12, becomes int.MaxValue.
					currentPercent = Convert.ToInt32(Math.Min(betaPercent, Int32.MaxValue));
				}
				// Strictly greater means that on a tie the earlier child, in the creation order
				// above, stays the maximum.
				if (currentPercent > maxPercent)
				{
					maxPercent = currentPercent;
					maxNode = item;
				}
			}
			// With no children maxNode stays null and nothing is flagged; otherwise exactly one
			// child is looked up again by IndexOf, cast to NodeViewModel and gets IsMax.
			if (maxNode != null)
			{
				((NodeViewModel)anchorNode.Items[anchorNode.Items.IndexOf((IComposite)maxNode)]).IsMax = true;
			}
		}

        /// <summary>
        /// Tension pull-out node taken from MaxProofs.N_p with its Beta_N_p; null when the proof
        /// has no N_p max proof.
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePullOutFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.N_p,
                                                                                p => p.Beta_N_p,
                                                                                DetailViewIDType.AnchorProof_N_cp
                                                                               );
        }

        /// <summary>
        /// Steel failure of the anchor in tension: MaxProofs.N_sa with Beta_N_sa.
        /// </summary>
        public NodeViewModel CreateSteelCollapseAnchorNProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof,
                                                                                parameter, 
                                                                                p => p.MaxProofs.N_sa,
                                                                                p => p.Beta_N_sa,
                                                                                DetailViewIDType.AnchorProof_N_sa
                                                                               );
        }

        /// <summary>
        /// Steel failure of the connection in tension: MaxProofs.N_sc with Beta_N_sc.
        /// </summary>
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelNProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.N_sc,
                                                                                p => p.Beta_N_sc,
                                                                                DetailViewIDType.AnchorProof_N_sc
                                                                               );
        }

        /// <summary>
        /// Concrete cone node: MaxProofs.N_c with Beta_N_c.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteConeFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.N_c,
                                                                                p => p.Beta_N_c,
                                                                                DetailViewIDType.AnchorProof_N_c
                                                                               );
        }

        /// <summary>
        /// Unlike the other tension nodes, the beta comes from the nested Ncb result rather than a
        /// Beta_ property.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseBlowOutFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.N_cb,
                                                                                p => p.Ncb.Beta,
                                                                                DetailViewIDType.AnchorProof_N_cb
                                                                               );
        }

        /// <summary>
        /// Pry-out node: MaxProofs.V_cp with Beta_V_cp, typed as IShearAnchorProofEOTA.
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.V_cp,
                                                                                p => p.Beta_V_cp,
                                                                                DetailViewIDType.AnchorProof_V_cp
                                                                               );
        }
        /// <summary>
        /// The _x variant has its own result type, IVcp_xEOTA, whose Beta is read directly.
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode_x(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IVcp_xEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Vcp_x,
                                                                                p => p.Beta,
                                                                                DetailViewIDType.AnchorProof_V_cp_x
                                                                               );
        }

        /// <summary>
        /// Splitting node; like blow-out, its beta comes from a nested result, here Nsp.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteSplittingFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, ITensionAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.N_sp,
                                                                                p => p.Nsp.Beta,
                                                                                DetailViewIDType.AnchorProof_N_sp
                                                                               );
        }

        /// <summary>
        /// Steel shear node typed IShearAnchorProofEOTA_Vsa rather than the general shear proof
        /// type.
        /// </summary>
        public NodeViewModel CreateSteelCollapseAnchorVProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA_Vsa>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.V_sa,
                                                                                p => p.Beta_V_sa,
                                                                                DetailViewIDType.AnchorProof_V_sa
                                                                               );
        }
        /// <summary>
        /// The _x variant of steel shear, read from MaxProofs.Vsa_x and its own Beta.
        /// </summary>
        public NodeViewModel CreateSteelCollapseAnchorVProofNode_x(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IVsa_xEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Vsa_x,
                                                                                p => p.Beta,
                                                                                DetailViewIDType.AnchorProof_V_sa_x
                                                                               );
        }

        /// <summary>
        /// Steel shear of the connection: MaxProofs.V_sc with Beta_V_sc.
        /// </summary>
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.V_sc,
                                                                                p => p.Beta_V_sc,
                                                                                DetailViewIDType.AnchorProof_V_sc
                                                                               );
        }
        /// <summary>
        /// The _x variant of connection shear, read from MaxProofs.Vsc_x.
        /// </summary>
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode_x(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IVsc_xEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Vsc_x,
                                                                                p => p.Beta,
                                                                                DetailViewIDType.AnchorProof_V_sc_x
                                                                               );
        }

        /// <summary>
        /// Concrete edge node: MaxProofs.V_c with Beta_V_c.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.V_c,
                                                                                p => p.Beta_V_c,
                                                                                DetailViewIDType.AnchorProof_V_c
                                                                               );
        }
        /// <summary>
        /// The _x variant of the concrete edge node, read from MaxProofs.Vc_x.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode_x(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IVc_xEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Vc_x,
                                                                                p => p.Beta,
                                                                                DetailViewIDType.AnchorProof_V_c_x
                                                                               );
        }

        /// <summary>
        /// Always null, so no node is produced for this check.
        /// </summary>
        public NodeViewModel CreateInteractionConcreteConePryOutFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            // Not supported in Aus
            return null;
        }
        /// <summary>
        /// Always null, so no node is produced for this check.
        /// </summary>
        public NodeViewModel CreateInteractionConcreteConeConcreteEdgeFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            // N_cc_V_cc not supported in Australia
            return null;
        }
        /// <summary>
        /// Steel tension-shear interaction; the beta comes from the AnchorRail sub-result of the
        /// interaction proof.
        /// </summary>
        public NodeViewModel CreateInteractionAnchorProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IAnchorProofEOTATensionShearInteraction>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Nsac_Vsac_Interaction,
                                                                                p => p.AnchorRail.Beta,
                                                                                DetailViewIDType.AnchorProof_Nsa_Vsa_Interaction
                                                                               );
        }
        /// <summary>
        /// Concrete tension-shear interaction from Nc_p_sp_Vc_cp_Interaction; the beta comes from
        /// its Concrete sub-result.
        /// </summary>
        public NodeViewModel CreateInteractionConcreteCollapseProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IAnchorProofEOTATensionShearInteraction>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Nc_p_sp_Vc_cp_Interaction,
                                                                                p => p.Concrete.Beta,
                                                                                DetailViewIDType.AnchorProof_Nc_Vcp_Interaction
                                                                               );
        }
        /// <summary>
        /// Parallel edge node from MaxProofs.V_c_90, but its percentage and status use Beta_V_c of
        /// that max proof.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IShearAnchorProofEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.V_c_90,
                                                                                p => p.Beta_V_c,
                                                                                DetailViewIDType.AnchorProof_V_c_90
                                                                               );
        }
        /// <summary>
        /// The _x variant of the parallel edge node, read from MaxProofs.Vc90_x.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeParallelFailureProofNode_x(IAnchorProofEOTA proof, object parameter)
        {
            return CreateNode<IAnchorProofEOTA, IVc90_xEOTA>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.Vc90_x,
                                                                                p => p.Beta,
                                                                                DetailViewIDType.AnchorProof_V_c_90_x
                                                                               );
        }

        /// <summary>
        /// Always null, so no node is produced for this check.
        /// </summary>
        public NodeViewModel CreateInteractionConcreteConeConcreteEdgeParallelFailureProofNode(IAnchorProofEOTA proof, object parameter)
        {
            // not supported in Aus
            return null;
        }

        public NodeViewModel CreateSupplementaryReinforcementCenProofNode(IAnchorProofEOTA proof, object parameter)
        {
          
            // For supplementary reinforcement, Beta is used as the utilization value for both the
            // header percentage and the status.
            return CreateNode<IAnchorProofEOTA, ISupplementaryReinforcement>(proof,
                                                                                parameter,
                                                                                p => p.MaxProofs.SupplementaryReinforcement,
                                                                                p => p.Beta,
                                                                                DetailViewIDType.AnchorProof_A
                                                                               );
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Creates an anchor node
        /// </summary>
        /// <typeparam name="ProofType">Type of anchor proof</typeparam>
        /// <typeparam name="MaxProofType">Type of maximum anchor proof</typeparam>
        /// <param name="proof">Anchor proof object</param>
        /// <param name="parameter">Anchor object</param>
        /// <param name="maxProofSelector">Selector to maximum anchor proof (e.g. p => p.MaxProofs.V_c)</param> 
        /// <param name="betaSelector">Beta Selector</param>
        /// <param name="detailViewId">Id of the DV</param>
        /// <param name="documentProvider">delegate to create the document. If null use dictionary</param>
        /// <param name="headerProvider">delegate to create the header text. If null use dictionaries</param>
        private NodeViewModel CreateNode<ProofType, MaxProofType>(ProofType proof,
                                                                        object parameter,
                                                                        Expression<Func<ProofType, MaxProofType>> maxProofSelector,
                                                                        Func<MaxProofType, double> betaSelector,
                                                                        DetailViewIDType detailViewId,
                                                                        Func<ProofType, Document> documentProvider = null,
                                                                        Func<string, double,string> headerProvider = null)
        {
            // Stays null when the max proof is absent; CreateAnchorSubItems treats null as "no
            // child".
            NodeViewModel node = null;
            // This name is the single key used for the printable-name, description, document and
            // status lookups.
            string proofName = maxProofSelector.GetMemberName();
            // The selector is an Expression so that it can supply both the name above and, once
            // compiled, the accessor. It is compiled again on every call.
            var maxProof = maxProofSelector.Compile().Invoke(proof);
            if (maxProof != null)
            {
                // Beta is the utilization that drives both the header percentage and the status
                // below.
                double beta = betaSelector.Invoke(maxProof);
                string headerText = string.Empty;
                if (headerProvider == null)
                {
                    // Default header. A beta of 0.87 gives "[87%] <printable name> -
                    // <description>"; an unknown key shows the raw name and "Unknown Proof".
                    headerText = $"{BetaPercent(beta)} {GetProofNameDescription(proofName)} - {GetProofDescription(proofName)}";
                }
                else
                {
                    // A custom header receives the raw proof name and beta, and its text must
                    // still start with the bracketed percentage for the maximum search to parse
                    // it.
                    headerText = headerProvider.Invoke(proofName, beta);
                }




                if (documentProvider == null)
                {
                    // The dictionary holds Func<IAnchorProofEOTA, Document>, and the cast through
                    // object only succeeds when that delegate fits ProofType; every call in this
                    // class passes IAnchorProofEOTA. A missing entry yields null, and the provider
                    // is invoked below without a check, so each proof name reaching this point
                    // needs a document entry.
                    documentProvider = (Func<ProofType, Document>)(object)GetProofDocumentProvider(proofName);

                }

                // add node
                node = new ProofDetailNodeViewModel
                {
                    Text = headerText,
                    DetailViewID = detailViewId,
                    Status = GetProofStatus(proofName, beta),
                    Parameter = parameter,
                    Document = documentProvider(proof)
                };
            }

            return node;
        }

        /// <summary>
        /// Returns the description of a proof name.
        /// Mapping see InitDictionaries
        /// </summary>
        /// <param name="proofName">the internal name of a proof consisting only of a-z A-Z 0-9 - and _ </param>
        /// <returns>the matching description or "Unknown Proof"</returns>
        private string GetProofDescription(string proofName)
        {
            // Descriptions are stored as delegates, so the text is produced at each lookup, not
            // when the dictionary is filled.
            if (m_proofDescriptionDictionary.ContainsKey(proofName))
            {
                var func = m_proofDescriptionDictionary[proofName];
                return func();
            }
            else
            {
                // A fixed literal fallback that ends up after the dash in the node header.
                return "Unknown Proof";
            }
        }

        /// <summary>
        /// Returns the printable proof of a given name string
        /// Mapping see InitDictionaries
        /// </summary>
        /// <param name="proofName">the internal name of a proof consisting only of a-z A-Z 0-9 - and _ </param>
        /// <returns>the matching proof name or the input value</returns>
        private string GetProofNameDescription(string proofName)
        {
            // Falls back to the raw proof name, so the header still shows something identifiable
            // for an unmapped proof.
            if (m_proofNameDictionary.ContainsKey(proofName))
            {
                return m_proofNameDictionary[proofName];
            }
            else
            {
                return proofName;
            }
        }

        /// <summary> 
        /// Returns the document provider of a given name string
        /// Mapping see InitDictionaries
        /// </summary>
        /// <param name="proofName">the internal name of a proof consisting only of a-z A-Z 0-9 - and _ </param>
        /// <returns>the matching document provider or null</returns>
        private Func<IAnchorProofEOTA, Document> GetProofDocumentProvider(string proofName)
        {
            // Returns null for an unmapped name; CreateNode invokes the result directly.
            if (m_proofDocumentDictionary.ContainsKey(proofName))
            {
                return m_proofDocumentDictionary[proofName];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks the status of the given proof
        /// Mapping see InitDictionaries
        /// </summary>
        /// <param name="proofName">the internal name of a proof consisting only of a-z A-Z 0-9 - and _ </param>
        /// <returns>The status of a given proof for a given beta value</returns>
        private eStatus? GetProofStatus(string proofName, double beta)
        {
            // A mapped rule may return null, and that null becomes the node's Status unchanged.
            if (m_proofStatusDictionary.ContainsKey(proofName))
            {
                return m_proofStatusDictionary[proofName](beta);
            }
            else
            {
                // Unmapped proofs use the default threshold rule: OK only below
                // ProgramProperties.MaxStressUtilization, Error otherwise.
                return GetLessThan1AsStatus(beta);
            }
        }

        #endregion
    }
}
