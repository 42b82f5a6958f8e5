/*
 * Builds the summary view model for the EOTA rail occupancy results of the rail currently selected
 * in the calculation service. Construction resolves the calculation and measurement services and
 * takes the rail linear unit symbol. It then walks the selected rail's occupancy rate entries
 * once, turning each entry into one point in each of twenty series: the overall Beta plus nineteen
 * EOTA-specific betas, each paired with the entry's dx read in that unit. These series are
 * snapshots that the ProofData properties hand out unchanged. The ProofStatus getters query the
 * service again on every read and pick an icon path by comparing betas with
 * ProgramProperties.MaxStressUtilization, and the description properties supply the localized
 * labels and axis titles for the series.
 */
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// Derives from ResultViewModelBase, overriding its HeaderText and using its RailLength and
    /// Position members. The series are filled only in the constructor, so a recalculation shows up
    /// in them only through a new instance, while the status getters follow the service at read
    /// time.
    /// </summary>
    public class SummaryRailOccupancyEotaViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Series built from the general Beta of each occupancy entry; it is the only series that
        /// needs no cast to the EOTA interface.
        /// </summary>
        private readonly List<RailOccupancyDataViewModel> m_occupancyProofData;
        /// <summary>
        /// Each of these nineteen lists gets one point per occupancy entry for one EOTA beta,
        /// appended in entry order. All twenty series therefore share their dx values index by
        /// index, and their lengths match as long as filling runs to the end.
        /// </summary>
        private readonly List<RailOccupancyDataViewModel> m_NcProofData;
        private readonly List<RailOccupancyDataViewModel> m_NcpProofData;
        private readonly List<RailOccupancyDataViewModel> m_NsaProofData;
        private readonly List<RailOccupancyDataViewModel> m_NscProofData;
        private readonly List<RailOccupancyDataViewModel> m_NspProofData;
        private readonly List<RailOccupancyDataViewModel> m_NcbProofData;
        private readonly List<RailOccupancyDataViewModel> m_VcProofData;
        private readonly List<RailOccupancyDataViewModel> m_VcpProofData;
        private readonly List<RailOccupancyDataViewModel> m_VsaProofData;
        private readonly List<RailOccupancyDataViewModel> m_VscProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nc_p_sp_Vc_cp_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nsac_Vsac_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_Vc90ProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nc_Vc90_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_N_fi_aProofData;
        private readonly List<RailOccupancyDataViewModel> m_V_fi_aProofData;
        private readonly List<RailOccupancyDataViewModel> m_N_V_fi_a_InteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_DeltaNProofData;
        private readonly List<RailOccupancyDataViewModel> m_SupplementaryReinforcementProofData;

        /// <summary>
        /// Resolved by the field initializer before the constructor body runs. GetProofData allows
        /// for a null result, but the status getters dereference it without a check, so reading a
        /// status needs a resolved service.
        /// </summary>
        private readonly ICalculationService m_calculationService =
            ApplicationServices.getService<ICalculationService>();

        /// <summary>
        /// Used only in the constructor, to take the rail linear unit symbol.
        /// </summary>
        private readonly IMeasurementService m_measurementService =
            ApplicationServices.getService<IMeasurementService>();

        /// <summary>
        /// Symbol of the rail linear unit. It is passed to get_Value for every dx and for the rail
        /// length, and it is shown in the x-axis title. It stays null when no measurement service
        /// was resolved.
        /// </summary>
        private readonly string m_railLinearUnit;

        /// <summary>
        /// The order of steps matters. The unit symbol must be set before GetProofData, because
        /// every point reads dx with it. Every list must exist before GetProofData adds to it, or
        /// the first Add would throw a NullReferenceException.
        /// </summary>
        public SummaryRailOccupancyEotaViewModel()
        {
            // With no measurement service the symbol is simply left unset; construction goes on
            // regardless.
            if (m_measurementService != null)
                m_railLinearUnit = m_measurementService.RailLinearUnit.Symbol;

            // The lists are readonly references, so they can only be created here; their contents
            // stay mutable.
            m_occupancyProofData = new List<RailOccupancyDataViewModel>();
            m_NcProofData = new List<RailOccupancyDataViewModel>();
            m_NcpProofData = new List<RailOccupancyDataViewModel>();
            m_NsaProofData = new List<RailOccupancyDataViewModel>();
            m_NscProofData = new List<RailOccupancyDataViewModel>();
            m_NspProofData = new List<RailOccupancyDataViewModel>();
            m_NcbProofData = new List<RailOccupancyDataViewModel>();
            m_VcProofData = new List<RailOccupancyDataViewModel>();
            m_VcpProofData = new List<RailOccupancyDataViewModel>();
            m_VsaProofData = new List<RailOccupancyDataViewModel>();
            m_VscProofData = new List<RailOccupancyDataViewModel>();
            m_Nc_p_sp_Vc_cp_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_Nsac_Vsac_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_Vc90ProofData = new List<RailOccupancyDataViewModel>();
            m_Nc_Vc90_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_N_fi_aProofData = new List<RailOccupancyDataViewModel>();
            m_V_fi_aProofData = new List<RailOccupancyDataViewModel>();
            m_N_V_fi_a_InteractionProofData = new List<RailOccupancyDataViewModel>();
            m_DeltaNProofData = new List<RailOccupancyDataViewModel>();
            m_SupplementaryReinforcementProofData = new List<RailOccupancyDataViewModel>();
            // Fills every series once; nothing in this class clears or refills them afterwards.
            GetProofData();
        }

        /// <summary>
        /// Reads the selected rail's OccupancyRate entries and appends one
        /// RailOccupancyDataViewModel to each series per entry, and also sets RailLength from the
        /// rail properties. Without a calculation service it returns at once, leaving all series
        /// empty and RailLength untouched.
        /// </summary>
        private void GetProofData()
        {
            // This is the only null check on the calculation service in the class.
            if (m_calculationService != null)
            {
                // Captured once and enumerated once, so every series sees the same entries in the
                // same order.
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                // Read with the same unit symbol as the dx values, so the rail length and the
                // point positions share one unit.
                RailLength = m_calculationService.SelectedRail.Properties.Length.get_Value(m_railLinearUnit);
                // ToList copies the entries into a list so that ForEach can be used. For example,
                // three entries at dx 0, 50 and 100 leave each series with three points at those x
                // values, in that order.
                proofs.ToList().ForEach(p =>
                {
                    // Overall occupancy comes from Beta on the base entry type, so this point
                    // needs no cast.
                    m_occupancyProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = p.Beta
                    });
                    // From here on each entry is cast to IRailOccupancyRateEOTA. An entry that
                    // does not implement it makes the cast throw InvalidCastException, which ends
                    // the loop after the overall series and any earlier entries have already been
                    // added. The status getters filter with OfType instead.
                    m_NcProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_c
                    });
                    // Every point repeats the same dx conversion and unit symbol; only the beta
                    // property read from the entry differs from series to series.
                    m_NcpProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_p
                    });
                    m_NsaProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_sa
                    });
                    m_NscProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_sc
                    });
                    m_NspProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_sp
                    });
                    m_NcbProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_cb
                    });
                    m_VcProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_V_c
                    });
                    m_VcpProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_V_cp
                    });
                    m_VsaProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_V_sa
                    });
                    m_VscProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_V_sc
                    });
                    // Interaction values are read from the entry as they are; nothing in this
                    // class combines the single betas into them.
                    m_Nc_p_sp_Vc_cp_InteractionProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_Nc_p_sp_Vc_cp_Interaction
                    });
                    m_Nsac_Vsac_InteractionProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_Nsac_Vsac_Interaction
                    });
                    // The V_c_90 series takes its own beta; it does not reuse the Beta_V_c value
                    // read above.
                    m_Vc90ProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_V_c_90
                    });
                    m_Nc_Vc90_InteractionProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_Nc_Vc90_Interaction
                    });
                    m_N_fi_aProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_fi_a
                    });
                    m_V_fi_aProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_V_fi_a
                    });
                    m_N_V_fi_a_InteractionProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_N_V_fi_a_Interaction
                    });
                    // The DeltaN series, shown under the FatigueLoading label, follows the same
                    // per-entry rule as the rest.
                    m_DeltaNProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_DeltaN
                    });
                    // Last series filled for each entry; after the loop its count equals the
                    // number of occupancy entries.
                    m_SupplementaryReinforcementProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = ((IRailOccupancyRateEOTA)p).Beta_SupplementaryReinforcement
                    });
                });
            }
        }

        /// <summary>
        /// Header text comes straight from the localized resource class.
        /// </summary>
        public override string HeaderText => GeneralResource.ResultOverviewForRailOccupancy;

        #region ProofDescription

        /// <summary>
        /// Each description is a proof code with a localized failure name, or a localized phrase
        /// alone, and always ends with a colon. These are expression-bodied, so the string is
        /// rebuilt from the resources on every read.
        /// </summary>
        public string OccupancyProofDescription => GeneralResource.RailOccupancy + ":";

        /// <summary>
        /// The codes before the dash are fixed text; only the part after the dash comes from the
        /// resources.
        /// </summary>
        public string NcProofDescription => $"N_c - {GeneralResource.ConcreteExcavation}:";

        public string NcpProofDescription => $"N_p - {GeneralResource.Extraction}:";

        public string NspProofDescription => "N_sp - " + GeneralResource.SplittingFailure + ":";

        public string NcbProofDescription => "N_cb - " + GeneralResource.BlowoutFailure + ":";
        public string NsaProofDescription => $"N_sa - {GeneralResource.AnchorFailure}:";

        public string NscProofDescription => $"N_sc - {GeneralResource.ConnectionRailAnchor}:";

        public string VcProofDescription => $"V_c - {GeneralResource.ConcreteEdgeFailure}:";

        public string VcpProofDescription => $"V_cp - {GeneralResource.ReverseConcreteExcavation}:";

        public string VsaProofDescription => $"V_sa - {GeneralResource.AnchorFailure}:";

        public string VscProofDescription => $"V_sc - {GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel}:";

        /// <summary>
        /// Combines fixed code text with a single localized word; only Interaction comes from the
        /// resources.
        /// </summary>
        public string Nc_p_sp_Vc_cp_InteractionProofDescription => $"Nc,p,sp + Vc,cp - {GeneralResource.Interaction}:";

        /// <summary>
        /// Built from two localized failure names joined by a dash, after the localized Interaction
        /// word.
        /// </summary>
        public string Nc_Vc_InteractionProofDescription =>
            $"{GeneralResource.Interaction} {GeneralResource.ConcreteExcavation} - {GeneralResource.ConcreteEdgeFailure}:";

        public string Nsac_Vsac_InteractionProofDescription =>
            $"Nsa,c + Vsa,c - {GeneralResource.Interaction} {GeneralResource.ConnectionRailAnchor}:";

        public string Vc90ProofDescription => $"V_c90 - {GeneralResource.VerificationsForLoadLoadedInShear}:";

        public string Nc_Vc90_InteractionProofDescription =>
            $"{GeneralResource.Interaction} {GeneralResource.ConcreteExcavation} - {GeneralResource.VerificationsForLoadLoadedInShear}:";

        public string NfiaProofDescription =>
            $"{GeneralResource.TensionLoad} {GeneralResource.FireExposure}:";

        public string VfiaProofDescription =>
            $"{GeneralResource.LateralTensionLoad} {GeneralResource.FireExposure}:";

        public string N_V_fia_InteractionProofDescription =>
            $"{GeneralResource.Interaction} {GeneralResource.TensionLoad} - {GeneralResource.LateralTensionLoad}:";

        /// <summary>
        /// Fatigue and supplementary reinforcement labels carry no code prefix, only the localized
        /// name and a colon.
        /// </summary>
        public string DeltaNProofDescription => $"{GeneralResource.FatigueLoading}:";
        public string SupplementaryReinforcementProofDescription => $"{GeneralResource.SupplementaryReinforcement}:";

        #endregion ProofDescription

        /// <summary>
        /// Axis title with the unit symbol in brackets. For example, a symbol m gives the LoadShift
        /// text followed by [m]. If the symbol is null, interpolation inserts nothing and the title
        /// ends in empty brackets.
        /// </summary>
        public string XAxisDescription => $"{GeneralResource.LoadShift} [{m_railLinearUnit}]";

        /// <summary>
        /// The y-axis title carries no unit, because occupancy values are plotted as they are read.
        /// </summary>
        public string YAxisDescription => GeneralResource.Occupancy;

        #region ProofStatus

        /// <summary>
        /// Unlike the beta-based getters, this one checks IsSuccessful on all entries instead of
        /// comparing a beta with the limit, and it has no Empty case. With zero entries or no
        /// unsuccessful entry it returns OK; a single unsuccessful entry gives the error icon.
        /// </summary>
        public ProofStatus RailOccupancyProofStatus
        {
            get
            {
                // Reads OccupancyRate afresh instead of the stored series, so the result follows
                // the rail selected in the service at the time of reading.
                if (m_calculationService.SelectedRail.OccupancyRate.Where(p => !p.IsSuccessful).Count().Equals(0))
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// This is the rule that each beta-based status getter repeats. If no value reaches
        /// ProgramProperties.MaxStressUtilization and the maximum is above zero, the result is OK.
        /// If no value reaches the limit and the maximum is zero or less, the result is the Empty
        /// image. If any value is at or above the limit, the result is the error icon.
        /// </summary>
        public ProofStatus NcProofStatus
        {
            get
            {
                // The entries are re-read from the service on each call; the stored series are not
                // consulted.
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                // OfType skips entries that do not implement the EOTA interface instead of
                // throwing. The comparison is >=, so a beta exactly equal to the limit already
                // fails. With a limit of 1.0, betas 0.4 and 1.0 give one hit, and the getter
                // returns error.
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_c >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    // When no EOTA entries exist, DefaultIfEmpty supplies the default value, so
                    // Max does not throw on an empty sequence. For a numeric beta that default is
                    // zero, which fails the > 0 test, as does an all-zero series; both fall
                    // through to Empty. With betas 0.4 and 0.7 and a limit of 1.0, the maximum is
                    // 0.7 and the result is OK.
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_c).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    // Reached when every value is below the limit but none is above zero, which
                    // includes the case of no EOTA entries at all.
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                // Reached as soon as the count above is non-zero, whatever the other values are.
                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule as NcProofStatus, applied to Beta_N_p.
        /// </summary>
        public ProofStatus NcpProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_p >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_p).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus NsaProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_sa >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_sa).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus NscProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_sc >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_sc).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Uses the same thresholds as the other beta getters, but when some Beta_V_c reaches the
        /// limit it returns a warning icon instead of error if IsReinforcement holds.
        /// </summary>
        public ProofStatus VcProofStatus
        {
            get
            {
                // The icon is chosen before the check, although it is used only on the failing
                // path. This means IsReinforcement, and with it Position.Material, is read even
                // when the check passes.
                var icon = IsReinforcement
                    ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico"
                    : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_V_c >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_V_c).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                // The only failing branch whose icon depends on another property; every other beta
                // getter returns error here.
                return new ProofStatus
                { ImageSource = icon };
            }
        }

        public ProofStatus NspProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_sp >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_sp).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus NcbProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_cb >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_cb).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus VcpProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_V_cp >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_V_cp).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to Beta_V_sa.
        /// </summary>
        public ProofStatus VsaProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_V_sa >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_V_sa).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus VscProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_V_sc >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_V_sc).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to the interaction beta; the single N and V statuses
        /// are not consulted.
        /// </summary>
        public ProofStatus Nc_p_sp_Vc_cp_InteractionProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_Nc_p_sp_Vc_cp_Interaction >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_Nc_p_sp_Vc_cp_Interaction).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus Nsac_Vsac_InteractionProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_Nsac_Vsac_Interaction >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_Nsac_Vsac_Interaction).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to Beta_V_c_90; it is separate from VcProofStatus and
        /// ignores IsReinforcement.
        /// </summary>
        public ProofStatus Vc90ProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_V_c_90 >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_V_c_90).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to the Nc and Vc90 interaction beta.
        /// </summary>
        public ProofStatus Nc_Vc90_InteractionProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_Nc_Vc90_Interaction >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_Nc_Vc90_Interaction).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to Beta_N_fi_a.
        /// </summary>
        public ProofStatus NfiaProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_fi_a >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_fi_a).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus VfiaProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_V_fi_a >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_V_fi_a).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to the fire interaction beta.
        /// </summary>
        public ProofStatus N_V_fia_InteractionProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_N_V_fi_a_Interaction >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_N_V_fi_a_Interaction).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to Beta_DeltaN.
        /// </summary>
        public ProofStatus DeltaNProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_DeltaN >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_DeltaN).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// The same three-way rule, applied to Beta_SupplementaryReinforcement.
        /// </summary>
        public ProofStatus SupplementaryReinforcementProofStatus
        {
            get
            {
                var proofs = m_calculationService.SelectedRail.OccupancyRate;
                if ((proofs.OfType<IRailOccupancyRateEOTA>().Where(p => p.Beta_SupplementaryReinforcement >= ProgramProperties.MaxStressUtilization).Count()).Equals(0))
                {
                    if (proofs.OfType<IRailOccupancyRateEOTA>().Select(p => p.Beta_SupplementaryReinforcement).DefaultIfEmpty().Max() > 0)
                        return new ProofStatus
                        { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                    return new ProofStatus
                    { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }

                return new ProofStatus
                { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// True when the material of the base class Position has CalculatedReinforcement as its
        /// concrete edge failure type. It is evaluated on every access, and in this class only
        /// VcProofStatus reads it.
        /// </summary>
        public bool IsReinforcement =>
            Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement;

        #endregion ProofStatus

        #region ProofData

        /// <summary>
        /// These getters return the list instances filled in the constructor, not copies, so a
        /// change a caller makes to one list is seen by every other reader.
        /// </summary>
        public List<RailOccupancyDataViewModel> OccupancyProofData => m_occupancyProofData;
        public List<RailOccupancyDataViewModel> NcProofData => m_NcProofData;
        public List<RailOccupancyDataViewModel> NcpProofData => m_NcpProofData;
        public List<RailOccupancyDataViewModel> NsaProofData => m_NsaProofData;
        public List<RailOccupancyDataViewModel> NscProofData => m_NscProofData;
        public List<RailOccupancyDataViewModel> NspProofData => m_NspProofData;
        public List<RailOccupancyDataViewModel> NcbProofData => m_NcbProofData;
        public List<RailOccupancyDataViewModel> VcProofData => m_VcProofData;
        public List<RailOccupancyDataViewModel> VcpProofData => m_VcpProofData;
        public List<RailOccupancyDataViewModel> VsaProofData => m_VsaProofData;
        public List<RailOccupancyDataViewModel> VscProofData => m_VscProofData;

        /// <summary>
        /// Each series is exposed under the same prefix as its description and status property,
        /// which keeps label, status and data matched.
        /// </summary>
        public List<RailOccupancyDataViewModel> Nc_p_sp_Vc_cp_InteractionProofData => m_Nc_p_sp_Vc_cp_InteractionProofData;

        public List<RailOccupancyDataViewModel> Nsac_Vsac_InteractionProofData => m_Nsac_Vsac_InteractionProofData;

        public List<RailOccupancyDataViewModel> Vc90ProofData => m_Vc90ProofData;

        public List<RailOccupancyDataViewModel> Nc_Vc90_InteractionProofData => m_Nc_Vc90_InteractionProofData;

        /// <summary>
        /// NfiaProofData and VfiaProofData expose the N_fi_a and V_fi_a series under the shorter
        /// names also used by their descriptions and statuses.
        /// </summary>
        public List<RailOccupancyDataViewModel> NfiaProofData => m_N_fi_aProofData;

        public List<RailOccupancyDataViewModel> VfiaProofData => m_V_fi_aProofData;

        public List<RailOccupancyDataViewModel> N_V_fia_InteractionProofData => m_N_V_fi_a_InteractionProofData;
        public List<RailOccupancyDataViewModel> DeltaNProofData => m_DeltaNProofData;
        /// <summary>
        /// Last of the twenty series; like the others, it holds one point per occupancy entry read
        /// at construction.
        /// </summary>
        public List<RailOccupancyDataViewModel> SupplementaryReinforcementProofData => m_SupplementaryReinforcementProofData;

        #endregion ProofData
    }
}
