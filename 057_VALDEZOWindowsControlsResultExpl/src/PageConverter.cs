/*
 * Picks the detail page to show for a selected result-tree node by turning the node into a view
 * model through a WPF value converter. Convert first hands back the proof-detail object that a
 * ProofDetailNodeViewModel already holds. For other nodes it walks an if/else chain on the node's
 * DetailViewID and builds a new view model of the matching type. Most branches copy the node's
 * RailLocationIndex, and the indexed pages also unbox the node's Parameter into an index property.
 * A value that is not an INode, or an ID the chain does not list, gets a DefaultPageViewModel,
 * while any exception during the lookup makes it return null. ConvertBack throws, so the converter
 * only supports the source-to-target direction.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Windows.Data;
using VALDEZO.Windows.Controls.ResultExplorer;
using VALDEZO.ViewModel.ResultExplorer;

#endregion // Using Directives

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    /// <summary>
    /// Has no fields, so the result of a conversion depends only on the value passed in and never
    /// on earlier calls.
    /// </summary>
    public class PageConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Invoked by the binding whenever the bound node changes. targetType, parameter and
        /// culture are ignored. Example: a node with DetailViewID SummaryBolts and
        /// RailLocationIndex 2 yields a new SummaryBoltsViewModel whose RailLocationIndex is 2.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // The whole lookup sits in one try block. A failing cast, property access or
            // constructor therefore ends in the null return at the bottom instead of an exception
            // leaving Convert. The binding target then receives null rather than the default page.
            try
            {
                // A null value fails this pattern match as well, so null takes the outer else and
                // gets the default page.
                if(value is INode nodeViewModel)
                {
                    // This check runs before any DetailViewID test, so a proof-detail node's
                    // DetailViewID never chooses its page.
                    if(nodeViewModel is ProofDetailNodeViewModel proofDetailNodeViewModel)
                    {
                        // Returns the object the node already holds rather than a new one, so this
                        // is the only branch whose result can carry state between conversions. If
                        // ProofDetails is null, null is what the binding gets.
                        return proofDetailNodeViewModel.ProofDetails;
                    }
                    // From here the first matching ID returns at once. Every other branch
                    // constructs a fresh view model, so reselecting the same node gives a new
                    // instance each time.
                    if(nodeViewModel.DetailViewID == DetailViewIDType.None)
                    {
                        // None leads to the same page type as an unlisted ID or a non-node value.
                        return new DefaultPageViewModel();
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryResults)
                    {
                        // This summary is built without a rail index, so RailLocationIndex keeps
                        // whatever default the view model gives it. The SummaryRail branch below
                        // uses the same type with the index copied.
                        return new SummaryResultsViewModel();
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SeparateProofs)
                    {
                        // Most branches follow the same steps: construct, copy RailLocationIndex
                        // from the node, then return. Which rail the page refers to comes only
                        // from this copied value.
                        var resultsViewModel = new SeparateProofsViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRail)
                    {
                        // Same view model type as the SummaryResults branch; here the node's rail
                        // index is set as well.
                        var resultsViewModel = new SummaryResultsViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRailEOTA)
                    {
                        // Each norm variant of the rail summary (EOTA, ICC, DIBt) has its own view
                        // model type, selected by its own ID.
                        var resultsViewModel = new SummaryRailEotaViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRailICC)
                    {
                        var resultsViewModel = new SummaryRailICCViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRailDIBt)
                    {
                        var resultsViewModel = new SummaryRailDIBtViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.RailValidationGeometry)
                    {
                        // Geometry validation page, also tied to the node's rail index.
                        var resultsViewModel = new RailValidationGeometryViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryBolts)
                    {
                        // The bolt summaries and the bolt detail pages below come in plain, EOTA,
                        // DIBt and ICC variants, one view model type per ID.
                        var resultsViewModel = new SummaryBoltsViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                     
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryBoltsEota)
                    {
                        var resultsViewModel = new SummaryBoltsEotaViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryBoltsDIBt)
                    {
                        var resultsViewModel = new SummaryBoltsDIBtViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryBoltsICC)
                    {
                        var resultsViewModel = new SummaryBoltsViewModelICC();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BoltsDetails)
                    {
                        var resultsViewModel = new BoltsViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                     }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BoltsDIBtDetails)
                    {
                        var resultsViewModel = new BoltsDIBtViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BoltsICCDetails)
                    {
                        var resultsViewModel = new BoltsViewModelICC();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BoltProofsWithIndex)//设计3-25 设计请求详细结果界面里的螺栓验算
                    {
                        var resultsViewModel = new BoltProofsWithIndexViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // Parameter is typed object, and this cast unboxes it. The cast works only
                        // when Parameter holds a boxed Int32. A null Parameter, or one holding
                        // another type such as a boxed long 3, throws, and the catch turns the
                        // whole conversion into null.
                        resultsViewModel.AnchorIndex = (Int32)nodeViewModel.Parameter;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BoltProofsDIBtWithIndex)//DIBt设计3-25 设计请求详细结果界面里的螺栓验算
                    {
                        var resultsViewModel = new BoltProofsDIBtWithIndexViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // Unlike the two neighbouring bolt-proof branches, this one stores
                        // Parameter in BoltIndex rather than AnchorIndex. The same Int32 unboxing
                        // rule applies.
                        resultsViewModel.BoltIndex = (Int32)nodeViewModel.Parameter;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BoltProofsICCWithIndex)//设计3-25 设计请求详细结果界面里的螺栓验算
                    {
                        var resultsViewModel = new BoltProofsICCWithIndexViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // Same unboxing rule; the value goes to AnchorIndex.
                        resultsViewModel.AnchorIndex = (Int32)nodeViewModel.Parameter;
                        
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ChannelLips)
                    {
                        // The channel lip pages follow the same construct-and-copy steps as the
                        // bolt pages.
                        var resultsViewModel = new SummaryChannelLipsViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ChannelLipsEota)
                    {
                        var resultsViewModel = new SummaryChannelLipsEotaViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ChannelLipsICC)
                    {
                        var resultsViewModel = new SummaryChannelLipsICCViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ChannelLips2)
                    {
                        // ChannelLips2 has a view model type of its own, separate from the
                        // ChannelLips summary above.
                        var resultsViewModel = new SummaryChannelLipsViewModel2();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ChannelLipsDetails)
                    {
                        var resultsViewModel = new ChannelLipsViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ChannelLipsICCDetails)
                    {
                        var resultsViewModel = new ChannelLipsICCViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BendingResistance)
                    {
                        // Bending resistance summaries come in plain, EOTA and ICC forms, and the
                        // detail pages come in plain and ICC forms.
                        var resultsViewModel = new SummaryBendingResistanceViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BendingResistanceEota)
                    {
                        var resultsViewModel = new SummaryBendingResistanceEotaViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BendingResistanceICC)
                    {
                        var resultsViewModel = new SummaryBendingResistanceICCViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BendingResistanceDetails)
                    {
                        var resultsViewModel = new BendingResistanceViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.BendingResistanceDetailsICC)
                    {
                        var resultsViewModel = new BendingResistanceICCViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryAnchorProofs)
                    {
                        // Anchor proof summaries only need the rail index. The indexed ICC page
                        // below also needs Parameter.
                        var resultsViewModel = new SummaryAnchorProofsViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryAnchorProofsEota)
                    {
                        var resultsViewModel = new SummaryAnchorProofsEotaViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryAnchorProofsICC)
                    {
                        var resultsViewModel = new SummaryAnchorProofsICCViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.AnchorProofsWithIndexICC)
                    {
                        var resultsViewModel = new AnchorProofsWithIndexICCViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // Parameter must again hold a boxed Int32, or the conversion ends in null.
                        resultsViewModel.AnchorIndex = (Int32)nodeViewModel.Parameter;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_V_fi_a ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_cp ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_V_fi_a_Interaction ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_V_cp ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_c ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_V_c_90 ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_fi_a ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_V_sc ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_V_c ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_DeltaN ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_Nc_Vc90_Interaction ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_Nc_Vcp_Interaction ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_Nc_Vc_Interaction ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_A ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_A_Interaction ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_V_re ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_V_re_Interaction ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_N_sc ||
                            nodeViewModel.DetailViewID == DetailViewIDType.AnchorProof_Nsc_Vsc_Interaction)//设计3-25 设计请求详细结果界面里的锚杆验算
                    {
                        // One view model type serves all nineteen anchor proof IDs tested above.
                        // They share RailLocationIndex and AnchorIndex handling and differ only in
                        // the ID recorded next.
                        var resultsViewModel = new AnchorMaximumProofViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        resultsViewModel.AnchorIndex = (Int32)nodeViewModel.Parameter;
                        // Passing the matched ID on is what lets a single
                        // AnchorMaximumProofViewModel type stand for nineteen different proofs.
                        // Without it, two nodes on the same rail and anchor would produce view
                        // models with identical settings.
                        resultsViewModel.DetailViewType = nodeViewModel.DetailViewID;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryFireExposure)
                    {
                        // Fire exposure has a summary page, a detail page and an indexed page, and
                        // fatigue loading below uses the same three-level layout.
                        var resultsViewModel = new SummaryFireExposureViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.FireExposureDetails)
                    {
                        var resultsViewModel = new FireExposureViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.FireExposureWithIndex)//设计3-25 设计请求详细结果界面里的螺栓火灾验算
                    {
                        var resultsViewModel = new FireExposureWithIndexViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // The indexed fire exposure page keeps Parameter in BoltIndex; a non-Int32
                        // Parameter makes the conversion return null.
                        resultsViewModel.BoltIndex = (Int32)nodeViewModel.Parameter;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryFatigueLoading)
                    {
                        var resultsViewModel = new SummaryFatigueLoadingViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;


                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.FatigueLoadingDetails)
                    {
                        // Fatigue detail page, tied only to the rail index.
                        var resultsViewModel = new FatigueLoadingViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;


                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.FatigueLoadingWithIndex)//设计3-25 设计请求详细结果界面里的螺栓疲劳验算
                    {
                        var resultsViewModel = new FatigueLoadingWithIndexViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // Parameter becomes BoltIndex, under the same unboxing rule as the other
                        // indexed branches.
                        resultsViewModel.BoltIndex = (Int32)nodeViewModel.Parameter;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ProofPoints)
                    {
                        // Proof point list for the rail. The indexed branch below adds which proof
                        // point to show.
                        var resultsViewModel = new RailProofPointsViewModels();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;

                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.ProofPointsWithIndex)
                    {
                        var resultsViewModel = new RailProofPointsWithIndexViewModel();
                        resultsViewModel.RailLocationIndex = nodeViewModel.RailLocationIndex;
                        // Parameter is stored in ProofPointsIndex rather than an anchor or bolt
                        // index.
                        resultsViewModel.ProofPointsIndex = (Int32)nodeViewModel.Parameter;
                        return resultsViewModel;
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRailOccupancy)
                    {
                        // The three occupancy summaries are created without copying
                        // RailLocationIndex, unlike the other rail-based summary branches.
                        return new SummaryRailOccupancyViewModel();
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRailOccupancyEota)
                    {
                        return new SummaryRailOccupancyEotaViewModel();
                    }
                    else if(nodeViewModel.DetailViewID == DetailViewIDType.SummaryRailOccupancyICC)
                    {
                        return new SummaryRailOccupancyICCViewModel();
                    }
                    else
                        return new DefaultPageViewModel();
                }
                else
                {
                    // Reached for null and for any value that is not an INode.
                    return new DefaultPageViewModel();
                }
            }
            catch(Exception)
            {
            }

            // Reached only after the catch has swallowed an exception, because every path inside
            // the try returns.
            return null;
        }

        /// <summary>
        /// Called only when a binding pushes a value from the target back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            // A binding that writes back through this converter hits this exception, so it is
            // meant for one-way use only.
            throw new NotImplementedException();
        }
        #endregion
    }
}
