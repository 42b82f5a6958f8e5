/*
 * Builds the result-overview page for the occupancy of the selected rail. On construction it reads
 * the rate list of the selected rail from the calculation service once. It turns each rate into
 * one chart point per proof type, with the load shift dx in the rail linear unit as the x value
 * and a beta utilization as the y value. The status properties do not use those snapshot lists:
 * they query the same service again on every read, check each beta against
 * ProgramProperties.MaxStressUtilization, and pick an OK, Empty, warning or error icon.
 * Description and axis properties supply the labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// View model for one summary page. It holds seventeen parallel point lists, one per proof
    /// type, plus a matching label property and status property for each proof type. The chart
    /// binds a data list to its description and status.
    /// </summary>
    public class SummaryRailOccupancyViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Points for the overall rail occupancy, taken from the Beta property that every
        /// IRailOccupancyRate exposes, so this list needs no cast.
        /// </summary>
        private readonly List<RailOccupancyDataViewModel> m_occupancyProofData;
        /// <summary>
        /// This list and the ones below each hold one beta component per rate. They are filled in
        /// the same loop pass as m_occupancyProofData, so index i in every list refers to the same
        /// rate and the same dx.
        /// </summary>
        private readonly List<RailOccupancyDataViewModel> m_NcProofData;
        private readonly List<RailOccupancyDataViewModel> m_NcpProofData;
        private readonly List<RailOccupancyDataViewModel> m_NscProofData;
        private readonly List<RailOccupancyDataViewModel> m_VcProofData;
        private readonly List<RailOccupancyDataViewModel> m_VcpProofData;
        private readonly List<RailOccupancyDataViewModel> m_VscProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nc_Vcp_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nc_Vc_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nsc_Vsc_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_Vc90ProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nc_Vc90_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_N_fi_aProofData;
        private readonly List<RailOccupancyDataViewModel> m_V_fi_aProofData;
        private readonly List<RailOccupancyDataViewModel> m_N_V_fi_a_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_DeltaNProofData;
        private readonly List<RailOccupancyDataViewModel> m_SupplementaryReinforcementProofData;

        /// <summary>
        /// Unit symbol used both to convert lengths to numbers and to label them. It is set only in
        /// the constructor, so it stays null when no measurement service is registered.
        /// </summary>
        private readonly string m_railLinearUnit;

        /// <summary>
        /// Field initializers run before the constructor body, so both services are already
        /// resolved, or null, by the time GetProofData runs.
        /// </summary>
        private readonly ICalculationService m_calculationService = ApplicationServices.getService<ICalculationService>();
        private readonly IMeasurementService m_measurementService = ApplicationServices.getService<IMeasurementService>();

        /// <summary>
        /// The order of the steps matters. The unit symbol must be set and the lists must exist
        /// before GetProofData, because GetProofData converts every dx with m_railLinearUnit and
        /// adds to every list.
        /// </summary>
        public SummaryRailOccupancyViewModel()
        {
            // Without a measurement service the unit symbol is left null.
            if (m_measurementService != null)
            {
                m_railLinearUnit = m_measurementService.RailLinearUnit.Symbol;
            }

            // The lists are created here, not filled lazily. The public data properties therefore
            // never return null, even when GetProofData adds nothing.
            m_occupancyProofData = new List<RailOccupancyDataViewModel>();
            m_NcProofData = new List<RailOccupancyDataViewModel>();
            m_NcpProofData = new List<RailOccupancyDataViewModel>();
            m_NscProofData = new List<RailOccupancyDataViewModel>();
            m_VcProofData = new List<RailOccupancyDataViewModel>();
            m_VcpProofData = new List<RailOccupancyDataViewModel>();
            m_VscProofData = new List<RailOccupancyDataViewModel>();
            m_Nc_Vcp_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_Nc_Vc_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_Nsc_Vsc_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_Vc90ProofData = new List<RailOccupancyDataViewModel>();
            m_Nc_Vc90_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_N_fi_aProofData = new List<RailOccupancyDataViewModel>();
            m_V_fi_aProofData = new List<RailOccupancyDataViewModel>();
            m_N_V_fi_a_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_DeltaNProofData = new List<RailOccupancyDataViewModel>();
            m_SupplementaryReinforcementProofData = new List<RailOccupancyDataViewModel>();

            // This is the only call that fills the data lists. They are not refreshed later if the
            // selected rail or its results change.
            GetProofData();
        }

        /// <summary>
        /// Copies the selected rail's rates into the seventeen point lists in one pass. Each rate
        /// yields exactly one point in every list, all sharing the same Dx and DxUnit and differing
        /// only in which beta becomes Occupancy. If the service is missing, nothing is added and
        /// RailLength is not set. If the rail has no rates, every list stays empty.
        /// </summary>
        private void GetProofData()
        {
            // This guard covers only construction. The status properties below read
            // m_calculationService without such a check.
            if (m_calculationService != null)
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                // The rail length is converted to the same unit as the dx values, so the x-axis
                // range and the points share one scale.
                RailLength = m_calculationService.SelectedRail.Properties.Length.get_Value(m_railLinearUnit);

                // ToList makes a List so the List.ForEach method is available. The rates are
                // visited in list order, which becomes the order of the points in every series.
                occupancyRates.ToList().ForEach(p =>
                                                    {
                                                        // The overall Beta comes from the base interface and
                                                        // is read for every rate.
                                                        m_occupancyProofData.Add(new RailOccupancyDataViewModel
                                                                                     {
                                                                                         Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                         DxUnit = m_railLinearUnit,
                                                                                         Occupancy = p.Beta
                                                                                     });

                                                        // From here on each rate is cast explicitly to
                                                        // IRailOccupancyRateETAD. Every rate in the list
                                                        // must implement that interface, because the cast
                                                        // throws InvalidCastException for any that does not.
                                                        // The status properties instead use OfType, which
                                                        // skips such rates.
                                                        m_NcProofData.Add(new RailOccupancyDataViewModel
                                                                              {
                                                                                  Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                  DxUnit = m_railLinearUnit,
                                                                                  Occupancy = ((IRailOccupancyRateETAD)p).Beta_N_c
                                                                              });

                                                        m_NcpProofData.Add(new RailOccupancyDataViewModel
                                                                               {
                                                                                   Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                   DxUnit = m_railLinearUnit,
                                                                                   Occupancy = ((IRailOccupancyRateETAD)p).Beta_N_cp
                                                                               });

                                                        m_NscProofData.Add(new RailOccupancyDataViewModel
                                                                               {
                                                                                   Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                   DxUnit = m_railLinearUnit,
                                                                                   Occupancy = ((IRailOccupancyRateETAD)p).Beta_N_sc
                                                                               });

                                                        // Beta_V_c feeds the series whose status can show a
                                                        // warning instead of an error, depending on
                                                        // IsReinforcement.
                                                        m_VcProofData.Add(new RailOccupancyDataViewModel
                                                        {
                                                            Dx = p.dx.get_Value(m_railLinearUnit),
                                                            DxUnit = m_railLinearUnit,
                                                            Occupancy = ((IRailOccupancyRateETAD)p).Beta_V_c
                                                        });

                                                        m_VcpProofData.Add(new RailOccupancyDataViewModel
                                                                               {
                                                                                   Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                   DxUnit = m_railLinearUnit,
                                                                                   Occupancy = ((IRailOccupancyRateETAD)p).Beta_V_cp
                                                                               });

                                                        m_VscProofData.Add(new RailOccupancyDataViewModel
                                                                               {
                                                                                   Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                   DxUnit = m_railLinearUnit,
                                                                                   Occupancy = ((IRailOccupancyRateETAD)p).Beta_V_sc
                                                                               });

                                                        // The interaction series hold the combined
                                                        // utilization values exactly as the rate object
                                                        // reports them; nothing is combined in this class.
                                                        m_Nc_Vcp_InteractionProofData.Add(new RailOccupancyDataViewModel
                                                                                              {
                                                                                                  Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                                  DxUnit = m_railLinearUnit,
                                                                                                  Occupancy = ((IRailOccupancyRateETAD)p).Beta_Nc_Vcp_Interaction
                                                                                              });

                                                        m_Nc_Vc_InteractionProofData.Add(new RailOccupancyDataViewModel
                                                                                             {
                                                                                                 Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                                 DxUnit = m_railLinearUnit,
                                                                                                 Occupancy = ((IRailOccupancyRateETAD)p).Beta_Nc_Vc_Interaction
                                                                                             });

                                                        m_Nsc_Vsc_InteractionProofData.Add(new RailOccupancyDataViewModel
                                                                                               {
                                                                                                   Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                                   DxUnit = m_railLinearUnit,
                                                                                                   Occupancy = ((IRailOccupancyRateETAD)p).Beta_Nsc_Vsc_Interaction
                                                                                               });

                                                        // Beta_V_c_90 gets its own series and is paired with
                                                        // Beta_N_c in the Nc_Vc90 interaction series below.
                                                        m_Vc90ProofData.Add(new RailOccupancyDataViewModel
                                                                                {
                                                                                    Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                    DxUnit = m_railLinearUnit,
                                                                                    Occupancy = ((IRailOccupancyRateETAD)p).Beta_V_c_90
                                                                                });

                                                        m_Nc_Vc90_InteractionProofData.Add(new RailOccupancyDataViewModel
                                                                                               {
                                                                                                   Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                                   DxUnit = m_railLinearUnit,
                                                                                                   Occupancy = ((IRailOccupancyRateETAD)p).Beta_Nc_Vc90_Interaction
                                                                                               });

                                                        m_N_fi_aProofData.Add(new RailOccupancyDataViewModel
                                                                                  {
                                                                                      Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                      DxUnit = m_railLinearUnit,
                                                                                      Occupancy = ((IRailOccupancyRateETAD)p).Beta_N_fi_a
                                                                                  });

                                                        m_V_fi_aProofData.Add(new RailOccupancyDataViewModel
                                                                                  {
                                                                                      Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                      DxUnit = m_railLinearUnit,
                                                                                      Occupancy = ((IRailOccupancyRateETAD)p).Beta_V_fi_a
                                                                                  });

                                                        m_N_V_fi_a_InteractionProofData.Add(new RailOccupancyDataViewModel
                                                                                                {
                                                                                                    Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                                    DxUnit = m_railLinearUnit,
                                                                                                    Occupancy = ((IRailOccupancyRateETAD)p).Beta_N_V_fi_a_Interaction
                                                                                                });

                                                        m_DeltaNProofData.Add(new RailOccupancyDataViewModel
                                                                                  {
                                                                                      Dx = p.dx.get_Value(m_railLinearUnit),
                                                                                      DxUnit = m_railLinearUnit,
                                                                                      Occupancy = ((IRailOccupancyRateETAD)p).Beta_DeltaN
                                                                                  });

                                                        // This is the last of the seventeen additions. A new
                                                        // proof type needs a field, a list creation in the
                                                        // constructor, an Add here, a description, a status
                                                        // property and a data property.
                                                        m_SupplementaryReinforcementProofData.Add(new RailOccupancyDataViewModel
                                                        {
                                                            Dx = p.dx.get_Value(m_railLinearUnit),
                                                            DxUnit = m_railLinearUnit,
                                                            Occupancy = ((IRailOccupancyRateETAD)p).Beta_SupplementaryReinforcement
                                                        });
                                                    }
                    );
            }
        }

        /// <summary>
        /// Page header text, taken from the localized resources.
        /// </summary>
        public override string HeaderText => GeneralResource.ResultOverviewForRailOccupancy;

        /// <summary>
        /// Each description is a resource text followed by a colon, used as the caption in front of
        /// its chart and status icon.
        /// </summary>
        public string OccupancyProofDescription => GeneralResource.RailOccupancy + ":";

        public string NcProofDescription => $"{GeneralResource.ConcreteExcavation}:";

        public string NcpProofDescription => $"{GeneralResource.Extraction}:";

        public string NscProofDescription => $"{GeneralResource.ConnectionRailAnchor}:";

        public string VcProofDescription => $"{GeneralResource.ConcreteEdgeFailure}:";

        public string VcpProofDescription => $"{GeneralResource.ReverseConcreteExcavation}:";

        public string VscProofDescription => $"{GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel}:";

        /// <summary>
        /// Interaction labels join the word for interaction with the two single-proof texts
        /// separated by " - ". They reuse the same resource entries as the single-proof labels, so
        /// the two stay consistent when translated.
        /// </summary>
        public string Nc_Vcp_InteractionProofDescription => $"{GeneralResource.Interaction} {GeneralResource.ConcreteExcavation} - {GeneralResource.ReverseConcreteExcavation}:";

        public string Nc_Vc_InteractionProofDescription => $"{GeneralResource.Interaction} {GeneralResource.ConcreteExcavation} - {GeneralResource.ConcreteEdgeFailure}:";

        public string Nsc_Vsc_InteractionProofDescription => $"{GeneralResource.Interaction} {GeneralResource.ConnectionRailAnchor} - {GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel}:";

        public string Vc90ProofDescription => $"{GeneralResource.VerificationsForLoadLoadedInShear}:";

        public string Nc_Vc90_InteractionProofDescription => $"{GeneralResource.Interaction} {GeneralResource.ConcreteExcavation} - {GeneralResource.VerificationsForLoadLoadedInShear}:";

        /// <summary>
        /// The fire-exposure labels put the load text before the fire-exposure text, separated by a
        /// space.
        /// </summary>
        public string NfiaProofDescription => $"{GeneralResource.TensionLoad} {GeneralResource.FireExposure}:";

        public string VfiaProofDescription => $"{GeneralResource.LateralTensionLoad} {GeneralResource.FireExposure}:";

        /// <summary>
        /// This interaction label contains no fire-exposure text, unlike the two single labels
        /// above it.
        /// </summary>
        public string N_V_fia_InteractionProofDescription => $"{GeneralResource.Interaction} {GeneralResource.TensionLoad} - {GeneralResource.LateralTensionLoad}:";

        public string DeltaNProofDescription => $"{GeneralResource.FatigueLoading}:";

        public string SupplementaryReinforcementProofDescription => $"{GeneralResource.SupplementaryReinforcement}:";

        /// <summary>
        /// The axis label shows the unit symbol in brackets. With a symbol of mm it reads as the
        /// load-shift text followed by " [mm]". If the symbol is null, the brackets are empty.
        /// </summary>
        public string XAxisDescription => $"{GeneralResource.LoadShift} [{m_railLinearUnit}]";

        /// <summary>
        /// The y axis has no unit, because the plotted values are utilization ratios.
        /// </summary>
        public string YAxisDescription => GeneralResource.Occupancy;

        #region Status-Properties

        /// <summary>
        /// Overall status, evaluated again on every read from the current SelectedRail rather than
        /// from the snapshot lists. It checks each rate's IsSuccessful flag instead of comparing a
        /// beta to MaxStressUtilization. An empty rate list has no failures and therefore shows OK,
        /// not Empty.
        /// </summary>
        public ProofStatus RailOccupancyProofStatus
        {
            get
            {
                // A single rate with IsSuccessful false turns the whole status into error.
                if (m_calculationService.SelectedRail.OccupancyRate.Where(p => !p.IsSuccessful).Count().Equals(0))
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Template for the single-proof statuses. If any ETAD rate has Beta_N_c at or above
        /// MaxStressUtilization, the result is error. Otherwise the largest Beta_N_c decides: above
        /// zero shows OK, and zero or below shows Empty. For example, values 0.3 and 0.6 that are
        /// both under the limit give a maximum of 0.6, so OK. Values that are all 0 give Empty.
        /// </summary>
        public ProofStatus NcProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                // The comparison is inclusive, so a beta exactly equal to MaxStressUtilization
                // already counts as a failure.
                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_N_c >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    // DefaultIfEmpty puts a single 0 into an empty sequence, so Max does not
                    // throw. No ETAD rates therefore gives a maximum of 0, which shows the Empty
                    // icon and treats the proof as not computed.
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_N_c).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_N_cp.
        /// </summary>
        public ProofStatus NcpProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_N_cp >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_N_cp).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_N_sc.
        /// </summary>
        public ProofStatus NscProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_N_sc >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_N_sc).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same rule as NcProofStatus for Beta_V_c, except for the failing case. When
        /// IsReinforcement is true, a beta at or above the limit shows a warning icon instead of an
        /// error icon.
        /// </summary>
        public ProofStatus VcProofStatus
        {
            get
            {
                // The failure icon is chosen before the check. This reads Position through
                // IsReinforcement on every access, even when the proof passes.
                var warning = this.IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_V_c >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_V_c).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = warning };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_V_cp.
        /// </summary>
        public ProofStatus VcpProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_V_cp >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_V_cp).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_V_sc.
        /// </summary>
        public ProofStatus VscProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_V_sc >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_V_sc).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to the Nc/Vcp interaction beta.
        /// </summary>
        public ProofStatus Nc_Vcp_InteractionProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_Nc_Vcp_Interaction >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_Nc_Vcp_Interaction).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Uses the same warning-or-error choice as VcProofStatus, because this interaction
        /// includes the concrete edge failure proof.
        /// </summary>
        public ProofStatus Nc_Vc_InteractionProofStatus
        {
            get
            {
                var warning = this.IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_Nc_Vc_Interaction >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_Nc_Vc_Interaction).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = warning };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to the Nsc/Vsc interaction beta.
        /// </summary>
        public ProofStatus Nsc_Vsc_InteractionProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_Nsc_Vsc_Interaction >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_Nsc_Vsc_Interaction).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus for Beta_V_c_90. Unlike VcProofStatus, it does not
        /// look at IsReinforcement, so a failure here shows error.
        /// </summary>
        public ProofStatus Vc90ProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_V_c_90 >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_V_c_90).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus for the Nc/Vc90 interaction beta, again without the
        /// reinforcement warning.
        /// </summary>
        public ProofStatus Nc_Vc90_InteractionProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_Nc_Vc90_Interaction >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_Nc_Vc90_Interaction).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_N_fi_a.
        /// </summary>
        public ProofStatus NfiaProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_N_fi_a >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_N_fi_a).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_V_fi_a.
        /// </summary>
        public ProofStatus VfiaProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_V_fi_a >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_V_fi_a).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to the combined fire-exposure interaction
        /// beta.
        /// </summary>
        public ProofStatus N_V_fia_InteractionProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_N_V_fi_a_Interaction >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_N_V_fi_a_Interaction).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_DeltaN.
        /// </summary>
        public ProofStatus DeltaNProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_DeltaN >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_DeltaN).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Same three-way rule as NcProofStatus, applied to Beta_SupplementaryReinforcement.
        /// </summary>
        public ProofStatus SupplementaryReinforcementProofStatus
        {
            get
            {
                IList<IRailOccupancyRate> occupancyRates = m_calculationService.SelectedRail.OccupancyRate;

                if (occupancyRates.OfType<IRailOccupancyRateETAD>().Where(p => p.Beta_SupplementaryReinforcement >= ProgramProperties.MaxStressUtilization).Count().Equals(0))
                {
                    return occupancyRates.OfType<IRailOccupancyRateETAD>().Select(p => p.Beta_SupplementaryReinforcement).DefaultIfEmpty().Max() > 0 ? new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        #endregion

        /// <summary>
        /// True only when the material of the current Position uses the CalculatedReinforcement
        /// edge failure type. Every other type gives false. VcProofStatus and
        /// Nc_Vc_InteractionProofStatus use it to soften a failure to a warning.
        /// </summary>
        public bool IsReinforcement
        {
            get
            {
                // Position comes from the base class and is read on each call, so the result
                // follows the current position rather than a value fixed at construction.
                if (this.Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Each data property returns the backing list itself, not a copy. A caller that adds or
        /// removes points changes what every later reader of the property sees.
        /// </summary>
        public List<RailOccupancyDataViewModel> OccupancyProofData => m_occupancyProofData;

        public List<RailOccupancyDataViewModel> NcProofData => m_NcProofData;

        public List<RailOccupancyDataViewModel> NcpProofData => m_NcpProofData;

        public List<RailOccupancyDataViewModel> NscProofData => m_NscProofData;

        public List<RailOccupancyDataViewModel> VcProofData => m_VcProofData;

        public List<RailOccupancyDataViewModel> VcpProofData => m_VcpProofData;

        public List<RailOccupancyDataViewModel> VscProofData => m_VscProofData;

        public List<RailOccupancyDataViewModel> Nc_Vcp_InteractionProofData => m_Nc_Vcp_InteractionProofData;

        public List<RailOccupancyDataViewModel> Nc_Vc_InteractionProofData => m_Nc_Vc_InteractionProofData;

        public List<RailOccupancyDataViewModel> Nsc_Vsc_InteractionProofData => m_Nsc_Vsc_InteractionProofData;

        public List<RailOccupancyDataViewModel> Vc90ProofData => m_Vc90ProofData;

        public List<RailOccupancyDataViewModel> Nc_Vc90_InteractionProofData => m_Nc_Vc90_InteractionProofData;

        public List<RailOccupancyDataViewModel> NfiaProofData => m_N_fi_aProofData;

        public List<RailOccupancyDataViewModel> VfiaProofData => m_V_fi_aProofData;

        public List<RailOccupancyDataViewModel> N_V_fia_InteractionProofData => m_N_V_fi_a_InteractionProofData;

        public List<RailOccupancyDataViewModel> DeltaNProofData => m_DeltaNProofData;

        /// <summary>
        /// The last series, built in the same loop as the others, so its point count matches
        /// OccupancyProofData.
        /// </summary>
        public List<RailOccupancyDataViewModel> SupplementaryReinforcementProofData => m_SupplementaryReinforcementProofData;
    }
}
