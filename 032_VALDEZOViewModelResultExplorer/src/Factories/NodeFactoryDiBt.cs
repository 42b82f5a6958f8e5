/*
 * Builds the result tree for DIBt calculations: one results root, and for each calculation variant
 * a single-proof node holding a channel subtree (geometry and proof points) and a screw subtree
 * (one node per load case). GetNodes works out the root's success across all variants and calls
 * AddNodes once per variant index. AddNodes inserts a numbered channel node between the root and
 * the content only when there is more than one variant. Every rail proof is cast to
 * IRailProofDIBt, and every detail node gets its document from the shared DocumentFactory.
 */
using System.Collections.Generic;
using System.Linq;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.DiBt;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    /// <summary>
    /// NodeFactory
    /// </summary>
    internal class NodeFactoryDiBt : AbstractNodeFactory
    {
        /// <summary>
        /// Shared by the rail and bolt builders for all variants.
        /// </summary>
        private readonly DocumentFactory m_documentFactory = new DocumentFactory();

        /// <summary>
        /// Erstellt ein neues NodeFactory-Objekt.
        /// </summary>
        public NodeFactoryDiBt()
        {
        }

        #region AbstractNodeFactory

        /// <summary>
        /// With a single variant, the single-proof node sits directly under the root. With two or
        /// more, each variant gets its own node, labelled for example 2. Channel for variantIndex
        /// 1.
        /// </summary>
        protected override void AddNodes(NodeViewModel root, ICalculationService calculationService, int variantionsCount, int variantIndex)
        {
            // ElementAt enumerates CalculationVariations again for each variant, so variantIndex
            // must be below its count.
            IRail selectedRail = calculationService.CalculationVariations.ElementAt(variantIndex).SelectedRail;
            NodeViewModel node = root;

            if (variantionsCount > 1)
            {
                node = new NodeViewModel(variantIndex, string.Format("{0}. {1}", variantIndex + 1, GeneralResource.Channel), DetailViewIDType.SummaryRailDIBt, selectedRail.Proof.IsSuccessful);
                root.Items.Add(node);
            }

            // Success needs both the rail proof and the bolt total to succeed.
            var subNode = new NodeViewModel(variantIndex, GeneralResource.SingleProof, DetailViewIDType.SeparateProofs, selectedRail.Proof.IsSuccessful && (selectedRail.Proof as IRailProofDIBt).BoltProofTotal.IsSuccessful);
            // The channel subtree is added before the screws, which fixes their display order.
            TryAddSubItem(subNode, CreateRailNode(calculationService, selectedRail, variantIndex));
            TryAddSubItem(subNode, CreateBoltNode(calculationService, selectedRail, variantIndex));
            node.Items.Add(subNode);
        }

        private NodeViewModel CreateRailNode(ICalculationService calculationService, IRail selectedRail, int variantIndex)
        {
            var railProof = (IRailProofDIBt)selectedRail.Proof;

            var railsNode = new NodeViewModel(variantIndex, GeneralResource.Channel, DetailViewIDType.SummaryRail, selectedRail.Proof.IsSuccessful);

            var geometry = new ProofDetailNodeViewModel(GeneralResource.Geometry, DetailViewIDType.RailValidationGeometry, railProof.ValidationProof.IsSuccessful, railsNode.Parameter)
            {
                HeaderText = GeneralResource.GeometricConditionsOfChannel,
                Document = m_documentFactory.CreateGeometryDocument(railProof.ValidationProof)
            };
            TryAddSubItem(railsNode, geometry);

            // All returns true for an empty list, so a rail without proof points shows this node
            // as successful.
            var proofPoints = new ProofDetailNodeViewModel(GeneralResource.ProofPoints, DetailViewIDType.ProofPoints, railProof.ProofPoints.All(proof => proof.IsSuccessful), railsNode.Parameter)
            {
                HeaderText = GeneralResource.ProofPoints,
                Document = m_documentFactory.CreateProofPointsDocument(railProof.ProofPoints)
            };
            foreach (var proofPoint in railProof.ProofPoints)
            {
                var proofPointNode =new ProofDetailNodeViewModel(GeneralResource.ProofPoint, DetailViewIDType.ProofPointsWithIndex, proofPoint.IsSuccessful, railsNode.Parameter)
                {
                    HeaderText = GeneralResource.ProofPoint,
                    Document = m_documentFactory.CreateProofPointWithIndexDocument(proofPoint)
                };

                TryAddSubItem(proofPoints, proofPointNode);
            }
            TryAddSubItem(railsNode, proofPoints);

            return railsNode;
        }

        private NodeViewModel CreateBoltNode(ICalculationService calculationService, IRail selectedRail, int variantIndex)
        {
            var railProof = (IRailProofDIBt)selectedRail.Proof;

            var boltsNode = new NodeViewModel(variantIndex, GeneralResource.Screw, DetailViewIDType.SummaryBoltsDIBt, railProof.BoltProofTotal.IsSuccessful);
            var screwNode = new ProofDetailNodeViewModel(GeneralResource.Screw, DetailViewIDType.BoltsDIBtDetails, railProof.BoltProofTotal.IsSuccessful, boltsNode.Parameter)
            {
                HeaderText = GeneralResource.ScrewProof,
                Document = m_documentFactory.CreateBoltsDocument(railProof.BoltProofTotal)
            };

            // subnode for each loadcase
            foreach (var loadcase in railProof.BoltProofTotal.ProofsPerLoad)
            {
                // IndexOf returns the position of the first equal element, which serves as the
                // zero-based load-case number. It is shown one-based (1. for the first load case)
                // and is also passed to the document.
                int loadcaseIndex = railProof.BoltProofTotal.ProofsPerLoad.IndexOf(loadcase);
                var node2 = new ProofDetailNodeViewModel(string.Format("{0}. {1}", loadcaseIndex + 1, GeneralResource.Screw), DetailViewIDType.BoltProofsDIBtWithIndex, loadcase.IsSuccessful, boltsNode.Parameter)
                {
                    HeaderText = GeneralResource.ScrewProof,
                    Document = m_documentFactory.CreateBoltProofWithIndexDocument(loadcase, loadcaseIndex)
                };

                TryAddSubItem(screwNode, node2);
            }
            TryAddSubItem(boltsNode, screwNode);

            return boltsNode;
        }

        /// <summary>
        /// Returns a list with a single preselected root. The root's success needs every variant's
        /// rail proof and bolt total to succeed, and it is true when there are no variants.
        /// </summary>
        public override List<IComposite> GetNodes(ICalculationService calculationService)
        {
            // Checked before the service is used anywhere.
            calculationService.ThrowIfNull("calculationService");

            var nodes = new List<IComposite>();

            var allProofsSuccessful = calculationService.CalculationVariations.All(v => v.SelectedRail.Proof.IsSuccessful && ((IRailProofDIBt)v.SelectedRail.Proof).BoltProofTotal.IsSuccessful);
            var resultNode = new NodeViewModel(GeneralResource.Results, DetailViewIDType.SummaryResults, allProofsSuccessful);
            resultNode.IsSelected = true;
            nodes.Add(resultNode);

            var variationsCount = calculationService.CalculationVariations.Count();
            for (int variantIndex = 0; variantIndex < variationsCount; variantIndex++)
            {
                AddNodes(resultNode, calculationService, variationsCount, variantIndex);
            }

            return nodes;
        }

        #endregion
    }
}
