/*
 * Builds the result-explorer tree for ETA-D calculations out of NodeViewModel and
 * ProofDetailNodeViewModel objects, each carrying a proof status and, for detail nodes, a document
 * from the shared DocumentFactory. GetNodes handles bracket calculations itself: it creates one
 * selected root and calls AddNodes once, with a single variation at index 0. Other calculations go
 * to the base class, which may call AddNodes once per variant. AddNodes hangs a channel subtree
 * (CreateRailNode) and a bolt subtree (CreateBoltNode) under a "single proof" node. The channel
 * subtree is built from geometry, channel-lip, bending, fire-exposure, fatigue, anchor and
 * occupancy results. The beta helpers at the end reduce several utilisation values to one maximum,
 * or return 9999 when the data is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using Math = System.Math;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
	/// <summary>
	/// Node factory for ETA-D results, overriding AddNodes and GetNodes of AbstractNodeFactory. All
	/// status values come straight from the proof objects of the ICalculationService passed in. The
	/// factory keeps no per-calculation state between calls.
	/// </summary>
	internal class NodeFactoryEtaD : AbstractNodeFactory
	{
		/// <summary>
		/// One document factory per node factory, shared by every Create* method. Its Bolts,
		/// FireExposure and FatigueLoading members build the documents attached to detail nodes.
		/// </summary>
		private readonly DocumentFactory m_documentFactory = new DocumentFactory();

		#region Construction and Destruction ...................................

		public NodeFactoryEtaD() {}

		#endregion Construction and Destruction

		#region Method Implementation ..........................................

		/// <summary>
		/// Adds one variant's nodes to root. With more than one variation, it first adds a
		/// childless channel summary node numbered from one, so variantIndex 2 gives the label "3.
		/// " plus the channel text. It then adds the single-proof node, with the channel subtree
		/// before the bolt subtree. CreateBoltNode returns null when there is no selected bolt
		/// proof, and that result goes to TryAddSubItem as is.
		/// </summary>
		protected override void AddNodes(NodeViewModel root, ICalculationService calculationService, int variantionsCount, int variantIndex)
		{
			// The rail comes from the service-level SelectedRail, not from the variant at
			// variantIndex. variantIndex is used only for labels and node parameters here.
			IRail selectedRail = calculationService.SelectedRail;
			NodeViewModel nodeVar;

			if (variantionsCount > 1)
			{
				nodeVar = new NodeViewModel(variantIndex, $@"{variantIndex + 1}. {GeneralResource.Channel}", DetailViewIDType.SummaryRail, selectedRail.Proof.IsSuccessful);
				root.Items.Add(nodeVar);
			}

			// The single-proof status is true only when both the rail proof and the total bolt
			// proof succeed. For example, rail true and bolts false gives false.
			var single = new NodeViewModel(variantIndex, GeneralResource.SingleProof, DetailViewIDType.SeparateProofs, selectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful);
			TryAddSubItem(single, CreateRailNode(calculationService, selectedRail, variantIndex));
			TryAddSubItem(single, CreateBoltNode(calculationService, variantIndex));
			root.Items.Add(single);
		}

		/// <summary>
		/// Entry point that returns the top-level node list. The argument is checked with
		/// ThrowIfNull before any of its members is read.
		/// </summary>
		public override List<IComposite> GetNodes(ICalculationService calculationService)
		{
			calculationService.ThrowIfNull(nameof(calculationService));
			// Only bracket calculations are handled here. Any other calculation returns whatever
			// the base implementation builds.
			if (!calculationService.IsBracketCalculation)
				return base.GetNodes(calculationService);

			var nodes = new List<IComposite>();

			// Uses the same success rule as the single-proof node, so for bracket calculations the
			// Results root and the single-proof node always show the same status.
			var singleSuccess = calculationService.SelectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful;
			var root = new NodeViewModel(GeneralResource.Results, DetailViewIDType.SummaryResults, singleSuccess);
			root.IsSelected = true;
			nodes.Add(root);
			// A count of 1 skips the per-variant channel summary node, so the root has exactly one
			// child, the single-proof node.
			AddNodes(root, calculationService, 1, 0);

			return nodes;
		}

		/// <summary>
		/// Builds an older tree layout from plain NodeViewModel nodes, with no documents attached.
		/// The rail is read from CalculationVariations at variantIndex, and ElementAt throws if the
		/// index is out of range. Bolt data still comes from the service-level SelectedBolt and
		/// BoltProofTotal. Anchor children are built inline through CreateAnchorSubItems instead of
		/// AnchorNodeFactoryEtaD.
		/// </summary>
		[Obsolete]
		protected void AddNodes_Obsolete(NodeViewModel root, ICalculationService calculationService, int variantionsCount, int variantIndex)
		{
			ICalculationVariant calculationVariant = calculationService.CalculationVariations.ElementAt(variantIndex);
			IRail selectedRail = calculationVariant.SelectedRail;
			// A direct cast, so a rail proof that is not IRailProofETAD throws
			// InvalidCastException here.
			IRailProofETAD selectedRailProof = (IRailProofETAD)selectedRail.Proof;
			NodeViewModel nodeVar;

			if (variantionsCount > 1)
			{
				nodeVar = new NodeViewModel(variantIndex, $@"{variantIndex + 1}. {GeneralResource.Channel}", DetailViewIDType.SummaryRail, selectedRail.Proof.IsSuccessful);
				root.Items.Add(nodeVar);
			}

			var toplevelnode = new NodeViewModel(variantIndex, GeneralResource.SingleProof, DetailViewIDType.SeparateProofs, selectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful);
			// The single-proof node is attached to root before it gets children. Its bolt and
			// channel children are appended only at the end of the method.
			root.Items.Add(toplevelnode);

			var nodeRoot = new NodeViewModel(variantIndex, GeneralResource.Channel, DetailViewIDType.SummaryRail, selectedRail.Proof.IsSuccessful);

			var nodeValidationGeometryModel = new NodeViewModel(variantIndex, GeneralResource.Geometry, DetailViewIDType.RailValidationGeometry, selectedRailProof.ValidationProof.IsSuccessful);
			nodeRoot.Items.Add(nodeValidationGeometryModel);

			// Channel-lip results are stored per bolt diameter, so this node exists only when a
			// bolt is selected to supply that diameter.
			if (calculationService.SelectedBolt != null)
			{
				bool isProofLocalFlexureOfLipsSuccessful = true;
				var localFlexureOfLipsOfChannelProofTotal = selectedRailProof.LocalFlexureOfLipsProofTotal;
				if (localFlexureOfLipsOfChannelProofTotal != null)
				{
					var localFlexureOfLipsOfChannelProofOfDiameter = localFlexureOfLipsOfChannelProofTotal.GetProofOfDiameter(calculationService.SelectedBolt.Geometry.Diameter);
					// The status stays failed until a governing bolt is found below; then that
					// bolt's own result decides it.
					isProofLocalFlexureOfLipsSuccessful = false;
					// A negative index means no governing bolt was found for this diameter. The
					// lip status then stays false from the line above.
					var index = localFlexureOfLipsOfChannelProofTotal.GetMaxProofBoltIndex(calculationService.SelectedBolt.Geometry.Diameter);
					if (localFlexureOfLipsOfChannelProofOfDiameter != null && index >= 0)
						isProofLocalFlexureOfLipsSuccessful = localFlexureOfLipsOfChannelProofOfDiameter[index].IsSuccessful;
				}

				var nodeChannelLip = new NodeViewModel(variantIndex, GeneralResource.ChannelLipFailure, DetailViewIDType.ChannelLips, isProofLocalFlexureOfLipsSuccessful);
				nodeChannelLip.Items.Add(new NodeViewModel($"{BetaPercent(GetBetaChannelLips(selectedRailProof, calculationService.SelectedBolt.Geometry.Diameter))} {GeneralResource.Details}", DetailViewIDType.ChannelLipsDetails, isProofLocalFlexureOfLipsSuccessful));
				nodeRoot.Items.Add(nodeChannelLip);
			}

			var nodeBendingFailureModel = new NodeViewModel(variantIndex, GeneralResource.BendingFailure, DetailViewIDType.BendingResistance, selectedRailProof.BendingResistance.IsSuccessful);
			nodeBendingFailureModel.Items.Add(new NodeViewModel(variantIndex, $"{BetaPercent(selectedRailProof.BendingResistance.BetaM_flex)} {GeneralResource.Details}", DetailViewIDType.BendingResistanceDetails,
				selectedRailProof.BendingResistance.IsSuccessful));

			nodeRoot.Items.Add(nodeBendingFailureModel);

			if (selectedRailProof.FireExposureRailProofTotal != null)
			{
				var nodeFireExposureFailureModel = new NodeViewModel(variantIndex, GeneralResource.FireExposure, DetailViewIDType.SummaryFireExposure,
					selectedRailProof.FireExposureRailProofTotal.IsSuccessful);

				nodeFireExposureFailureModel.Items.Add(new NodeViewModel(variantIndex, GeneralResource.Details, DetailViewIDType.FireExposureDetails, selectedRailProof.FireExposureRailProofTotal.IsSuccessful));

				if (selectedRailProof.FireExposureRailProofTotal.SelectedProof != null)
				{
					var fireExpRailProofTotal = selectedRailProof.FireExposureRailProofTotal;
					// One child per load entry, labelled from one while the zero-based i is passed
					// as the parameter. An entry whose SelectedProof is null is shown as failed.
					for (var i = 0; i < fireExpRailProofTotal.ProofsPerLoad.Count; i++)
					{
						var screwNodeModel = new NodeViewModel(variantIndex, $@"{i + 1}. {GeneralResource.Screw}", DetailViewIDType.FireExposureWithIndex,
							fireExpRailProofTotal.ProofsPerLoad[i].SelectedProof == null ? false : fireExpRailProofTotal.ProofsPerLoad[i].SelectedProof.IsSuccessful, i);
						nodeFireExposureFailureModel.Items.Add(screwNodeModel);
					}
				}

				nodeRoot.Items.Add(nodeFireExposureFailureModel);
			}

			// Mirrors the fire-exposure block above for fatigue loading. The variable keeps the
			// fire-exposure name, but this node and its children hold fatigue results.
			if (selectedRailProof.FatigueLoadingRailProofTotal != null)
			{
				var nodeFireExposureFailureModel = new NodeViewModel(variantIndex, GeneralResource.FatigueLoading, DetailViewIDType.SummaryFatigueLoading,
					selectedRailProof.FatigueLoadingRailProofTotal.IsSuccessful);

				nodeFireExposureFailureModel.Items.Add(new NodeViewModel(variantIndex, GeneralResource.Details, DetailViewIDType.FatigueLoadingDetails, selectedRailProof.FatigueLoadingRailProofTotal.IsSuccessful));

				if (selectedRailProof.FatigueLoadingRailProofTotal.SelectedProof != null)
				{
					var fatigueLoadingRailProofTotal = selectedRailProof.FatigueLoadingRailProofTotal;
					for (var i = 0; i < fatigueLoadingRailProofTotal.ProofsPerLoad.Count; i++)
					{
						var screwNodeModel = new NodeViewModel(variantIndex, $@"{i + 1}. {GeneralResource.Screw}", DetailViewIDType.FatigueLoadingWithIndex,
							fatigueLoadingRailProofTotal.ProofsPerLoad[i].SelectedProof == null
								? false
								: fatigueLoadingRailProofTotal.ProofsPerLoad[i].SelectedProof.IsSuccessful, i);
						nodeFireExposureFailureModel.Items.Add(screwNodeModel);
					}
				}

				nodeRoot.Items.Add(nodeFireExposureFailureModel);
			}

			// The anchor summary status is the success of the most loaded anchor, taken from the
			// cast anchor proof total. The individual anchors below get their own statuses.
			var anchorsNodeModel = new NodeViewModel(variantIndex, GeneralResource.AnchorProofs, DetailViewIDType.SummaryAnchorProofs, ((IAnchorProofTotal<IAnchorMaxProofsETADTotal>)selectedRailProof.AnchorProofTotal).MaxLoadedAnchor.IsSuccessful);

			if (calculationService.SelectedRail != null)
			{
				for (int a = 0; a < selectedRail.Anchors.Count; a++)
				{
					// Each anchor is labelled by formatting GeneralResource.Anchor with the
					// one-based number, and gets its zero-based index as the parameter. Its proof
					// children are added by CreateAnchorSubItems.
					var anchorModel = new NodeViewModel(variantIndex, string.Format(GeneralResource.Anchor, a + 1), DetailViewIDType.AnchorProofsWithIndex,
						((IAnchorProofETAD)selectedRail.Anchors[a].Proof).MaxProofs.IsSuccessful, a);
					CreateAnchorSubItems(anchorModel, selectedRail.Anchors[a]);
					anchorsNodeModel.Items.Add(anchorModel);
				}
			}

			nodeRoot.Items.Add(anchorsNodeModel);

			// True when no occupancy entry fails, so an empty OccupancyRate also counts as
			// successful.
			var maxOccupancyNodeViewModel = new NodeViewModel(variantIndex, GeneralResource.MaxOccupancy, DetailViewIDType.SummaryRailOccupancy,
				selectedRail.OccupancyRate.Where(p => !p.IsSuccessful).Count().Equals(0));
			nodeRoot.Items.Add(maxOccupancyNodeViewModel);

			//Bolts
			var boltProofTotal = calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>();
			// Returning here leaves both nodeBolts and the channel node nodeRoot unattached. In
			// that case the single-proof node added above stays empty.
			if (boltProofTotal.SelectedBoltProof == null)
				return;

			var nodeBolts = new NodeViewModel(variantIndex, GeneralResource.Screw, DetailViewIDType.SummaryBolts, calculationService.BoltProofTotal.IsSuccessful);
			nodeBolts.Items.Add(new NodeViewModel(variantIndex, $"{BetaPercent(GetBetaBoltProof(boltProofTotal.SelectedBoltProof))} {GeneralResource.Details}", DetailViewIDType.BoltsDetails, calculationService.BoltProofTotal.IsSuccessful));

			if (calculationService.SelectedBolt != null)
			{
				for (int i = 0; i < boltProofTotal.BoltProofsPerLoad.Count; i++)
				{
					IBoltProofsPerLoadETAD boltProofPerLoad = boltProofTotal.BoltProofsPerLoad[i];
					// The label starts with the beta of that load's selected bolt proof.
					// GetBetaBoltProof yields 9999 when that proof is null, and the status is then
					// false.
					var nodeBolt = new NodeViewModel(variantIndex, $"{BetaPercent(GetBetaBoltProof(boltProofPerLoad))} {i + 1}. {GeneralResource.Screw}", DetailViewIDType.BoltProofsWithIndex,
						boltProofPerLoad.SelectedBoltProof != null ? boltProofPerLoad.SelectedBoltProof.IsSuccessful : false, i);
					nodeBolts.Items.Add(nodeBolt);
				}
			}

			// The bolts are appended before the channel here, which is the reverse of the order
			// AddNodes uses.
			toplevelnode.Items.Add(nodeBolts);
			toplevelnode.Items.Add(nodeRoot);
		}

		/// <summary>
		/// Builds the channel subtree in a fixed order: geometry, channel lips, bending, fire
		/// exposure, fatigue loading, anchors and occupancy. Every child gets nodeRoot.Parameter,
		/// so each detail view is addressed with the same parameter as the channel summary. Fire,
		/// fatigue and anchor children may come back null and are handed to TryAddSubItem as
		/// returned.
		/// </summary>
		private NodeViewModel CreateRailNode(ICalculationService calculationService, IRail selectedRail, int variantIndex)
		{
			// Direct cast. A rail proof of another type throws InvalidCastException before any
			// node is built.
			var railProof = (IRailProofETAD)selectedRail.Proof;
			var nodeRoot = new NodeViewModel(variantIndex, GeneralResource.Channel, DetailViewIDType.SummaryRail, selectedRail.Proof.IsSuccessful);

			var nodeGeometry = new ProofDetailNodeViewModel(GeneralResource.Geometry, DetailViewIDType.RailValidationGeometry, railProof.ValidationProof.IsSuccessful, nodeRoot.Parameter)
			{
				HeaderText = GeneralResource.GeometricConditionsOfChannel,
				Document = m_documentFactory.CreateGeometryDocument(railProof.ValidationProof)
			};
			TryAddSubItem(nodeRoot, nodeGeometry);

			// Built only when a bolt is selected, because both the lip status and the lip document
			// are looked up by that bolt's diameter.
			if (calculationService.SelectedBolt != null)
			{
				// The status defaults to true when there is no lip proof total at all, and to
				// false when there is one but no governing bolt index or no proof for this
				// diameter.
				bool isProofLocalFlexureOfLipsSuccessful = true;
				var localFlexureOfLipsOfChannelProofTotal = railProof.LocalFlexureOfLipsProofTotal;
				if (localFlexureOfLipsOfChannelProofTotal != null)
				{
					var localFlexureOfLipsOfChannelProofOfDiameter = localFlexureOfLipsOfChannelProofTotal.GetProofOfDiameter(calculationService.SelectedBolt.Geometry.Diameter);
					// The status stays failed until a governing bolt index is found, in which case
					// that bolt's own result decides the lip status.
					isProofLocalFlexureOfLipsSuccessful = false;
					var index = localFlexureOfLipsOfChannelProofTotal.GetMaxProofBoltIndex(calculationService.SelectedBolt.Geometry.Diameter);
					if (localFlexureOfLipsOfChannelProofOfDiameter != null && index >= 0)
						isProofLocalFlexureOfLipsSuccessful = localFlexureOfLipsOfChannelProofOfDiameter[index].IsSuccessful;
				}

				var nodeChannelLip = new NodeViewModel(variantIndex, GeneralResource.ChannelLipFailure, DetailViewIDType.ChannelLips, isProofLocalFlexureOfLipsSuccessful,nodeRoot.Parameter);
				// The detail text uses GetBetaChannelLips, which yields 9999 when the lip total is
				// missing. The document factory receives the same lip total, which may be null,
				// together with the bolt diameter.
				nodeChannelLip.Items.Add(new ProofDetailNodeViewModel
				{
					HeaderText = GeneralResource.ProofOfChannelLips,
					Text = $"{BetaPercent(GetBetaChannelLips(railProof, calculationService.SelectedBolt.Geometry.Diameter))} {GeneralResource.Details}",
					DetailViewID = DetailViewIDType.ChannelLipsDetails,
					Status = GetStatus(isProofLocalFlexureOfLipsSuccessful),
					Document = m_documentFactory.CreateLocalFlexureOfChannelLipsProofDocument(localFlexureOfLipsOfChannelProofTotal, calculationService.SelectedBolt.Geometry.Diameter),
					Parameter = nodeRoot.Parameter
				});
				TryAddSubItem(nodeRoot, nodeChannelLip);
			}

			// The bending node's label carries the flexural beta BetaM_flex of the bending
			// resistance proof. Its status matches that proof's success.
			var nodeBending = new NodeViewModel(GeneralResource.BendingFailure, DetailViewIDType.BendingResistance, railProof.BendingResistance.IsSuccessful, nodeRoot.Parameter);
			nodeBending.Items.Add(new ProofDetailNodeViewModel
			{
				HeaderText = GeneralResource.BendingResistanceProof,
				Text = $"{BetaPercent(railProof.BendingResistance.BetaM_flex)} {GeneralResource.Details}",
				DetailViewID = DetailViewIDType.BendingResistanceDetails,
				Status = GetStatus(railProof.BendingResistance.IsSuccessful),
				Document = m_documentFactory.CreateBendingResistanceProofDocument(railProof.BendingResistance),
				Parameter = nodeRoot.Parameter
			});
			TryAddSubItem(nodeRoot, nodeBending);

			// Fire exposure and fatigue are added only when their proof totals exist. Otherwise
			// the helpers return null.
			TryAddSubItem(nodeRoot, CreateFireExposureNode(calculationService, variantIndex, railProof, nodeRoot.Parameter));

			TryAddSubItem(nodeRoot, CreateFatigueLoadingNode(calculationService, variantIndex, railProof, nodeRoot.Parameter));

			// A new AnchorNodeFactoryEtaD is created on each call and builds the anchor subtree
			// for selectedRail.
			var anchorNodeFactory = new AnchorNodeFactoryEtaD();
			var nodeAnchor = anchorNodeFactory.CreateViewModel(selectedRail, variantIndex);
			TryAddSubItem(nodeRoot, nodeAnchor);

			// Same rule as in AddNodes_Obsolete: successful unless some occupancy entry reports
			// failure, and an empty list counts as success.
			var nodeOccupancy = new NodeViewModel(GeneralResource.MaxOccupancy, DetailViewIDType.SummaryRailOccupancy, selectedRail.OccupancyRate.Where(p => !p.IsSuccessful).Count().Equals(0), nodeRoot.Parameter);
			TryAddSubItem(nodeRoot, nodeOccupancy);

			return nodeRoot;
		}

		/// <summary>
		/// Builds the bolt subtree, or returns null when the total has no selected bolt proof. The
		/// summary node is created before that check, so it is discarded in the null case. Per-load
		/// nodes go under the detail node nodeBoltRoot, not directly under nodeBolts.
		/// </summary>
		private NodeViewModel CreateBoltNode(ICalculationService calculationService, int variantIndex)
		{
			var nodeBolts = new NodeViewModel(GeneralResource.Screw, DetailViewIDType.SummaryBolts, calculationService.BoltProofTotal.IsSuccessful, variantIndex);
			// getAs converts the service-level bolt proof total to the ETA-D interface whose
			// SelectedBoltProof and BoltProofsPerLoad are read below.
			var boltProofTotal = calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>();
			if (boltProofTotal.SelectedBoltProof == null)
				return null;

			// The summary detail uses the beta of the overall selected bolt proof. Its Parameter
			// is copied from the bolts summary node.
			var nodeBoltRoot = new ProofDetailNodeViewModel
			{
				HeaderText = GeneralResource.ScrewProof,
				Text = $"{BetaPercent(GetBetaBoltProof(boltProofTotal.SelectedBoltProof))} {GeneralResource.Details}",
				DetailViewID = DetailViewIDType.BoltsDetails,
				Status = GetStatus(calculationService.BoltProofTotal.IsSuccessful),
				Document = m_documentFactory.Bolts.CreateBoltsDetailsProofDocument(boltProofTotal),
				Parameter = nodeBolts.Parameter
			};
			nodeBolts.Items.Add(nodeBoltRoot);

			// Per-load bolt nodes are added only when a bolt is selected. Without one, the detail
			// node has no children.
			if (calculationService.SelectedBolt != null)
			{
				for (int i = 0; i < boltProofTotal.BoltProofsPerLoad.Count; i++)
				{
					var boltProofLoad = boltProofTotal.BoltProofsPerLoad[i];
					// The label and header number loads from one, the Parameter is the zero-based
					// index, and the document factory gets the same zero-based index. A load
					// without a selected proof shows beta 9999 and a failed status.
					var nodeBolt = new ProofDetailNodeViewModel
					{
						Text = $"{BetaPercent(GetBetaBoltProof(boltProofLoad))} {i + 1}. {GeneralResource.Screw}",
						DetailViewID = DetailViewIDType.BoltProofsWithIndex,
						HeaderText = $"{i + 1}. {GeneralResource.ScrewProof}",
						Status = GetStatus(boltProofLoad.SelectedBoltProof != null ? boltProofLoad.SelectedBoltProof.IsSuccessful : false),
						Document = m_documentFactory.Bolts.CreateBoltsProofDocument(boltProofLoad, i),
						Parameter = i
					};
					TryAddSubItem(nodeBoltRoot, nodeBolt);
				}
			}

			return nodeBolts;
		}

		/// <summary>
		/// Returns null when the rail proof has no fire-exposure total. The summary node gets
		/// children only when the total has a selected proof and a bolt is selected, because
		/// per-load proofs are looked up by bolt diameter. In that case a details node is added,
		/// and one node per load is added under it, not under the summary.
		/// </summary>
		private NodeViewModel CreateFireExposureNode(ICalculationService calculationService, int variantIndex, IRailProofETAD selectedRailProof, object parameter)
		{
			NodeViewModel nodeFireExposureRoot = null;
			if (selectedRailProof.FireExposureRailProofTotal != null)
			{
				nodeFireExposureRoot = new NodeViewModel(GeneralResource.FireExposure, DetailViewIDType.SummaryFireExposure,
					selectedRailProof.FireExposureRailProofTotal.IsSuccessful, parameter);

				var fireExpRailProofTotal = selectedRailProof.FireExposureRailProofTotal;
				if (fireExpRailProofTotal.SelectedProof != null && calculationService.SelectedBolt != null)
				{
					var nodeFireExposureDetails = new ProofDetailNodeViewModel
					{
						HeaderText = GeneralResource.FireExposure,
						Text = $@"{GeneralResource.Details}",
						DetailViewID = DetailViewIDType.FireExposureDetails,
						Status = GetStatus(selectedRailProof.FireExposureRailProofTotal.IsSuccessful),
						Document = m_documentFactory.FireExposure.CreateFireExposureDetailsDocument(fireExpRailProofTotal),
						Parameter = parameter
					};
					nodeFireExposureRoot.Items.Add(nodeFireExposureDetails);
					for (var i = 0; i < fireExpRailProofTotal.ProofsPerLoad.Count; i++)
					{
						// A load may have no proof for the selected diameter. The node then shows
						// a failed status, and the document factory still receives the null proof
						// with the index.
						IFireExposureRailProof proof = fireExpRailProofTotal.ProofsPerLoad[i].GetProofPerDiameter(calculationService.SelectedBolt.Geometry.Diameter);
						var scrwNode = new ProofDetailNodeViewModel
						{
							Text = $"{i + 1}. {GeneralResource.Screw}",
							DetailViewID = DetailViewIDType.FireExposureWithIndex,
							HeaderText = $"{i + 1}. {GeneralResource.FireExposure}",
							Status = GetStatus(proof != null ? proof.IsSuccessful : false),
							Document = m_documentFactory.FireExposure.CreateFireExposureDocument(proof, i),
							Parameter = i
						};
						TryAddSubItem(nodeFireExposureDetails, scrwNode);
					}
				}
			}

			return nodeFireExposureRoot;
		}

		/// <summary>
		/// Same structure as CreateFireExposureNode for fatigue loading: null without a fatigue
		/// total, and a childless summary unless a selected proof and a selected bolt both exist.
		/// When both exist, per-load nodes are looked up by bolt diameter and placed under a
		/// details node.
		/// </summary>
		private NodeViewModel CreateFatigueLoadingNode(ICalculationService calculationService, int variantIndex, IRailProofETAD selectedRailProof, object parameter)
		{
			NodeViewModel nodeFatigueLoadingRoot = null;
			if (selectedRailProof.FatigueLoadingRailProofTotal != null)
			{
				nodeFatigueLoadingRoot = new NodeViewModel(GeneralResource.FatigueLoading, DetailViewIDType.SummaryFatigueLoading,
					selectedRailProof.FatigueLoadingRailProofTotal.IsSuccessful, parameter);

				var fatigueLoadingRailProofTotal = selectedRailProof.FatigueLoadingRailProofTotal;
				if (fatigueLoadingRailProofTotal.SelectedProof != null && calculationService.SelectedBolt != null)
				{
					var nodeFatigueLoadingDetails = new ProofDetailNodeViewModel
					{
						HeaderText = GeneralResource.FatigueLoading,
						Text = $@"{GeneralResource.Details}",
						DetailViewID = DetailViewIDType.FatigueLoadingDetails,
						Status = GetStatus(selectedRailProof.FatigueLoadingRailProofTotal.IsSuccessful),
						Document = m_documentFactory.FatigueLoading.CreateFatigueLoadingDetailsDocument(fatigueLoadingRailProofTotal),
						Parameter = parameter
					};
					nodeFatigueLoadingRoot.Items.Add(nodeFatigueLoadingDetails);
					for (var i = 0; i < fatigueLoadingRailProofTotal.ProofsPerLoad.Count; i++)
					{
						// As with fire exposure, a missing proof for this diameter gives a failed
						// status and a null proof passed on to the document factory.
						IFatigueLoadingRailProof proof = fatigueLoadingRailProofTotal.ProofsPerLoad[i].GetProofPerDiameter(calculationService.SelectedBolt.Geometry.Diameter);
						var scrwNode = new ProofDetailNodeViewModel
						{
							Text = $"{i + 1}. {GeneralResource.Screw}",
							DetailViewID = DetailViewIDType.FatigueLoadingWithIndex,
							HeaderText = $"{i + 1}. {GeneralResource.FatigueLoading}",
							Status = GetStatus(proof != null ? proof.IsSuccessful : false),
							Document = m_documentFactory.FatigueLoading.CreateFatigueLoadingDocument(proof, i),
							Parameter = i
						};
						TryAddSubItem(nodeFatigueLoadingDetails, scrwNode);
					}
				}
			}

			return nodeFatigueLoadingRoot;
		}

		/// <summary>
		/// Adds one child to anchorNode for each non-null component of the anchor's MaxProofs. Each
		/// label starts with the beta as formatted by BetaPercent, followed by the component code
		/// and a description. Each status comes from LessThan1 of that beta. Afterwards the child
		/// with the largest beta, parsed back from its label, is flagged with IsMax.
		/// </summary>
		private void CreateAnchorSubItems(NodeViewModel anchorNode, IAnchor anchor)
		{
			NodeViewModel proof;
			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.N_cp != null)
			{
				var d_beta_N_cp = ((IAnchorProofETAD)anchor.Proof).MaxProofs.N_cp.Beta_N_cp;
				proof = new NodeViewModel($"{BetaPercent(d_beta_N_cp)} {"N_cp"} - {GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction}", DetailViewIDType.AnchorProof_N_cp, LessThan1(d_beta_N_cp), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.N_sc != null)
			{
				var d_beta_N_sc = ((IAnchorProofETAD)anchor.Proof).MaxProofs.N_sc.Beta_N_sc;
				proof = new NodeViewModel($"{BetaPercent(d_beta_N_sc)} {"N_sc"} - {GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor}",
					DetailViewIDType.AnchorProof_N_sc, LessThan1(d_beta_N_sc), anchorNode.Parameter);

				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.N_c != null)
			{
				var db_beta_N_c = ((IAnchorProofETAD)anchor.Proof).MaxProofs.N_c.Beta_N_c;
				proof = new NodeViewModel($"{BetaPercent(db_beta_N_c)} {"N_c"} - {GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteExcavation}",
					DetailViewIDType.AnchorProof_N_c, LessThan1(db_beta_N_c), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.V_cp != null)
			{
				var d_beta_V_cp = ((IAnchorProofETAD)anchor.Proof).MaxProofs.V_cp.Beta_V_cp;
				proof = new NodeViewModel($"{BetaPercent(d_beta_V_cp)} {"V_cp"} - {GeneralResource.ConcreteCollapse + " - " + GeneralResource.ReverseConcreteExcavation}", DetailViewIDType.AnchorProof_V_cp,
					LessThan1(d_beta_V_cp), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.V_sc != null)
			{
				var db_beta_V_sc = ((IAnchorProofETAD)anchor.Proof).MaxProofs.V_sc.Beta_V_sc;
				proof = new NodeViewModel($"{BetaPercent(db_beta_V_sc)} {"V_sc"} - {GeneralResource.SteelCollapse + " - " + GeneralResource.ConnectionRailAnchor}",
					DetailViewIDType.AnchorProof_V_sc, LessThan1(db_beta_V_sc), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.V_c != null)
			{
				var d_beta_V_c = ((IAnchorProofETAD)anchor.Proof).MaxProofs.V_c.Beta_V_c;
				// With supplementary reinforcement present, the V_c node's status is fixed to
				// eStatus.Warning instead of being derived from its beta. The label stays the same
				// in both branches.
				if (((IAnchorProofETAD)anchor.Proof).MaxProofs.SupplementaryReinforcement == null)
					proof = new NodeViewModel($"{BetaPercent(d_beta_V_c)} {"V_c"} - {GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer}", DetailViewIDType.AnchorProof_V_c,
						LessThan1(d_beta_V_c), anchorNode.Parameter);
				else
					proof = new NodeViewModel($"{BetaPercent(d_beta_V_c)} {"V_c"} - {GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer}", DetailViewIDType.AnchorProof_V_c,
						eStatus.Warning, anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vcp_Interaction != null)
			{
				// The interaction beta is the smaller of its two interaction forms. For example,
				// 0.92 and 0.88 give 0.88.
				var d_beta_inter_Nc_Vcp = Math.Min(((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15,
					((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2);
				proof = new NodeViewModel($"{BetaPercent(d_beta_inter_Nc_Vcp)} {"N_c + V_cp"} - {GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ReverseConcreteExcavation}",
					DetailViewIDType.AnchorProof_Nc_Vcp_Interaction, LessThan1(d_beta_inter_Nc_Vcp), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vc_Interaction != null)
			{
				var d_beta_inter_Nc_Vc = Math.Min(((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15,
					((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2);
				// As with V_c, supplementary reinforcement forces a Warning status on this
				// interaction node regardless of its beta.
				if (((IAnchorProofETAD)anchor.Proof).MaxProofs.SupplementaryReinforcement == null)
					proof = new NodeViewModel($"{BetaPercent(d_beta_inter_Nc_Vc)} {"N_c + V_c"} - {GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ConcreteChamfer}",
						DetailViewIDType.AnchorProof_Nc_Vc_Interaction, LessThan1(d_beta_inter_Nc_Vc), anchorNode.Parameter);
				else
					proof = new NodeViewModel($"{BetaPercent(d_beta_inter_Nc_Vc)} {"N_c + V_c"} - {GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ConcreteChamfer}",
						DetailViewIDType.AnchorProof_Nc_Vc_Interaction, eStatus.Warning, anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.Nsc_Vsc_Interaction != null)
			{
				var d_beta_inter_Nsc_Vsc = ((IAnchorProofETAD)anchor.Proof).MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2;
				proof = new NodeViewModel($"{BetaPercent(d_beta_inter_Nsc_Vsc)} {"Nsc + Vsc"} - {GeneralResource.Interaction + " " + GeneralResource.ConnectionRailAnchor}",
					DetailViewIDType.AnchorProof_Nsc_Vsc_Interaction, LessThan1(d_beta_inter_Nsc_Vsc), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.V_c_90 != null)
			{
				var d_beta_V_c_90 = ((IAnchorProofETAD)anchor.Proof).MaxProofs.V_c_90.Beta_V_c;
				proof = new NodeViewModel($"{BetaPercent(d_beta_V_c_90)} {"V_c_90"} - {GeneralResource.ConcreteCollapse + " - " + GeneralResource.ConcreteChamfer}", DetailViewIDType.AnchorProof_V_c_90,
					LessThan1(d_beta_V_c_90), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vc90_Interaction != null)
			{
				var d_beta_inter_Nc_Vc90 = Math.Min(((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15,
					((IAnchorProofETAD)anchor.Proof).MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2);
				proof = new NodeViewModel($"{BetaPercent(d_beta_inter_Nc_Vc90)} {"N_c + V_c_90"} - {GeneralResource.Interaction + " " + GeneralResource.ConcreteExcavation + " - " + GeneralResource.ConcreteChamfer}",
					DetailViewIDType.AnchorProof_Nc_Vc90_Interaction, LessThan1(d_beta_inter_Nc_Vc90), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.N_fi_a != null)
			{
				var d_beta_N_fi_a = ((IAnchorProofETAD)anchor.Proof).MaxProofs.N_fi_a.BetaNRd_fi_a;
				proof = new NodeViewModel($"{BetaPercent(d_beta_N_fi_a)} {"NRd_fi_a"} - {GeneralResource.TensionLoad}", DetailViewIDType.AnchorProof_N_fi_a,
					LessThan1(d_beta_N_fi_a), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.V_fi_a != null)
			{
				var d_beta_V_fi_a = ((IAnchorProofETAD)anchor.Proof).MaxProofs.V_fi_a.BetaVRd_fi_a;
				proof = new NodeViewModel($"{BetaPercent(d_beta_V_fi_a)} {"VRd_fi_a"} - {GeneralResource.LateralTensionLoad}", DetailViewIDType.AnchorProof_V_fi_a,
					LessThan1(d_beta_V_fi_a), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.N_V_fi_a_Interaction != null)
			{
				var d_beta_inter_N_V_fi_a = ((IAnchorProofETAD)anchor.Proof).MaxProofs.N_V_fi_a_Interaction.BetaNdfia2_BetaVdfia2;
				proof = new NodeViewModel($"{BetaPercent(d_beta_inter_N_V_fi_a)} {"Ndfia2 +Vdfia2"} - {GeneralResource.Interaction}",
					DetailViewIDType.AnchorProof_N_V_fi_a_Interaction, LessThan1(d_beta_inter_N_V_fi_a), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.DeltaN != null)
			{
				var d_beta_DeltaN_Rd_a = ((IAnchorProofETAD)anchor.Proof).MaxProofs.DeltaN.BetaDeltaNRd_a;
				proof = new NodeViewModel($"{BetaPercent(d_beta_DeltaN_Rd_a)} {"DeltaNRd"} - {GeneralResource.FatigueLoading}", DetailViewIDType.AnchorProof_DeltaN,
					LessThan1(d_beta_DeltaN_Rd_a), anchorNode.Parameter);
				anchorNode.Items.Add(proof);
			}

			// Only an ETA-type reinforcement adds a V_re node, and only a CEN-type reinforcement
			// adds an A node below. The is test guarantees the following as cast is non-null.
			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementETAD)
			{
				var supplReinf = ((IAnchorProofETAD)anchor.Proof).MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementETAD;
				if (supplReinf != null)
				{
					var db_beta_Vre = supplReinf.Beta;
					proof = new NodeViewModel($"{BetaPercent(db_beta_Vre)} {"V_re"} - {GeneralResource.ETAReinforcement}", DetailViewIDType.AnchorProof_V_re, LessThan1(db_beta_Vre),
						anchorNode.Parameter);
					anchorNode.Items.Add(proof);
				}
			}

			if (((IAnchorProofETAD)anchor.Proof).MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCEN)
			{
				var supplReinf = ((IAnchorProofETAD)anchor.Proof).MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
				if (supplReinf != null)
				{
					var db_beta_A = supplReinf.Beta;
					proof = new NodeViewModel($"{BetaPercent(db_beta_A)} {"A"} - {GeneralResource.CENReinforcement}", DetailViewIDType.AnchorProof_A, LessThan1(db_beta_A),
						anchorNode.Parameter);
					anchorNode.Items.Add(proof);
				}
			}

			// The maximum search starts at -1, so the first node with a non-negative payload
			// always becomes the candidate.
			INode maxElement = null;
			var beta = -1;
			foreach (INode node in anchorNode.Items)
			{
				int payload = int.MaxValue;
				// Reads the text from index 1 up to the first percent sign; for example, a percent
				// sign at index 6 yields characters 1 to 5. A failed parse counts as
				// double.MaxValue. A label without a percent sign makes Substring throw
				// ArgumentOutOfRangeException. TryParse uses the current culture.
				if (!double.TryParse(node.Text.Substring(1, node.Text.IndexOf('%') - 1), out var dBeta))
					dBeta = double.MaxValue;

				// Non-finite and unparseable values become int.MaxValue. Any other value is capped
				// at int.MaxValue and rounded by Convert.ToInt32 to the nearest integer, with ties
				// going to even, so 84.5 gives 84 and 85.5 gives 86.
				if (double.IsInfinity(dBeta) || double.IsNaN(dBeta))
					payload = int.MaxValue;
				else
					payload = Convert.ToInt32(System.Math.Min(dBeta, int.MaxValue));
				// A strict comparison, so among nodes with equal payloads the first one keeps the
				// flag.
				if (payload > beta)
				{
					beta = payload;
					maxElement = node;
				}
			}

			// With no children nothing is flagged. Otherwise the node is found again by its
			// position in Items and marked with IsMax.
			if (maxElement != null)
				((NodeViewModel)(anchorNode.Items[anchorNode.Items.IndexOf((IComposite)maxElement)])).IsMax = true;
		}

		#endregion Method Implementation

		#region Service Implementation .........................................

		#region Service Channel

		/// <summary>
		/// Returns the largest of the three lip betas, tension, shear and their interaction, for
		/// the given diameter. Each beta is taken at its own governing bolt index. For example,
		/// tension 0.6 at bolt 0, shear 0.8 at bolt 2 and interaction 0.7 give 0.8. It returns 9999
		/// when there is no lip total or any index is negative.
		/// </summary>
		private double GetBetaChannelLips(IRailProofETAD railProof, Linear boltDiameter)
		{
			if (railProof.LocalFlexureOfLipsProofTotal == null)
				return 9999d;

			int index_Nsl = railProof.LocalFlexureOfLipsProofTotal.GetMaxBeta_Nsl_BoltIndex(boltDiameter);
			int index_Vsl = railProof.LocalFlexureOfLipsProofTotal.GetMaxBeta_Vsl_BoltIndex(boltDiameter);
			int index_Nsl_Vsl = railProof.LocalFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(boltDiameter);

			if (index_Nsl < 0 || index_Vsl < 0 || index_Nsl_Vsl < 0)
				return 9999d;

			var loca_flexureOfLipsOfChannelProofOfDiameter = railProof.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(boltDiameter);
			var beta_Nsl = loca_flexureOfLipsOfChannelProofOfDiameter[index_Nsl].BetaNRd_s_l;
			var beta_Vsl = loca_flexureOfLipsOfChannelProofOfDiameter[index_Vsl].BetaVRd_s_l;
			var betaInter_Nsl_Vsl = loca_flexureOfLipsOfChannelProofOfDiameter[index_Nsl_Vsl].inter_s_l;

			return System.Math.Max(System.Math.Max(beta_Nsl, beta_Vsl), betaInter_Nsl_Vsl);
		}

		#endregion Service Channel

		#region Service Bolt

		/// <summary>
		/// Forwards the load's selected proof. A null selected proof reaches the null check of the
		/// other overload and yields 9999.
		/// </summary>
		private double GetBetaBoltProof(IBoltProofsPerLoadETAD boltProof)
		{
			return GetBetaBoltProof(boltProof.SelectedBoltProof);
		}

		/// <summary>
		/// Returns the largest of the tension beta, the shear beta and the interaction beta, or
		/// 9999 for a null proof. For example, 0.4, 0.9 and 0.85 give 0.9.
		/// </summary>
		private double GetBetaBoltProof(IBoltProofETAD boltProof)
		{
			if (boltProof == null)
				return 9999d;

			var beta_Nd = boltProof.BetaNd_s;
			var beta_Vd = boltProof.BetaVd_s;
			var beta_N_V = boltProof.BetaNds2_BetaVds2;
			return System.Math.Max(System.Math.Max(beta_Nd, beta_Vd), beta_N_V);
		}

		#endregion Service Bolt

		#endregion Service Implementation
	}
}
