/*
 * Builds the result-explorer tree of proof nodes for bracket calculations. Any other calculation
 * gets the base factory's tree unchanged. GetNodes creates one selected results root and calls
 * AddNodes once, which hangs a single-proofs node under it with a rail branch and a bolt branch.
 * CreateRailNode and CreateBoltNode read proof objects from the calculation service and turn each
 * into a node whose status follows the proof's IsSuccessful, with a document from the shared
 * m_documentFactory. The GetBeta helpers pick the governing value shown as percent text, falling
 * back to 9999.0 when no proof is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using FentaVan.Extensions;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
    #region using

    using Eota_Aus = Documents.Eota_Aus;

    #endregion

    internal class NodeFactoryEotaAus : AbstractNodeFactory
    {
        #region Members

        /// <summary>
        /// One document factory serves every node built by this instance, including the bolt
        /// documents reached through its Bolts member.
        /// </summary>
        private readonly Eota_Aus.DocumentFactory m_documentFactory = new Eota_Aus.DocumentFactory();

        #endregion

        #region Constructor and Destructor

        public NodeFactoryEotaAus() : base() { }

        #endregion

        #region Methods

        /// <summary>
        /// Adds nodes to the tree.
        /// </summary>
        /// <param name="root">The root of the nodes.</param>
        /// <param name="calculationService">The instance of <see cref="ICalculationService"/>.</param>
        /// <param name="variantionsCount">Total number of variations</param>
        /// <param name="variantIndex">Index of the variation</param>
        protected override void AddNodes(
            NodeViewModel root,
            ICalculationService calculationService,
            int variantionsCount,
            int variantIndex)
        {
            // The selected rail is the source of the channel and rail nodes; its Proof status
            // feeds both the variant header and the single-proofs status.
            var channelDocument = calculationService.SelectedRail;

			// A numbered header is added only when there are several variations; GetNodes below
			// passes a count of 1, so its tree never gets one.
			if(variantionsCount > 1)
			{
				// The label is the one-based variant number, e.g. variantIndex 2 gives "3. "
				// followed by the Channel resource text.
				var channelNode = new NodeViewModel(
					variantIndex,
					string.Format(
						"{0}. {1}",
						variantIndex + 1,
						GeneralResource.Channel),
					DetailViewIDType.SummaryRailEOTA,
					channelDocument.Proof.IsSuccessful
				);

				root.Items.Add(channelNode);
			}

			// The single-proofs status passes only if both the rail proof and the bolt proof total
			// pass.
			var singleProofsNode = new NodeViewModel(
				variantIndex,
				GeneralResource.SingleProof,
				DetailViewIDType.SeparateProofs,
				channelDocument.Proof.IsSuccessful
					&& calculationService.BoltProofTotal.IsSuccessful
			);

			TryAddSubItem(
				singleProofsNode,
				CreateRailNode(calculationService, channelDocument, variantIndex));

			// CreateBoltNode returns null when there is no selected bolt proof, and that result is
			// handed to TryAddSubItem as is.
			TryAddSubItem(
				singleProofsNode,
				CreateBoltNode(calculationService, variantIndex));

			root.Items.Add(singleProofsNode);
        }

        #endregion

        /// <summary>
        /// Gets the nodes of the result tree.
        /// </summary>
        /// <param name="calculationService">The instance of <see cref="ICalculationService"/>.</param>
        /// <returns>The root nodes of the result tree.</returns>
        public override List<IComposite> GetNodes(ICalculationService calculationService)
        {
            // Every later step dereferences the service, so it is checked before anything is read.
            calculationService.ThrowIfNull(nameof(calculationService));

            if (!calculationService.IsBracketCalculation)
                return base.GetNodes(calculationService);

            var treeNodes = new List<IComposite>();

            // The root status uses the same combined rail-and-bolt check as the single-proofs node
            // built in AddNodes.
            var resultsProof = calculationService.SelectedRail.Proof.IsSuccessful 
                && calculationService.BoltProofTotal.IsSuccessful;

            var resultRootNode = new NodeViewModel(
                    GeneralResource.Results,
                    DetailViewIDType.SummaryResults,
                    resultsProof);
            resultRootNode.IsSelected = true;
            treeNodes.Add(resultRootNode);
            // A count of 1 and index 0 mean no numbered channel header, and every node of this
            // tree carries variant index 0.
            AddNodes(resultRootNode, calculationService, 1, 0);

            return treeNodes;
        }

        #region Helper Methods
        private NodeViewModel CreateRailNode(
            ICalculationService calculationService,
            IRail selectedRail,
            int variantIndex)
        {
            // The explicit cast throws InvalidCastException if the rail carries a proof of another
            // type; the EOTA-specific members read below need it.
            var railProof = (IRailProofEOTA) selectedRail.Proof;

            var nodeRail = new NodeViewModel(
                variantIndex,
                GeneralResource.Channel,
                DetailViewIDType.SummaryRail,
                selectedRail.Proof.IsSuccessful
            );

            // Child nodes take nodeRail.Parameter rather than variantIndex; only the per-load
            // nodes further down take their own load index.
            var nodeRailValidationGeometry = new ProofDetailNodeViewModel(
                GeneralResource.Geometry,
                DetailViewIDType.RailValidationGeometry,
                railProof.ValidationProof.IsSuccessful,
                nodeRail.Parameter)
            {
                HeaderText = GeneralResource.GeometricConditionsOfChannel,
                Document = m_documentFactory.CreateGeometryDocument(railProof.ValidationProof)
            };

            TryAddSubItem(nodeRail, nodeRailValidationGeometry);

            // The lip node needs a selected bolt, because both its status and its beta are looked
            // up by that bolt's diameter.
            if (calculationService.SelectedBolt != null)
            {
                // This true stands only when the rail proof has no lip-flexure total at all.
                var lipFlexureSuccess = true;

                var localFlexureOfLipsProofTotalEOTA = railProof.LocalFlexureOfLipsProofTotal;
                if (localFlexureOfLipsProofTotalEOTA != null)
                {
                    var lipFlexureProofs = localFlexureOfLipsProofTotalEOTA.GetProofOfDiameter(calculationService.SelectedBolt.Geometry.Diameter);
                    // The status stays failed until a governing proof is found below.
                    lipFlexureSuccess = false;
                    var lipFlexureMaxIndex = localFlexureOfLipsProofTotalEOTA.GetMaxProofBoltIndex(calculationService.SelectedBolt.Geometry.Diameter);
                    // Traced: total present but list null or index -1 gives false; index 2 gives
                    // the status of the third proof in the list.
                    if (lipFlexureProofs != null && lipFlexureMaxIndex >= 0)
                    {
                        lipFlexureSuccess = lipFlexureProofs[lipFlexureMaxIndex].IsSuccessful;
                    }
                }

                var nodeLocalFlexureChannelLips = new NodeViewModel(variantIndex,
                    GeneralResource.ChannelLipFailure,
                    DetailViewIDType.ChannelLipsEota,
                    lipFlexureSuccess,
                    nodeRail.Parameter)
                {
                    Items =
                    {
                        new ProofDetailNodeViewModel
                        {
                            // The beta comes from GetBetaChannelLips, which uses the same diameter
                            // and max index as the status above, so text and status describe the
                            // same proof.
                            HeaderText = GeneralResource.ProofOfChannelLips,
                            Text = $"{BetaPercent(GetBetaChannelLips(railProof, calculationService.SelectedBolt.Geometry.Diameter))} {GeneralResource.Details}",
                            DetailViewID = DetailViewIDType.ChannelLipsDetails,
                            Status = GetStatus(lipFlexureSuccess),
                            Document = m_documentFactory.CreateLocalFlexureOfChannelLipsProofDocument(localFlexureOfLipsProofTotalEOTA, calculationService.SelectedBolt.Geometry.Diameter),
                            Parameter = nodeRail.Parameter,
                        }
                    }
                };
                TryAddSubItem(nodeRail, nodeLocalFlexureChannelLips);
            }

            // Unlike the lip node, the bending node is added whether or not a bolt is selected.
            var nodeBendingResistance = new NodeViewModel(
                GeneralResource.BendingFailure,
                DetailViewIDType.BendingResistanceEota,
                railProof.BendingResistance.IsSuccessful,
                nodeRail.Parameter)
            {
                Items =
                {
                    new ProofDetailNodeViewModel
                    {
                        HeaderText = GeneralResource.BendingResistanceProof,
                        Text = $"{BetaPercent(railProof.BendingResistance.BetaM_flex)} {GeneralResource.Details}",
                        DetailViewID = DetailViewIDType.BendingResistanceEota,
                        Status = GetStatus(railProof.BendingResistance.IsSuccessful),
                        Document = m_documentFactory.CreateBendingResistanceProofDocument(railProof.BendingResistance),
                        Parameter = nodeRail.Parameter,
                    }
                }
            };
            TryAddSubItem(nodeRail, nodeBendingResistance);


            // Fire exposure nodes appear only when the rail proof has a fire total; all of them
            // get mock documents.
            if (railProof.FireExposureRailProofTotal != null)
            {
                var nodeFireExposureParent = new ProofDetailNodeViewModel(
                    GeneralResource.FireExposure,
                    DetailViewIDType.SummaryFireExposure,
                    railProof.FireExposureRailProofTotal.IsSuccessful,
                    nodeRail.Parameter)
                {
                    Document = m_documentFactory.CreateMockDocument()
                };
                var nodeFireExposureDetails = new ProofDetailNodeViewModel(
                    GeneralResource.Details,
                    DetailViewIDType.FireExposureDetails,
                    railProof.FireExposureRailProofTotal.IsSuccessful,
                    nodeRail.Parameter)
                {
                    Document = m_documentFactory.CreateMockDocument()
                };
                nodeFireExposureParent.Items.Add(nodeFireExposureDetails);
                // Per-load nodes are listed only when the total has a selected proof, but then
                // every entry of ProofsPerLoad gets one.
                if (railProof.FireExposureRailProofTotal.SelectedProof != null)
                {
                    var fireTotal = railProof.FireExposureRailProofTotal;
                    // For three loads this yields nodes labelled "1.", "2." and "3." with the
                    // Screw text, with Parameter 0, 1 and 2.
                    for (var i = 0; i < fireTotal.ProofsPerLoad.Count; i++)
                    {
                        var nodeFireExposureProofsWithIndex = new ProofDetailNodeViewModel(
                            $"{i + 1}. {GeneralResource.Screw}",
                            DetailViewIDType.FireExposureWithIndex,
                            fireTotal.ProofsPerLoad[i].SelectedProof?.IsSuccessful ?? false,
                            i)
                        {
                            Document = m_documentFactory.CreateMockDocument()
                        };
                        TryAddSubItem(nodeFireExposureParent, nodeFireExposureProofsWithIndex);
                    }
                }

                nodeRail.Items.Add(nodeFireExposureParent);
            }

            // Fatigue nodes mirror the fire exposure layout: a parent, a details child, then one
            // node per load when a selected proof exists.
            if (railProof.FatigueLoadingRailProofTotal != null)
            {
                var nodeFatigueLoadingParent = new ProofDetailNodeViewModel(
                    GeneralResource.FatigueLoading,
                    DetailViewIDType.SummaryFatigueLoading,
                    railProof.FatigueLoadingRailProofTotal.IsSuccessful,
                    nodeRail.Parameter)
                {
                    Document = m_documentFactory.CreateMockDocument()
                };
                var nodeFatigueLoadingDetails = new ProofDetailNodeViewModel(
                    GeneralResource.Details,
                    DetailViewIDType.FatigueLoadingDetails,
                    railProof.FatigueLoadingRailProofTotal.IsSuccessful,
                    nodeRail.Parameter)
                {
                    Document = m_documentFactory.CreateMockDocument()
                };
                nodeFatigueLoadingParent.Items.Add(nodeFatigueLoadingDetails);
                if (railProof.FatigueLoadingRailProofTotal.SelectedProof != null)
                {
                    var fatigueTotal = railProof.FatigueLoadingRailProofTotal;
                    for (var i = 0; i < fatigueTotal.ProofsPerLoad.Count; i++)
                    {
                        var nodeFatigueLoadingProofsWithIndex = new ProofDetailNodeViewModel(
                            $"{i + 1}. {GeneralResource.Screw}",
                            DetailViewIDType.FatigueLoadingWithIndex,
                            fatigueTotal.ProofsPerLoad[i].SelectedProof?.IsSuccessful ?? false,
                            i)
                        {
                            Document = m_documentFactory.CreateMockDocument()
                        };
                        TryAddSubItem(nodeFatigueLoadingParent, nodeFatigueLoadingProofsWithIndex);
                    }
                }

                TryAddSubItem(nodeRail, nodeFatigueLoadingParent);
            }

            // The anchor subtree comes from a separate factory, created anew on each call, for the
            // same rail and variant.
            var nodeAnchorLoadingParent = new AnchorNodeFactoryEotaAus().CreateViewModel(selectedRail, variantIndex);
            TryAddSubItem(nodeRail, nodeAnchorLoadingParent);

            var nodeMaxOccupancy = new NodeViewModel(GeneralResource.MaxOccupancy,
                DetailViewIDType.SummaryRailOccupancyEota,
                selectedRail.OccupancyRate.Where(p => p.IsSuccessful == false).Count().Equals(0),
                nodeRail.Parameter);
            TryAddSubItem(nodeRail, nodeMaxOccupancy);

            return nodeRail;
        }

        private NodeViewModel CreateBoltNode(ICalculationService calculationService, int variantIndex)
        {
            var boltProof = calculationService.BoltProofTotal.getAs<IBoltProofTotalEOTA>();

            // The node is built before the null check, so it is dropped when there is no selected
            // bolt proof.
            var nodeBolts = new NodeViewModel(
                GeneralResource.Screw,
                DetailViewIDType.SummaryBoltsEota,
                calculationService.BoltProofTotal.IsSuccessful,
                variantIndex
            );

            // Returning null leaves the single-proofs node without a bolt branch.
            if (boltProof.SelectedBoltProof == null)
                return null;

            // The summary proof node's status follows the bolt total, while its beta comes from
            // the selected bolt proof.
            var nodeBoltProof = new ProofDetailNodeViewModel
            {
                HeaderText = GeneralResource.ScrewProof,
                Text = $"{BetaPercent(GetBetaBoltProof(boltProof.SelectedBoltProof))} {GeneralResource.Details}",
                DetailViewID = DetailViewIDType.BoltsDetails,
                Status = GetStatus(calculationService.BoltProofTotal.IsSuccessful),
                Document = m_documentFactory.Bolts.CreateBoltsDetailsProofDocument(boltProof),
                Parameter = nodeBolts.Parameter,
            };

            nodeBolts.Items.Add(nodeBoltProof);

            // Per-load bolt nodes are added only when a bolt is selected; otherwise the tree stops
            // at the summary proof node.
            if (calculationService.SelectedBolt != null)
            {
                for (var i = 0; i < boltProof.BoltProofsPerLoad.Count; i++)
                {
                    var proofsPerLoad = boltProof.BoltProofsPerLoad[i];
                    var nodeBoltProofWithIndex = new ProofDetailNodeViewModel
                    {
                        Text = $"{BetaPercent(GetBetaBoltProof(proofsPerLoad))} {(i + 1)}. {GeneralResource.Screw}",
                        DetailViewID = DetailViewIDType.BoltProofsWithIndex,
                        HeaderText = $"{i + 1}. {GeneralResource.ScrewProof}",
                        Status = GetStatus(proofsPerLoad.SelectedBoltProof?.IsSuccessful ?? false),
                        Document = m_documentFactory.Bolts.CreateBoltsProofDocument(proofsPerLoad, i),
                        Parameter = i,
                    };
                    TryAddSubItem(nodeBoltProof, nodeBoltProofWithIndex);
                }
            }

            return nodeBolts;
        }

        /// <summary>
        /// Finds the lip-flexure beta for one bolt diameter, using the proof at the governing index
        /// reported by GetMaxProofBoltIndex.
        /// </summary>
        private double GetBetaChannelLips(IRailProofEOTA railProof, Linear boltDiameter)
        {
            var localFlexureOfLipsProofTotalEOTA = railProof.LocalFlexureOfLipsProofTotal;
            if (localFlexureOfLipsProofTotalEOTA != null)
            {
                var lipFlexureProofs = localFlexureOfLipsProofTotalEOTA.GetProofOfDiameter(boltDiameter);
                var lipFlexureMaxIndex = localFlexureOfLipsProofTotalEOTA.GetMaxProofBoltIndex(boltDiameter);
                if (lipFlexureMaxIndex >= 0)
                {
                    return lipFlexureProofs[lipFlexureMaxIndex].Beta;
                }
            }

            // 9999.0 is the fallback when there is no lip-flexure total or no governing index.
            return 9999.0;
        }

        /// <summary>
        /// Per-load overload; it delegates to the load's selected proof, so a missing selection
        /// reaches the null branch below.
        /// </summary>
        private double GetBetaBoltProof(IBoltProofsPerLoadEOTA boltProof)
        {
            return GetBetaBoltProof(boltProof.SelectedBoltProof);
        }

        /// <summary>
        /// The governing bolt value is the largest of the three beta values on the proof.
        /// </summary>
        private double GetBetaBoltProof(IBoltProofEOTA boltProof)
        {
            if (boltProof == null)
                return 9999.0;

            var s1 = boltProof.BetaNd_s;
            var s2 = boltProof.BetaVd_s;
            var s3 = boltProof.Sqrt_BetaNds2_BetaVds2;

            // E.g. s1 = 0.6, s2 = 0.8, s3 = 1.0 gives 1.0; a proof with s1 = 1.2 and s3 = 1.1
            // gives 1.2.
            return Math.Max(Math.Max(s1, s2), s3);
        }

        #endregion
    }
}
