/*
 * Builds the result-explorer tree for ICC rail calculations from the calculation service's
 * selected rail, selected bolt and bolt proof totals. GetNodes uses the base factory unless the
 * calculation is a bracket calculation; in that case it creates one selected results root and runs
 * AddNodes once for variant 0. AddNodes hangs a single-proof node under the root, or under a
 * numbered channel node when there are several variants. That single-proof node holds a rail
 * subtree and a bolts subtree. Each node's success flag is read from the matching proof, and the
 * utilisation values passed to BetaPercent fall back to 9999 when no governing proof exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.ResultExplorer.Factories
{
  internal class NodeFactoryIcc : AbstractNodeFactory
  {
    public NodeFactoryIcc()
    {
    }

    /// <summary>
    /// With variantionsCount 3 and variantIndex 1, an extra "2. Channel" node is inserted and
    /// becomes the parent; with a single variant the nodes go directly under root.
    /// </summary>
    protected override void AddNodes(NodeViewModel root, ICalculationService calculationService, int variantionsCount, int variantIndex)
    {
      IRail selectedRail = calculationService.SelectedRail;
      NodeViewModel parent = root;

      if (variantionsCount > 1)
      {
        var variantRoot = new NodeViewModel(variantIndex, $"{variantIndex + 1}. {Resources.GeneralResource.Channel}", DetailViewIDType.SummaryRailICC, selectedRail.Proof.IsSuccessful);
        root.Items.Add(variantRoot);
        parent = variantRoot;
      }

      // This node fails if either the rail proof or the bolt proof total fails.
      var singleProofRoot = new NodeViewModel(variantIndex, Resources.GeneralResource.SingleProof, DetailViewIDType.SeparateProofs, selectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful);
      parent.Items.Add(singleProofRoot);

      // The rail node is attached to singleProofRoot only further down, after its proof children
      // are built; occupancy is added to it later still, through the same reference.
      var rail = new NodeViewModel(variantIndex, Resources.GeneralResource.Channel, DetailViewIDType.SummaryRailICC, selectedRail.Proof.IsSuccessful);

      var railValidationGeometry = new NodeViewModel(variantIndex, Resources.GeneralResource.Geometry, DetailViewIDType.RailValidationGeometry, selectedRail.Proof.getAs<IRailProofICC>().ValidationProof.IsSuccessful);
      rail.Items.Add(railValidationGeometry);

      // Channel lip proofs are looked up by bolt diameter, so this node only exists when a bolt is
      // selected; without a lip total the node shows as successful.
      if (calculationService.SelectedBolt != null)
      {
        bool isChannelLipSuccessful = true;
        // Channellips
        var channelLip = selectedRail.Proof.getAs<IRailProofICC>().LocalFlexureOfLipsProofTotal;
        if (channelLip != null)
        {
          var channelLipBoltProof = channelLip.GetProofOfDiameter(calculationService.SelectedBolt.Geometry.Diameter);
          // The status stays failed until a governing proof is found below; then that proof's
          // own result decides it.
          isChannelLipSuccessful = false;
          // A negative index means no governing proof exists for this diameter, so the status
          // stays failed.
          var selectedChannelLipProofIndex = channelLip.GetMaxProofBoltIndex(calculationService.SelectedBolt.Geometry.Diameter);
          if (channelLipBoltProof != null && selectedChannelLipProofIndex >= 0)
          {
            isChannelLipSuccessful = channelLipBoltProof[selectedChannelLipProofIndex].IsSuccessful;
          }
        }

        var channelLips = new NodeViewModel(variantIndex, Resources.GeneralResource.ChannelLipFailure, DetailViewIDType.ChannelLipsICC, isChannelLipSuccessful);
        // The detail label repeats the same diameter lookup through GetBetaChannelLips to get the
        // governing beta.
        channelLips.Items.Add(new NodeViewModel($"{BetaPercent(GetBetaChannelLips(selectedRail.Proof.getAs<IRailProofICC>(), calculationService.SelectedBolt.Geometry.Diameter))} {Resources.GeneralResource.Details}", DetailViewIDType.ChannelLipsICCDetails, isChannelLipSuccessful));
        rail.Items.Add(channelLips);
      }

      // BendingResistance
      var bendingResistance = new NodeViewModel(variantIndex, Resources.GeneralResource.BendingFailure, DetailViewIDType.BendingResistanceICC, selectedRail.Proof.getAs<IRailProofICC>().BendingResistance.IsSuccessful);
      bendingResistance.Items.Add(new NodeViewModel(variantIndex, $"{BetaPercent(selectedRail.Proof.getAs<IRailProofICC>().BendingResistance.Beta)} {Resources.GeneralResource.Details}", DetailViewIDType.BendingResistanceDetailsICC, selectedRail.Proof.getAs<IRailProofICC>().BendingResistance.IsSuccessful));
      rail.Items.Add(bendingResistance);

      // The fire exposure branch appears only when the rail proof carries a fire total.
      if (selectedRail.Proof.getAs<IRailProofICC>().FireExposureRailProofTotal != null)
      {
        var fireExposurePoints = new NodeViewModel(
          variantIndex,
          Resources.GeneralResource.FireExposure,
          DetailViewIDType.SummaryFireExposure,
          selectedRail.Proof.getAs<IRailProofICC>().FireExposureRailProofTotal.IsSuccessful);
        fireExposurePoints.Items.Add(
          new NodeViewModel(
            variantIndex,
            Resources.GeneralResource.Details,
            DetailViewIDType.FireExposureDetails,
            selectedRail.Proof.getAs<IRailProofICC>().FireExposureRailProofTotal.IsSuccessful));

        // Per-screw children are listed only when the total has a selected proof; each entry's
        // index i is passed to its node, and an entry without a selected proof shows as failed.
        if (selectedRail.Proof.getAs<IRailProofICC>().FireExposureRailProofTotal.SelectedProof != null)
        {
          var fireExposureTotal = selectedRail.Proof.getAs<IRailProofICC>().FireExposureRailProofTotal;
          for (int i = 0; i < fireExposureTotal.ProofsPerLoad.Count; i++)
          {
            // Eigentlich sollte immer ein Nachweis vorhanden sein!
            var node = new NodeViewModel(
              variantIndex,
              $"{i + 1}. {Resources.GeneralResource.Screw}",
              DetailViewIDType.FireExposureWithIndex,
              fireExposureTotal.ProofsPerLoad[i].SelectedProof != null ? fireExposureTotal.ProofsPerLoad[i].SelectedProof.IsSuccessful : false,
              i);
            fireExposurePoints.Items.Add(node);
          }
        }
        rail.Items.Add(fireExposurePoints);
      }

      // Fatigue mirrors the fire branch: a summary, a details node, then one indexed node per load
      // entry.
      if (selectedRail.Proof.getAs<IRailProofICC>().FatigueLoadingRailProofTotal != null)
      {
        var fatigueLoadingPoints = new NodeViewModel(
          variantIndex,
          Resources.GeneralResource.FatigueLoading,
          DetailViewIDType.SummaryFatigueLoading,
          selectedRail.Proof.getAs<IRailProofICC>().FatigueLoadingRailProofTotal.IsSuccessful);
        fatigueLoadingPoints.Items.Add(
          new NodeViewModel(
            variantIndex,
            Resources.GeneralResource.Details,
            DetailViewIDType.FatigueLoadingDetails,
            selectedRail.Proof.getAs<IRailProofICC>().FatigueLoadingRailProofTotal.IsSuccessful));

        if (selectedRail.Proof.getAs<IRailProofICC>().FatigueLoadingRailProofTotal.SelectedProof != null)
        {
          var fatigueTotal = selectedRail.Proof.getAs<IRailProofICC>().FatigueLoadingRailProofTotal;
          for (int i = 0; i < fatigueTotal.ProofsPerLoad.Count; i++)
          {
            // Eigentlich sollte immer ein Nachweis vorhanden sein!
            var node = new NodeViewModel(
              variantIndex,
              $"{i + 1}. {Resources.GeneralResource.Screw}",
              DetailViewIDType.FatigueLoadingWithIndex,
              fatigueTotal.ProofsPerLoad[i].SelectedProof != null ? fatigueTotal.ProofsPerLoad[i].SelectedProof.IsSuccessful : false,
              i);
            fatigueLoadingPoints.Items.Add(node);
          }
        }
        rail.Items.Add(fatigueLoadingPoints);
      }

      // Anchor
      var anchorProofs = new AnchorNodeFactoryIcc().CreateViewModel(selectedRail, variantIndex);
      rail.Items.Add(anchorProofs);

      singleProofRoot.Items.Add(rail);

      // Rail Occupancy
      var railOccupancy = new NodeViewModel(variantIndex, Resources.GeneralResource.MaxOccupancy, DetailViewIDType.SummaryRailOccupancyICC, selectedRail.OccupancyRate.Where((p) => !p.IsSuccessful).Count().Equals(0));
      rail.Items.Add(railOccupancy);

      // Bolten
      var bolts = new NodeViewModel(variantIndex, Resources.GeneralResource.Screw, DetailViewIDType.SummaryBoltsICC, calculationService.BoltProofTotal.IsSuccessful);
      // The ICC view of the bolt total supplies both the summary beta and the per-load list below.
      var bpt = calculationService.BoltProofTotal.getAs<IBoltProofTotalICC>();
      bolts.Items.Add(new NodeViewModel(variantIndex, $"{BetaPercent(GetBetaBoltProof(bpt.SelectedBoltProof))} {Resources.GeneralResource.Details}", DetailViewIDType.BoltsICCDetails, calculationService.BoltProofTotal.IsSuccessful));

      // The per-bolt nodes are added only when a bolt is selected; each label starts with that
      // load's governing beta, and a missing proof yields 9999 and a failed status.
      if (calculationService.SelectedBolt != null)
      {
        for (int i = 0; i < bpt.BoltProofsPerLoad.Count; i++)
        {
          var proofs = bpt.BoltProofsPerLoad[i];
          var bolt = new NodeViewModel(variantIndex, $"{BetaPercent(GetBetaBoltProof(proofs.SelectedBoltProof))} {i + 1}. {Resources.GeneralResource.Screw}", DetailViewIDType.BoltProofsICCWithIndex, bpt.BoltProofsPerLoad[i].SelectedBoltProof != null ? bpt.BoltProofsPerLoad[i].SelectedBoltProof.IsSuccessful : false, i);
          bolts.Items.Add(bolt);
        }
      }

      singleProofRoot.Items.Add(bolts);
    }

    /// <summary>
    /// Non-bracket calculations go to the base implementation; bracket calculations return a
    /// one-element list whose root combines the rail and bolt success.
    /// </summary>
    public override List<IComposite> GetNodes(ICalculationService calculationService)
    {
      calculationService.ThrowIfNull(nameof(calculationService));
      if (!calculationService.IsBracketCalculation)
      {
        return base.GetNodes(calculationService);
      }

      var list = new List<IComposite>();

      var isAllSuccessful = calculationService.SelectedRail.Proof.IsSuccessful && calculationService.BoltProofTotal.IsSuccessful;

      var results = new NodeViewModel(Resources.GeneralResource.Results, DetailViewIDType.SummaryResults, isAllSuccessful);
      results.IsSelected = true;
      list.Add(results);

      // A count of 1 suppresses the extra channel level, so the proof nodes sit directly under the
      // results root.
      AddNodes(results, calculationService, 1, 0);
      return list;
    }

    /// <summary>
    /// Returns the beta of the governing lip proof for the diameter, or 9999 when there is no lip
    /// total or the governing index is negative.
    /// </summary>
    private double GetBetaChannelLips(IRailProofICC railProof, Linear boltDiameter)
    {
      // Channellips
      var channelLips = railProof.LocalFlexureOfLipsProofTotal;
      if (channelLips != null)
      {
        var channelLipsPerVariant = channelLips.GetProofOfDiameter(boltDiameter);
        var selectedIndex = channelLips.GetMaxProofBoltIndex(boltDiameter);
        if (selectedIndex >= 0)
        {
          return channelLipsPerVariant[selectedIndex].Beta;
        }
      }
      return 9999.0d;
    }

    /// <summary>
    /// The governing utilisation is the largest of the tension beta, the larger of the two shear
    /// betas and the interaction beta. For example, N 0.4, shear 0.7 and 0.5, and NV 0.6 give 0.7.
    /// A null proof gives 9999.
    /// </summary>
    private double GetBetaBoltProof(IBoltProofICC boltProof)
    {
      if (boltProof == null)
      {
        return 9999.0d;
      }

      double N = boltProof.BetaN_ss;
      double V = Math.Max(boltProof.BetaV_ss, boltProof.BetaV_ssM);
      double NV = boltProof.BetaNss2_BetaVss2;
      return Math.Max(Math.Max(N, V), NV);
    }
  }
}
