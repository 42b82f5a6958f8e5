/*
 * Builds the result-explorer tree for the anchors of an ICC rail: one summary node, one node per
 * anchor, and under each anchor one detail node for each anchor proof the calculation produced.
 * CreateViewModel walks the rail's anchors and passes each one to CreateAnchorSubItems.
 * CreateAnchorSubItems points the shared AnchorFactory at that anchor and then calls the per-proof
 * Create…Node methods in a fixed order. Each of those methods returns null when its proof is
 * absent. Otherwise it returns a ProofDetailNodeViewModel whose text starts with the bracketed
 * percentage from BetaPercent and whose success flag comes from LessThan1. Once the children are
 * in place, their texts are parsed back to find and flag the proof with the highest utilisation.
 */
using System.Linq;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Icc;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using SellaVia.Data;
using System;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    /// <summary>
    /// Its only state is the document factory below. CreateAnchorSubItems reassigns that factory's
    /// Anchor for each anchor, so after a call the factory refers to the last anchor processed.
    /// </summary>
    internal class AnchorNodeFactoryIcc
    {
        /// <summary>
        /// Every proof-node method attaches the document it gets from this factory to its node. Its
        /// Anchor property is assigned in CreateAnchorSubItems, not here.
        /// </summary>
        private readonly AnchorFactory m_documentFactory = new AnchorFactory();

        public AnchorNodeFactoryIcc()
        {
        }

        /// <summary>
        /// Returns the anchor summary for one calculation variant. Anchor children follow the order
        /// of rail.Anchors, so child i describes rail.Anchors[i] and is labelled i + 1.
        /// </summary>
        public NodeViewModel CreateViewModel(IRail rail, int calculationVariant)
        {
            // A null rail gives an unsuccessful summary. The proof must be an IRailProofICC or
            // the cast throws.
            var anchorsProof = new NodeViewModel(calculationVariant, GeneralResource.AnchorProofs, DetailViewIDType.SummaryAnchorProofsICC, rail != null && ((IRailProofICC)rail.Proof).AnchorProofTotal.MaxLoadedAnchor.IsSuccessful);

            if (rail != null)
            {
                for (int i = 0; i < rail.Anchors.Count; i++)
                {
                    //Anchor hinzufügen
                    var iAnchor = rail.Anchors[i];
                    // The anchor node counts as successful only when the anchor's combined
                    // MaxProofs succeeds. It receives the zero-based index i as its last argument,
                    // while its label is one-based, so the first anchor is shown with number 1 in
                    // the GeneralResource.Anchor format.
                    var anchor = new NodeViewModel(calculationVariant, string.Format(GeneralResource.Anchor, i + 1), DetailViewIDType.AnchorProofsWithIndexICC, ((IAnchorProofICC)iAnchor.Proof).MaxProofs.IsSuccessful, i);

                    // Adds the proof children and flags the highest one before the anchor node is
                    // attached to the summary.
                    CreateAnchorSubItems(anchor, iAnchor);

                    // Summary children appear in anchor order because they are added once per loop
                    // step.
                    anchorsProof.Items.Add(anchor);
                }
            }

            // With a null rail this is a summary node with no children.
            return anchorsProof;
        }

        /// <summary>
        /// Checks if value is less than maximum value and greater or equal than 0
        /// </summary>
        /// <param name="value">Value to check</param>
        private bool LessThan1(double value)
        {
            // True only for 0 <= value < MaxStressUtilization. NaN fails because every comparison
            // with NaN is false, positive infinity is never below the limit, negatives fail the
            // lower bound, and a value equal to the limit fails because the upper bound is strict.
            return value < ProgramProperties.MaxStressUtilization && value >= 0;
        }

        /// <summary>
        /// Returns the text for a proof percentage
        /// </summary>
        private string BetaPercent(double value)
        {
            // Non-finite values skip the percent format and are written with the culture's own
            // symbol plus a literal %, for example [NaN%] under the invariant culture. They are
            // not multiplied by 100.
            if (double.IsInfinity(value) || double.IsNaN(value))
            {
                return string.Format("[{0}%]", value);
            }

            // The custom 0% format multiplies by 100 and rounds to a whole number without group
            // separators: 0.853 gives [85%], 1.2 gives [120%] and -0.05 gives [-5%].
            // CreateAnchorSubItems parses this number back out, so the leading [number%] shape has
            // to stay.
            return string.Format("[{0:0%}]", value);
        }

        /// <summary>
        /// Adds one child per available proof in the fixed order below, then sets IsMax on the
        /// child that shows the highest percentage. The order is both the display order and the
        /// tie-breaker in the max search.
        /// </summary>
        private void CreateAnchorSubItems(NodeViewModel anchorNode, IAnchor anchor)
        {
            // An explicit cast, so a proof that is not an IAnchorProofICC throws
            // InvalidCastException here.
            var proof = (IAnchorProofICC)anchor.Proof;
            // Has to come before the node methods below, since each of them asks m_documentFactory
            // for its document and the factory is pointed at this anchor here. The assignment is
            // not undone afterwards.
            m_documentFactory.Anchor = anchor;

            NodeViewModel node;

            //N-Cp
            node = CreateConcreteCollapsePullOutFailureProofNode(proof, anchorNode.Parameter);
            // Only non-null nodes are added, so an anchor lists just the proofs present in its
            // MaxProofs, and the same check repeats for every proof below.
            if (node != null)
                anchorNode.Items.Add(node);

            //N Anchor Rail
            node = CreateSteelCollapseAnchorNProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //N Connection Anchor Rail
            node = CreateSteelCollapseConnectionAnchorChannelNProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //N Concrete Cone Failure
            node = CreateConcreteCollapseConcreteConeFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //N Side Face Blowout
            node = CreateConcreteCollapseConcreteSideFaceBlowoutProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //N Side Face Blowout 90° 
            node = CreateConcreteCollapseConcreteSideFaceBlowout90ProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V Pry- Out
            node = CreateConcreteCollapsePryOutFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V' Pry- Out
            node = CreateConcreteCollapsePryOutFailureProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V Steel Failure Anchor
            node = CreateSteelCollapseAnchorVProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V' Steel Failure Anchor
            node = CreateSteelCollapseAnchorVProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V Steel Flow Scraw
            node = CreateSteelCollapseConnectionAnchorChannelVProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V' Steel Flow Scraw
            node = CreateSteelCollapseConnectionAnchorChannelVProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V Concrete Edge Failure
            node = CreateConcreteCollapseConcreteEdgeFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V' Concrete Edge Failure
            node = CreateConcreteCollapseConcreteEdgeFailureProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V" Concrete Edge Failure
            node = CreateConcreteCollapseConcreteEdgeFailureProofNode_x1(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //V 90   Concrete Edge Failure
            node = CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //Interaktion: Nsa,Nsc + Vsa,Vsc,Vsax,Vscx
            node = CreateInteractionConnectionAnchorChannelProofNode_x(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            //Interaction Nnc + Vnc,y + Vnc,x
            node = CreateInteractionConcreteCollapse(proof, anchorNode.Parameter);
            if (node != null)
                anchorNode.Items.Add(node);

            // The maximum is read back from each child's Text rather than from the proofs, so it
            // compares the rounded percentages the user sees.
            INode maxProofDocument = null;
            // Starting at -1 lets any child showing 0% or more win. A child showing a negative
            // percentage never beats it, and if every child is negative, no child is flagged.
            var maxBeta = -1;
            foreach (INode childNode in anchorNode.Items)
            {
                // Only ProofDetailNodeViewModel children receive the header, but every child takes
                // part in the max search.
                var proofNode = childNode as ProofDetailNodeViewModel;
                if (proofNode != null)
                {
                    // anchor.Index is zero-based, so an anchor with Index 0 gets the prefix 1.
                    // before the anchor-proof resource. All proof children of one anchor share
                    // this header.
                    proofNode.HeaderText = string.Format("{0}. {1}", anchor.Index + 1, GeneralResource.AnchorProof);
                }

                //Find max beta proof
                int calculatedBeta = int.MaxValue;
                // Takes the characters between the opening bracket and the first %: for [85%] the
                // % sits at position 3, so Substring(1, 2) yields 85. A Text without % makes
                // IndexOf return -1 and Substring throw, so every child must keep the BetaPercent
                // prefix.
                if (!double.TryParse(childNode.Text.Substring(1, childNode.Text.IndexOf('%') - 1), out var parsedBeta))
                {
                    // Text that does not parse is ranked as the largest value, so such a child
                    // wins the max search.
                    parsedBeta = double.MaxValue;
                }

                // Infinity and NaN also map to int.MaxValue, because Convert.ToInt32 throws
                // OverflowException for them.
                if (double.IsInfinity(parsedBeta) || double.IsNaN(parsedBeta))
                {
                    calculatedBeta = int.MaxValue;
                }
                else
                {
                    // Clamping before the conversion turns percentages above int.MaxValue,
                    // including the double.MaxValue from a failed parse, into int.MaxValue instead
                    // of an overflow.
                    calculatedBeta = Convert.ToInt32(Math.Min(parsedBeta, int.MaxValue));
                }

                // The strict comparison keeps the first child on a tie: with children at 85, 120
                // and 120, the second child is flagged. Several non-finite or unparseable children
                // all rank int.MaxValue, so the first of them wins.
                if(calculatedBeta > maxBeta)
                {
                    maxBeta = calculatedBeta;
                    maxProofDocument = childNode;
                }
            }
            // Null only when the anchor has no children or every child shows a negative
            // percentage.
            if(maxProofDocument != null)
            {
                ((NodeViewModel)anchorNode.Items[anchorNode.Items.IndexOf((IComposite)maxProofDocument)]).IsMax = true;
            }
        }

        /// <summary>
        /// Create node for concrete collapse pull-out failure proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePullOutFailureProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            // Every node method below follows this pattern. It returns null when its MaxProofs
            // entry is missing; otherwise it returns a node with the text [percent] symbol -
            // description, success from LessThan1(beta) and a Document from the shared factory.
            if (proof.MaxProofs.N_p != null)
            {
                // Beta comes from the nested Npn result inside N_p. The node is labelled N_pn and
                // uses the view id AnchorProof_N_cp.
                var beta = proof.MaxProofs.N_p.Npn.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "N_pn", GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction),
                    DetailViewIDType.AnchorProof_N_cp,
                    LessThan1(beta),
                    parameter) { Document = m_documentFactory.CreateConcreteCollapsePullOutFailureProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for steel failure anchor proof
        /// </summary>
        public NodeViewModel CreateSteelCollapseAnchorNProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.N_sa != null)
            {
                // Beta comes from the nested Nsa result inside N_sa.
                var beta = proof.MaxProofs.N_sa.Nsa.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "N_sa", GeneralResource.SteelFailureAnchorNode),
                    DetailViewIDType.AnchorProof_N_sa,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateSteelCollapseAnchorNProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for steel collapse connection anchor rail proof
        /// </summary>
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelNProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.N_sc != null)
            {
                // Beta comes from the nested Nsc result inside N_sc.
                var beta = proof.MaxProofs.N_sc.Nsc.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "N_sc", GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor),
                    DetailViewIDType.AnchorProof_N_sc,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateSteelCollapseConnectionAnchorChannelNProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for concrete cone failure proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteConeFailureProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.N_cb != null)
            {
                // Beta comes from the nested Ncb result. The view id is AnchorProof_N_c, not an
                // N_cb id.
                var beta = proof.MaxProofs.N_cb.Ncb.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "N_cb", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteExcavation),
                    DetailViewIDType.AnchorProof_N_c,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteConeFailureProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for concrete collapse concrete side face blowout proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteSideFaceBlowoutProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.N_sb != null)
            {
                var beta = proof.MaxProofs.N_sb.Nsb.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "N_sb", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteSideFaceBlowout),
                    DetailViewIDType.AnchorProof_N_sb,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteSideFaceBlowoutProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for concrete collapse concrete side face blowout 90° proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteSideFaceBlowout90ProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.N_sb90 != null)
            {
                // Shares its description with the N_sb node and differs only in the label N_sb 90,
                // the view id and the document.
                var beta = proof.MaxProofs.N_sb90.Nsb90.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "N_sb 90", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteSideFaceBlowout),
                    DetailViewIDType.AnchorProof_N_sb90,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteSideFaceBlowout90ProofDocument(proof) };
            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for concrete collapse pry out failure proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.V_cp != null)
            {
                // Beta comes from the nested Vcp result inside V_cp.
                var beta = proof.MaxProofs.V_cp.Vcp.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "V_cp", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ReverseConcreteExcavation),
                    DetailViewIDType.AnchorProof_V_cp,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapsePryOutFailureProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for concrete collapse pry out failure proof x
        /// </summary>
        public NodeViewModel CreateConcreteCollapsePryOutFailureProofNode_x(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.Vcp_x != null)
            {
                // The _x variants read Beta straight from their MaxProofs member and reuse the
                // view id of their base proof, here AnchorProof_V_cp. Both nodes therefore open
                // the same kind of detail view and differ in label and document.
                var beta = proof.MaxProofs.Vcp_x.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Vcp_x", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ReverseConcreteExcavation),
                    DetailViewIDType.AnchorProof_V_cp,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapsePryOutFailureProofDocument_x(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for steel collapse anchor v proof
        /// </summary>
        public NodeViewModel CreateSteelCollapseAnchorVProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.V_sa != null)
            {
                var beta = proof.MaxProofs.V_sa.Vsa.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "V_sa", GeneralResource.SteelFailureAnchorNode),
                    DetailViewIDType.AnchorProof_V_sa,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateSteelCollapseAnchorVProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for steel collapse anchor v proof x
        /// </summary>
        public NodeViewModel CreateSteelCollapseAnchorVProofNode_x(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.Vsa_x != null)
            {
                // Reuses AnchorProof_V_sa from the V_sa node, and Beta is read directly from
                // Vsa_x.
                var beta = proof.MaxProofs.Vsa_x.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Vsa_x", GeneralResource.SteelFailureAnchorNode),
                    DetailViewIDType.AnchorProof_V_sa,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateSteelCollapseAnchorVProofDocument_x(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for steel collapse connection anchor rail v proof
        /// </summary>
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.V_sc != null)
            {
                var beta = proof.MaxProofs.V_sc.Vsc.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "V_sc", GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor),
                    DetailViewIDType.AnchorProof_V_sc,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateSteelCollapseConnectionAnchorChannelVProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for steel collapse connection anchor rail v proof x
        /// </summary>
        public NodeViewModel CreateSteelCollapseConnectionAnchorChannelVProofNode_x(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.Vsc_x != null)
            {
                // Reuses AnchorProof_V_sc from the V_sc node, and Beta is read directly from
                // Vsc_x.
                var beta = proof.MaxProofs.Vsc_x.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Vsc_x", GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor),
                    DetailViewIDType.AnchorProof_V_sc,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateSteelCollapseConnectionAnchorChannelVProofDocument_x(proof) };

            }

            return nodeViewModel;
        }


        /// <summary>
        /// Create node for concrete collapse concrete edge failure proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.V_cb != null)
            {
                // Beta comes from the nested Vcb result inside V_cb, with view id AnchorProof_V_c.
                var beta = proof.MaxProofs.V_cb.Vcb.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "V_cb", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer),
                    DetailViewIDType.AnchorProof_V_c,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteEdgeFailureProofDocument(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Create node for concrete collapse concrete edge failure proof x
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode_x(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.Vcb_x != null)
            {
                // Shares AnchorProof_V_c with V_cb and Vcb_x1.
                var beta = proof.MaxProofs.Vcb_x.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Vcb_x", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer),
                    DetailViewIDType.AnchorProof_V_c,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteEdgeFailureProofDocument_x(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Builds the node for the Vcb_x1 edge proof, labelled Vcb_x||, and returns null when that
        /// proof is absent.
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeFailureProofNode_x1(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.Vcb_x1 != null)
            {
                var beta = proof.MaxProofs.Vcb_x1.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Vcb_x||", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer),
                    DetailViewIDType.AnchorProof_V_c,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteEdgeFailureProofDocument_x1(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Builds the node for the combined steel interaction proof. Its beta is the interaction
        /// result's own Beta, and it gets the dedicated view id AnchorProof_Nsc_Vsc_Interaction.
        /// </summary>
        public NodeViewModel CreateInteractionConnectionAnchorChannelProofNode_x(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction != null)
            {
                var beta = proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Nsa,Nsc + Vsa,Vsc,Vsax,Vscx", GeneralResource.Interaction + " " + GeneralResource.ConnectionRailAnchor),
                    DetailViewIDType.AnchorProof_Nsc_Vsc_Interaction,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateInteractionConnectionAnchorChannelProofDocument_X(proof) };

            }

            return nodeViewModel;
        }

        /// <summary>
        /// Builds the node for the concrete interaction proof Nnc_Vncy_VncxInteraction. The
        /// document comes from the factory method of the same name.
        /// </summary>
        public NodeViewModel CreateInteractionConcreteCollapse(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.Nnc_Vncy_VncxInteraction != null)
            {
                var beta = proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "Nnc + Vnc,y + Vnc,x", GeneralResource.Interaction + " " + GeneralResource.ConcreteCollapse),
                    DetailViewIDType.AnchorProof_Nc_Vc_Interaction,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateInteractionConcreteCollapse(proof) };

            }

            return nodeViewModel;
        }


        /// <summary>
        /// Create node for concrete collapse concrete edge parallel to edge failure proof
        /// </summary>
        public NodeViewModel CreateConcreteCollapseConcreteEdgeParallelFailureProofNode(IAnchorProofICC proof, object parameter)
        {
            NodeViewModel nodeViewModel = null;

            if (proof.MaxProofs.V_cb90 != null)
            {
                // Beta comes from the nested Vcb90 result. In CreateAnchorSubItems this node
                // follows the Vcb_x1 node and comes before both interaction nodes.
                var beta = proof.MaxProofs.V_cb90.Vcb90.Beta;

                nodeViewModel = new ProofDetailNodeViewModel(string.Format("{0} {1} - {2}", BetaPercent(beta), "V_cb90", GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer),
                    DetailViewIDType.AnchorProof_V_c_90,
                    LessThan1(beta),
                    parameter)
                { Document = m_documentFactory.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(proof) };

            }

            return nodeViewModel;
        }
    }
}
