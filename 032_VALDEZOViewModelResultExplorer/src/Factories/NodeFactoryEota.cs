/*
 * Builds the result-explorer tree of view-model nodes for EOTA calculations. For bracket
 * calculations, GetNodes creates one selected results root and fills it through AddNodes, which
 * adds a proof node holding a channel subtree (CreateRailNode) and a screw subtree
 * (CreateBoltNode); other calculations go to the base factory. Every node's pass or fail status is
 * read from the proof objects of the calculation service, and the governing beta shown in detail
 * texts comes from the GetBeta helpers. A single DocumentFactory instance produces the documents
 * attached to the detail nodes.
 */
namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SellaVia.Measurement;
	using VALDEZO.Contracts;
	using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota;
	using VALDEZO.ViewModel.ResultExplorer.Resources;
	using FentaVan.Extensions;

	internal class NodeFactoryEota : AbstractNodeFactory
	{
		/// <summary>
		/// Shared by every node this instance creates; the protected constructor lets a derived
		/// factory pass in its own DocumentFactory instead of a new one.
		/// </summary>
		private readonly DocumentFactory m_documentFactory;

		public NodeFactoryEota()
		{
			m_documentFactory = new DocumentFactory();
		}

		protected NodeFactoryEota(DocumentFactory documentFactory)
		{
			m_documentFactory = documentFactory;
		}

		protected override void AddNodes(NodeViewModel root, ICalculationService calculationService, int variantionsCount, int variantIndex)
		{
			IRail selectedRail = calculationService.SelectedRail;

			// The numbered channel summary node appears only when there are several variations; it
			// gets no children here, and the proof node below is added to the root beside it. For
			// example, variantIndex 2 gives the label "3. " followed by the channel text.
			if (variantionsCount > 1)
			{
				NodeViewModel nodeRail = new NodeViewModel(variantIndex, string.Format("{0}. {1}", variantIndex + 1, GeneralResource.Channel), DetailViewIDType.SummaryRailEOTA, selectedRail.Proof.IsSuccessful);
				root.Items.Add(nodeRail);
			}

			// The proof node fails when either the channel proof or the combined screw proof
			// fails.
			NodeViewModel node = new NodeViewModel(variantIndex, GeneralResource.SingleProof, DetailViewIDType.SeparateProofs, selectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful);

			TryAddSubItem(node, CreateRailNode(calculationService, selectedRail, variantIndex));
			TryAddSubItem(node, CreateBoltNode(calculationService, variantIndex));

			root.Items.Add(node);
		}

		public override List<IComposite> GetNodes(ICalculationService calculationService)
		{
			calculationService.ThrowIfNull("calculationService");

			// Only bracket calculations get the custom tree built below.
			if (calculationService.IsBracketCalculation == false)
			{
				return base.GetNodes(calculationService);
			}

			List<IComposite> nodes = new List<IComposite>();

			// The root status uses the same rule as the proof node in AddNodes: both the channel
			// and the screw proof must succeed.
			bool isOverallProofSuccessful = calculationService.SelectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful;

			NodeViewModel result = new NodeViewModel(GeneralResource.Results, DetailViewIDType.SummaryResults, isOverallProofSuccessful);

			result.IsSelected = true;
			nodes.Add(result);

			// A count of 1 with index 0 means AddNodes skips the numbered channel summary node.
			AddNodes(result, calculationService, 1, 0);

			return nodes;
		}

		private NodeViewModel CreateRailNode(ICalculationService calculationService, IRail selectedRail, int variantIndex)
		{
			// The explicit cast requires the rail proof to be the EOTA kind; any other proof type
			// throws InvalidCastException here.
			var selectedRailProof = (IRailProofEOTA)selectedRail.Proof;

			NodeViewModel node = new NodeViewModel(variantIndex, GeneralResource.Channel, DetailViewIDType.SummaryRail, selectedRail.Proof.IsSuccessful);

			// Sub-nodes reuse the channel node's Parameter, so their detail views are linked to
			// the same value as their parent.
			ProofDetailNodeViewModel geometrySubNode = new ProofDetailNodeViewModel(GeneralResource.Geometry, DetailViewIDType.RailValidationGeometry, selectedRailProof.ValidationProof.IsSuccessful, node.Parameter);
			geometrySubNode.HeaderText = GeneralResource.GeometricConditionsOfChannel;
			geometrySubNode.Document = m_documentFactory.CreateGeometryDocument(selectedRailProof.ValidationProof);

			TryAddSubItem(node, geometrySubNode);

			// Channel lip proofs are looked up by screw diameter, so this branch needs a selected
			// screw.
			if (calculationService.SelectedBolt != null)
			{
				// With no local flexure proof total, the lips count as successful.
				bool channelLipsSuccessful = true;
				ILocalFlexureOfLipsProofTotalEOTA localFlexProof = selectedRailProof.LocalFlexureOfLipsProofTotal;
				if (localFlexProof != null)
				{
					IList<ILocalFlexureOfLipsBoltProofEOTA> channelLipPorofs = localFlexProof.GetProofOfDiameter(calculationService.SelectedBolt.Geometry.Diameter);
					// The status stays failed until a governing proof is found below.
					channelLipsSuccessful = false;
					int maxChannelLipsIndex = localFlexProof.GetMaxProofBoltIndex(calculationService.SelectedBolt.Geometry.Diameter);
					if (channelLipPorofs != null && maxChannelLipsIndex >= 0)
					{
						// This overrides the initial value only when a governing proof exists;
						// otherwise the node stays marked failed.
						channelLipsSuccessful = channelLipPorofs[maxChannelLipsIndex].IsSuccessful;
					}
				}
				NodeViewModel channelLipsNode = new NodeViewModel(variantIndex, GeneralResource.ChannelLipFailure, DetailViewIDType.ChannelLipsEota, channelLipsSuccessful, node.Parameter);
				// The detail text starts with the governing beta, which GetBetaChannelLips finds
				// through the same diameter and index lookup used for the status above.
				channelLipsNode.Items.Add(new ProofDetailNodeViewModel
				{
					HeaderText = GeneralResource.ProofOfChannelLips,
					Text = string.Format("{0} {1}", BetaPercent(GetBetaChannelLips(selectedRailProof, calculationService.SelectedBolt.Geometry.Diameter)), GeneralResource.Details),
					DetailViewID = DetailViewIDType.ChannelLipsDetails,
					Status = GetStatus(channelLipsSuccessful),
					Document = m_documentFactory.CreateLocalFlexureOfChannelLipsProofDocument(localFlexProof, calculationService.SelectedBolt.Geometry.Diameter),
					Parameter = node.Parameter
				});
				TryAddSubItem(node, channelLipsNode);
			}

			// The bending node's detail text uses BetaM_flex from the bending resistance proof.
			NodeViewModel bendingTitle = new NodeViewModel(GeneralResource.BendingFailure, DetailViewIDType.BendingResistanceEota, selectedRailProof.BendingResistance.IsSuccessful, node.Parameter);
			bendingTitle.Items.Add(new ProofDetailNodeViewModel
			{
				HeaderText = GeneralResource.BendingResistanceProof,
				Text = string.Format("{0} {1}", BetaPercent(selectedRailProof.BendingResistance.BetaM_flex), GeneralResource.Details),
				DetailViewID = DetailViewIDType.BendingResistanceEota,
				Status = GetStatus(selectedRailProof.BendingResistance.IsSuccessful),
				Document = m_documentFactory.CreateBendingResistanceProofDocument(selectedRailProof.BendingResistance),
				Parameter = node.Parameter,
			});
			TryAddSubItem(node, bendingTitle);

			// The fire exposure subtree is built only when the rail proof has a fire exposure
			// total.
			if (selectedRailProof.FireExposureRailProofTotal != null)
			{
				ProofDetailNodeViewModel fireExposureNode = new ProofDetailNodeViewModel(GeneralResource.FireExposure, DetailViewIDType.SummaryFireExposure, selectedRailProof.FireExposureRailProofTotal.IsSuccessful, node.Parameter);
				fireExposureNode.Document = m_documentFactory.CreateMockDocument();
				fireExposureNode.Items.Add(new ProofDetailNodeViewModel(GeneralResource.Details, DetailViewIDType.FireExposureDetails, selectedRailProof.FireExposureRailProofTotal.IsSuccessful, node.Parameter)
				{
					Document = m_documentFactory.CreateMockDocument(),
				});
				// Per-load nodes are added only when the total has a selected proof. Each one
				// fails when its own load has no selected proof, and its Parameter is the load
				// index i, not the channel node's Parameter.
				if (selectedRailProof.FireExposureRailProofTotal.SelectedProof != null)
				{
					IFireExposureRailProofTotal fireExposureProof = selectedRailProof.FireExposureRailProofTotal;
					for (int i = 0; i < fireExposureProof.ProofsPerLoad.Count; i++)
					{
						// Labels count from one, so load index 0 is shown as "1. " followed by the
						// screw text.
						ProofDetailNodeViewModel fireExposureSubNode = new ProofDetailNodeViewModel(
							$"{i + 1}. {GeneralResource.Screw}",
							DetailViewIDType.FireExposureWithIndex,
							fireExposureProof.ProofsPerLoad[i].SelectedProof != null ? fireExposureProof.ProofsPerLoad[i].SelectedProof.IsSuccessful : false,
							i)
						{
							Document = m_documentFactory.CreateMockDocument()
						};

						TryAddSubItem(fireExposureNode, fireExposureSubNode);
					}
				}

				node.Items.Add(fireExposureNode);
			}

			// The fatigue subtree follows the same pattern as fire exposure: a summary node, a
			// details node, and one indexed node per load.
			if (selectedRailProof.FatigueLoadingRailProofTotal != null)
			{
				ProofDetailNodeViewModel fatigueLoadingNode = new ProofDetailNodeViewModel(GeneralResource.FatigueLoading, DetailViewIDType.SummaryFatigueLoading, selectedRailProof.FatigueLoadingRailProofTotal.IsSuccessful, node.Parameter);
				fatigueLoadingNode.Document = m_documentFactory.CreateMockDocument();

				fatigueLoadingNode.Items.Add(new ProofDetailNodeViewModel(GeneralResource.Details, DetailViewIDType.FatigueLoadingDetails, selectedRailProof.FatigueLoadingRailProofTotal.IsSuccessful, node.Parameter)
				{
					Document = m_documentFactory.CreateMockDocument(),
				});
				if (selectedRailProof.FatigueLoadingRailProofTotal.SelectedProof != null)
				{
					IFatigueLoadingRailProofTotal fatigueProof = selectedRailProof.FatigueLoadingRailProofTotal;
					for (int i = 0; i < fatigueProof.ProofsPerLoad.Count; i++)
					{
						ProofDetailNodeViewModel fatigueLoadingSubNode = new ProofDetailNodeViewModel(
							$"{i + 1}. {GeneralResource.Screw}",
							DetailViewIDType.FatigueLoadingWithIndex,
							fatigueProof.ProofsPerLoad[i].SelectedProof != null ? fatigueProof.ProofsPerLoad[i].SelectedProof.IsSuccessful : false,
							i)
						{
							Document = m_documentFactory.CreateMockDocument()
						};

						TryAddSubItem(fatigueLoadingNode, fatigueLoadingSubNode);
					}
				}

				TryAddSubItem(node, fatigueLoadingNode);
			}

			// The anchor subtree comes from a separate factory created for each call.
			NodeViewModel anchors = new AnchorNodeFactoryEota().CreateViewModel(selectedRail, variantIndex);

			TryAddSubItem(node, anchors);

			// Occupancy passes only when no entry in OccupancyRate fails, so an empty list counts
			// as passed.
			NodeViewModel occupancysNode = new NodeViewModel(GeneralResource.MaxOccupancy, DetailViewIDType.SummaryRailOccupancyEota, selectedRail.OccupancyRate.Where(p => p.IsSuccessful == false).Count().Equals(0), node.Parameter);
			TryAddSubItem(node, occupancysNode);

			return node;
		}

		/// <summary>
		/// Returns null when the EOTA screw total has no selected screw proof; otherwise it returns
		/// the screw node with a details node and, when a screw is selected, one numbered node per
		/// load under that details node.
		/// </summary>
		private NodeViewModel CreateBoltNode(ICalculationService calculationService, int variantIndex)
		{
			// The node is built before the null check, but it is returned only when a selected
			// screw proof exists.
			NodeViewModel boltUltimateLimitState = new NodeViewModel(GeneralResource.Screw, DetailViewIDType.SummaryBoltsEota, calculationService.BoltProofTotal.IsSuccessful, variantIndex);

			// The service's screw proof total is converted to its EOTA form, which exposes the
			// selected proof and the per-load proofs.
			var boltProofTotal = calculationService.BoltProofTotal.getAs<IBoltProofTotalEOTA>();
			if (boltProofTotal.SelectedBoltProof == null)
			{
				return null;
			}

			ProofDetailNodeViewModel boltUltimateLimitStateDetails = new ProofDetailNodeViewModel
			{
				HeaderText = GeneralResource.ScrewProof,
				Text = string.Format("{0} {1}", BetaPercent(GetBetaBoltProof(boltProofTotal.SelectedBoltProof)), GeneralResource.Details),
				DetailViewID = DetailViewIDType.BoltsDetails,
				Status = GetStatus(calculationService.BoltProofTotal.IsSuccessful),
				Document = m_documentFactory.Bolts.CreateBoltsDetailsProofDocument(boltProofTotal),
				Parameter = boltUltimateLimitState.Parameter,
			};
			boltUltimateLimitState.Items.Add(boltUltimateLimitStateDetails);

			if (calculationService.SelectedBolt != null)
			{
				// Each load gets its own node whose Parameter is the load index, and its status is
				// failed when that load has no selected screw proof.
				for (int i = 0; i < boltProofTotal.BoltProofsPerLoad.Count; i++)
				{
					IBoltProofsPerLoadEOTA perLoad = boltProofTotal.BoltProofsPerLoad[i];
					ProofDetailNodeViewModel rootNodeProofs = new ProofDetailNodeViewModel
					{
						HeaderText = string.Format("{0}. {1}", i + 1, GeneralResource.ScrewProof),
						Text = string.Format("{0} {1}. {2}", BetaPercent(GetBetaBoltProof(perLoad)), i + 1, GeneralResource.Screw),
						DetailViewID = DetailViewIDType.BoltProofsWithIndex,
						Status = GetStatus(perLoad.SelectedBoltProof != null ? perLoad.SelectedBoltProof.IsSuccessful : false),
						Document = m_documentFactory.Bolts.CreateBoltsProofDocument(perLoad, i),
						Parameter = i,
					};

					TryAddSubItem(boltUltimateLimitStateDetails, rootNodeProofs);
				}
			}

			return boltUltimateLimitState;
		}

		/// <summary>
		/// Returns the beta of the governing lip proof for the given diameter, or 9999 when there
		/// is no local flexure total or no governing index.
		/// </summary>
		private double GetBetaChannelLips(IRailProofEOTA railProof, Linear boltDiameter)
		{
			ILocalFlexureOfLipsProofTotalEOTA localFlexProof = railProof.LocalFlexureOfLipsProofTotal;
			if (localFlexProof != null)
			{
				IList<ILocalFlexureOfLipsBoltProofEOTA> beta = localFlexProof.GetProofOfDiameter(boltDiameter);
				int maxBetaIdx = localFlexProof.GetMaxProofBoltIndex(boltDiameter);
				if (maxBetaIdx >= 0)
				{
					return beta[maxBetaIdx].Beta;
				}
			}

			return 9999;
		}

		/// <summary>
		/// Unwraps the load's selected screw proof; when that is null, the other overload returns
		/// 9999.
		/// </summary>
		private double GetBetaBoltProof(IBoltProofsPerLoadEOTA boltProof)
		{
			return GetBetaBoltProof(boltProof.SelectedBoltProof);
		}

		/// <summary>
		/// The governing value is the largest of the three betas. For example, with BetaNd_s 0.4,
		/// BetaVd_s 0.7 and Sqrt_BetaNds2_BetaVds2 0.8, the result is 0.8. A null proof gives 9999.
		/// </summary>
		private double GetBetaBoltProof(IBoltProofEOTA boltProof)
		{
			if (boltProof == null)
			{
				return 9999;
			}

			double betaNds = boltProof.BetaNd_s;
			double betaVds = boltProof.BetaVd_s;
			double betaShear = boltProof.Sqrt_BetaNds2_BetaVds2;

			return Math.Max(Math.Max(betaNds, betaVds), betaShear);
		}
	}
}
