using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer;
using VALDEZO.ViewModel.ResultExplorer.Factories;
using Xunit;
using Stub = VALDEZO.Tests.Calculation.FamilyAnchorAndBoltProofTests.Stub;

namespace VALDEZO.Tests.ResultExplorer
{
    /// <summary>
    /// Result explorer: 032's node factory builds the tree of a calculated ICC position, and
    /// every node carries what 057's PageConverter reads to pick its page. PageConverter is a WPF
    /// IValueConverter and the page view models are WPF view models, so neither loads here; 004's
    /// anchor proof documents need WPF too, so the anchors carry no single proofs.
    /// </summary>
    public class ResultTreeTests
    {
        /// <summary>The page view model PageConverter builds for each DetailViewID of an ICC tree.</summary>
        private static readonly Dictionary<DetailViewIDType, string> s_pages = new Dictionary<DetailViewIDType, string>
        {
            [DetailViewIDType.SummaryResults] = nameof(SummaryResultsViewModel),
            [DetailViewIDType.SeparateProofs] = nameof(SeparateProofsViewModel),
            [DetailViewIDType.SummaryRailICC] = nameof(SummaryRailICCViewModel),
            [DetailViewIDType.RailValidationGeometry] = nameof(RailValidationGeometryViewModels),
            [DetailViewIDType.ChannelLipsICC] = nameof(SummaryChannelLipsICCViewModel),
            [DetailViewIDType.ChannelLipsICCDetails] = nameof(ChannelLipsICCViewModels),
            [DetailViewIDType.BendingResistanceICC] = nameof(SummaryBendingResistanceICCViewModel),
            [DetailViewIDType.BendingResistanceDetailsICC] = nameof(BendingResistanceICCViewModels),
            [DetailViewIDType.SummaryAnchorProofsICC] = nameof(SummaryAnchorProofsICCViewModel),
            [DetailViewIDType.AnchorProofsWithIndexICC] = nameof(AnchorProofsWithIndexICCViewModel),
            [DetailViewIDType.SummaryRailOccupancyICC] = nameof(SummaryRailOccupancyICCViewModel),
            [DetailViewIDType.SummaryBoltsICC] = nameof(SummaryBoltsViewModelICC),
            [DetailViewIDType.BoltsICCDetails] = nameof(BoltsViewModelICC),
            [DetailViewIDType.BoltProofsICCWithIndex] = nameof(BoltProofsICCWithIndexViewModel),
        };

        private static IEnumerable<NodeViewModel> all(IEnumerable<IComposite> nodes) =>
            nodes.Cast<NodeViewModel>().SelectMany(n => new[] { n }.Concat(all(n.Items)));

        [Fact]
        public void IccPosition_LipNodeFailsWhenTheSelectedDiameterHasNoLipProof()
        {
            // 041's lip proof total of a run whose proofs were made for other diameters: asked for
            // the selected M10 bolt it gives an empty list and no governing index.
            var lips = (ILocalFlexureOfLipsProofTotalICC)Activator.CreateInstance(
                typeof(VALDEZO.Calculation.ICC.Factories.CalculationICCFactory).Assembly.GetType("VALDEZO.Calculation.ICC.LocalFlexureOfLipsProofTotal", true));
            IRailProofICC railProof = null;
            railProof = Stub.Of<IRailProofICC>(("IsSuccessful", true), ("getAs", (Func<MethodInfo, object>)(m => railProof)),
                ("ValidationProof", Stub.Of<IRailValidationProof>(("IsSuccessful", true))), ("LocalFlexureOfLipsProofTotal", lips),
                ("BendingResistance", Stub.Of<IBendingResistanceChannelProofICC>(("IsSuccessful", true))),
                ("AnchorProofTotal", Stub.Of<IAnchorProofTotalICC>(("MaxLoadedAnchor", Stub.Of<IAnchorMaxProofsICCTotal>(("IsSuccessful", true))))));
            var rail = Stub.Of<IRail>(("Proof", railProof), ("OccupancyRate", new List<IRailOccupancyRate>()), ("Anchors", new List<IAnchor>()));
            var bolt = Stub.Of<IBolt>(("Geometry", Stub.Of<IBoltGeometry>(("Diameter", Linear.Create(10, Linear.mm)))));
            IBoltProofTotalICC total = null;
            total = Stub.Of<IBoltProofTotalICC>(("IsSuccessful", true), ("getAs", (Func<MethodInfo, object>)(m => total)), ("BoltProofsPerLoad", new List<IBoltProofsPerLoadICC>()));
            var variant = Stub.Of<ICalculationVariant>(("SelectedRail", rail), ("BoltProofTotal", total));
            var calculation = Stub.Of<ICalculationService>(("CalculationVariations", new List<ICalculationVariant> { variant }),
                ("SelectedRail", rail), ("SelectedBolt", bolt), ("BoltProofTotal", total));

            var lipNode = all(new NodeFactoryIcc().GetNodes(calculation)).Single(n => n.DetailViewID == DetailViewIDType.ChannelLipsICC);

            // No lip proof was made for this diameter, so the node must not show it as passed.
            Assert.Equal("Error.ico", lipNode.StatusImageSource.Split('/').Last());
        }

        [Fact]
        public void IccPosition_ResultTreeHasANodePerProofWithItsPage()
        {
            // The proofs of an ICC position as stand-ins (041's ICC proofs read ProgramProperties,
            // which needs WPF): a rail with three anchors that carry no single proofs, and a bolt
            // whose first load passes and whose second finds no bolt.
            IRailProofICC railProof = null;
            railProof = Stub.Of<IRailProofICC>(("IsSuccessful", true), ("getAs", (Func<MethodInfo, object>)(m => railProof)),
                ("ValidationProof", Stub.Of<IRailValidationProof>(("IsSuccessful", true))),
                ("BendingResistance", Stub.Of<IBendingResistanceChannelProofICC>(("IsSuccessful", true), ("Beta", 0.5))),
                ("AnchorProofTotal", Stub.Of<IAnchorProofTotalICC>(("MaxLoadedAnchor", Stub.Of<IAnchorMaxProofsICCTotal>(("IsSuccessful", true))))));
            var anchorProof = Stub.Of<IAnchorProofICC>(("MaxProofs", Stub.Of<IAnchorMaxProofsICC>(("IsSuccessful", true))));
            var rail = Stub.Of<IRail>(("Proof", railProof), ("OccupancyRate", new List<IRailOccupancyRate>()),
                ("Anchors", new[] { 25.0, 150, 275 }.Select((x, i) => Stub.Of<IAnchor>(("Index", i), ("x", Linear.Create(x, Linear.mm)), ("Proof", anchorProof))).ToList()));
            var bolt = Stub.Of<IBolt>(("Name", "HS 28/15 M10x40"), ("Geometry", Stub.Of<IBoltGeometry>(("Diameter", Linear.Create(10, Linear.mm)))));
            var boltProof = Stub.Of<IBoltProofICC>(("IsSuccessful", true), ("BetaN_ss", 0.29), ("BetaV_ss", 0.66));
            IBoltProofTotalICC total = null;
            total = Stub.Of<IBoltProofTotalICC>(("IsSuccessful", false), ("SelectedBoltProof", boltProof), ("getAs", (Func<MethodInfo, object>)(m => total)),
                ("BoltProofsPerLoad", new List<IBoltProofsPerLoadICC> { Stub.Of<IBoltProofsPerLoadICC>(("SelectedBoltProof", boltProof)), Stub.Of<IBoltProofsPerLoadICC>() }));

            var variant = Stub.Of<ICalculationVariant>(("SelectedRail", rail), ("BoltProofTotal", total));
            var calculation = Stub.Of<ICalculationService>(("CalculationVariations", new List<ICalculationVariant> { variant }),
                ("SelectedRail", rail), ("SelectedBolt", bolt), ("BoltProofTotal", total));

            var tree = new NodeFactoryIcc().GetNodes(calculation);

            // Results (selected first) > single proofs > the channel and the bolts.
            var results = Assert.IsType<NodeViewModel>(Assert.Single(tree));
            Assert.Equal(DetailViewIDType.SummaryResults, results.DetailViewID);
            Assert.True(results.IsSelected);
            var single = Assert.IsType<NodeViewModel>(Assert.Single(results.Items));
            Assert.Equal(DetailViewIDType.SeparateProofs, single.DetailViewID);
            var nodes = all(tree).ToList();

            // One node per bolt load, indexed by the load (a boxed Int32, as PageConverter unboxes
            // it), with the load's status.
            var boltNodes = nodes.Where(n => n.DetailViewID == DetailViewIDType.BoltProofsICCWithIndex).ToList();
            Assert.Equal(new object[] { 0, 1 }, boltNodes.Select(n => n.Parameter));
            Assert.Equal(new[] { "OK.ico", "Error.ico" }, boltNodes.Select(n => n.StatusImageSource.Split('/').Last()));
            // One node per anchor, indexed by the anchor.
            Assert.Equal(new object[] { 0, 1, 2 }, nodes.Where(n => n.DetailViewID == DetailViewIDType.AnchorProofsWithIndexICC).Select(n => n.Parameter));
            // One node per rail and bolt proof summary and its details.
            foreach (var id in s_pages.Keys.Except(new[] { DetailViewIDType.BoltProofsICCWithIndex, DetailViewIDType.AnchorProofsWithIndexICC }))
                Assert.Contains(nodes, n => n.DetailViewID == id);

            // Every node opens a page of its own: none falls back to the default page.
            Assert.All(nodes, n => Assert.True(s_pages.ContainsKey(n.DetailViewID), $"{n.Text}: {n.DetailViewID} has no page"));
        }
    }
}
