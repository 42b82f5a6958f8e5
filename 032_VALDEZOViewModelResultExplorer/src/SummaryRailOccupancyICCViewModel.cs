/*
 * Builds the result-explorer summary of rail occupancy for the selected rail: one chart series per
 * check of occupancy against load position, the captions and axis labels, and a status icon per
 * check. Field initializers fetch the calculation and measurement services. The constructor reads
 * the rail length unit symbol, creates every series list and then calls initProofData, which walks
 * the selected rail's occupancy rates once and appends one point per rate to each list. The series
 * are filled only once, at construction. Each ProofStatus getter instead re-reads the service's
 * selected rail on every access and compares its betas with
 * ProgramProperties.MaxStressUtilization.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia.Measurement;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// initProofData appends to every series once per occupancy rate, in the same order. As a
    /// result all fourteen lists have equal length, and index i in any list refers to the same load
    /// position Dx.
    /// </summary>
    public class SummaryRailOccupancyICCViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Overall series taken from each rate's Beta. It is the only series read through
        /// IRailOccupancyRate; all the others cast the rate to IRailOccupancyRateICC.
        /// </summary>
        private readonly List<RailOccupancyDataViewModel> m_occupancyProofData;
        private readonly List<RailOccupancyDataViewModel> m_NpProofData;
        private readonly List<RailOccupancyDataViewModel> m_NsaProofData;
        private readonly List<RailOccupancyDataViewModel> m_NscProofData;
        private readonly List<RailOccupancyDataViewModel> m_NcbProofData;
        private readonly List<RailOccupancyDataViewModel> m_NsbProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nsb90ProofData;
        private readonly List<RailOccupancyDataViewModel> m_VcpProofData;
        private readonly List<RailOccupancyDataViewModel> m_VsaProofData;
        private readonly List<RailOccupancyDataViewModel> m_VscProofData;
        private readonly List<RailOccupancyDataViewModel> m_VcbProofData;
        private readonly List<RailOccupancyDataViewModel> m_Vcb90ProofData;
        // combinations
        private readonly List<RailOccupancyDataViewModel> m_NsaNsc_VsaVsc_VsaxVscxInteractionProofData;
        private readonly List<RailOccupancyDataViewModel> m_Nnc_Vncy_VncxInteractionProofData;
        /// <summary>
        /// Symbol of the rail linear unit, used to convert every dx and the rail length and shown
        /// in the X axis caption. It stays null when the measurement service is missing, and that
        /// null unit is then passed to get_Value and formatted into the caption.
        /// </summary>
        private string m_railLinearUnit;
        /// <summary>
        /// Resolved when the fields are initialized, before the constructor body runs.
        /// initProofData checks it for null, but the ProofStatus getters dereference it directly.
        /// Reading any status therefore needs a registered service with a selected rail.
        /// </summary>
        private ICalculationService m_calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService m_measurementService = ApplicationServices.getService<IMeasurementService>();

        /// <summary>
        /// The order of steps matters. The unit symbol is read first because initProofData converts
        /// with it, and every list must exist before initProofData runs because its lambda appends
        /// to all of them. The as cast requires RailLinearUnit to be a SellaVia MeasurementUnit;
        /// otherwise reading Symbol throws.
        /// </summary>
        public SummaryRailOccupancyICCViewModel()
        {
            if (m_measurementService != null)
            {
                m_railLinearUnit = (m_measurementService.RailLinearUnit as SellaVia.Measurement.MeasurementUnit).Symbol;
            }
            m_occupancyProofData = new List<RailOccupancyDataViewModel>();
            m_NpProofData = new List<RailOccupancyDataViewModel>();
            m_NsaProofData = new List<RailOccupancyDataViewModel>();
            m_NscProofData = new List<RailOccupancyDataViewModel>();
            m_NcbProofData = new List<RailOccupancyDataViewModel>();
            m_NsbProofData = new List<RailOccupancyDataViewModel>();
            m_Nsb90ProofData = new List<RailOccupancyDataViewModel>();
            m_VcpProofData = new List<RailOccupancyDataViewModel>();
            m_VsaProofData = new List<RailOccupancyDataViewModel>();
            m_VscProofData = new List<RailOccupancyDataViewModel>();
            m_VcbProofData = new List<RailOccupancyDataViewModel>();
            m_Vcb90ProofData = new List<RailOccupancyDataViewModel>();
            m_NsaNsc_VsaVsc_VsaxVscxInteractionProofData = new List<RailOccupancyDataViewModel>();
            m_Nnc_Vncy_VncxInteractionProofData = new List<RailOccupancyDataViewModel>();
            initProofData();
        }

        #region ProofDescription
        public override string HeaderText
        {
            get { return Resources.GeneralResource.ResultOverviewForRailOccupancy; }
        }
        public string OccupancyProofDescription
        {
            // Caption pattern shared by the single-check descriptions below: a resource text
            // followed by a colon. A resource value R gives "R:".
            get { return string.Format("{0}:", Resources.GeneralResource.RailOccupancy); }
        }
        // ncb
        public string NcbProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.ConcreteExcavation); }
        }
        // nsb
        public string NsbProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.ConcreteSideFaceBlowout); }
        }
        // nsb90
        public string Nsb90ProofDescription
        {
            // Uses the same resource as NsbProofDescription with "(90)" placed before the colon,
            // so the two captions differ only by that suffix.
            get { return string.Format("{0}(90):", Resources.GeneralResource.ConcreteSideFaceBlowout); }
        }
        // np
        public string NpProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.Extraction); }
        }
        // nsa
        public string NsaProofDescription
        {
            // Uses the same resource text as VsaProofDescription, so the Nsa and Vsa captions read
            // the same.
            get { return string.Format("{0}:", Resources.GeneralResource.SteelFailureAnchorNode); }
        }
        // nsc
        public string NscProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.ConnectionRailAnchor); }
        }
        // vcb
        public string VcbProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.ConcreteEdgeFailure); }
        }
        // vcp
        public string VcpProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.ReverseConcreteExcavation); }
        }
        // vsa
        public string VsaProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.SteelFailureAnchorNode); }
        }
        // vsc
        public string VscProofDescription
        {
            get { return string.Format("{0}:", Resources.GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel); }
        }
        // Ncb Vcp Interaction
        public string Ncb_Vcp_InteractionProofDescription
        {
            get 
            { 
                // Three-part interaction caption. With resource texts I, A and B the result is "I
                // A - B:".
                return string.Format("{0} {1} - {2}:", 
                            Resources.GeneralResource.Interaction, 
                            Resources.GeneralResource.ConcreteExcavation,
                            Resources.GeneralResource.ReverseConcreteExcavation); 
            }
        }
        // Ncb Vcb Interaction
        public string Ncb_Vcb_InteractionProofDescription
        {
            get
            {
                return string.Format("{0} {1} - {2}:",
                            Resources.GeneralResource.Interaction,
                            Resources.GeneralResource.ConcreteExcavation,
                            Resources.GeneralResource.ConcreteEdgeFailure);
            }
        }
        // NsaNsc_VsaVsc_VsaxVscx Interaction
        public string NsaNsc_VsaVsc_VsaxVscxInteractionProofDescription
        {
            get 
            {
                // Two-part form without a dash: the Interaction text, a space, the SteelFailure
                // text, then a colon.
                return string.Format("{0} {1}:",
                            Resources.GeneralResource.Interaction,
                            Resources.GeneralResource.SteelFailure); 
            }
        }
        // Nnc_Vncy_Vncx Interaction
        public string Nnc_Vncy_VncxInteractionProofDescription
        {
            get
            {
                return string.Format("{0} {1}:",
                            Resources.GeneralResource.Interaction,
                            Resources.GeneralResource.ConcreteCollapse);
            }
        }
        // Nsc Vsc Interaction
        public string Nsc_Vsc_InteractionProofDescription
        {
            get
            {
                return string.Format("{0} {1} - {2}:",
                            Resources.GeneralResource.Interaction,
                            Resources.GeneralResource.ConnectionRailAnchor,
                            Resources.GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel);
            }
        }
        // vcb(90)
        public string Vcb90ProofDescription
        {
            // Unlike Nsb90ProofDescription, this caption does not add "(90)" to the plain check's
            // resource. It uses a separate resource instead.
            get { return string.Format("{0}:", Resources.GeneralResource.VerificationsForLoadLoadedInShear); }
        }
        // Ncb Vcb(90) Interaction
        public string Ncb_Vcb90_InteractionProofDescription
        {
            get
            { 
                return string.Format("{0} {1} - {2}:", 
                            Resources.GeneralResource.Interaction, 
                            Resources.GeneralResource.ConcreteExcavation,
                            Resources.GeneralResource.VerificationsForLoadLoadedInShear); 
            }
        }
        #endregion
        /// <summary>
        /// Each series getter returns the private list itself, not a copy, so a caller that changes
        /// the list changes this view model's data. Nothing in this class refills the lists after
        /// the constructor. If SelectedRail changes later, the series keep the old rail's points
        /// while the status getters follow the new rail.
        /// </summary>
        public List<RailOccupancyDataViewModel> OccupancyProofData
        {
            get { return m_occupancyProofData; }
        }
        public List<RailOccupancyDataViewModel> NcbProofData
        {
            get { return m_NcbProofData; }
        }
        public List<RailOccupancyDataViewModel> NsbProofData
        {
            get { return m_NsbProofData; }
        }
        public List<RailOccupancyDataViewModel> Nsb90ProofData
        {
            get { return m_Nsb90ProofData; }
        }
        public List<RailOccupancyDataViewModel> NpProofData
        {
            get { return m_NpProofData; }
        }
        public List<RailOccupancyDataViewModel> NsaProofData
        {
            get { return m_NsaProofData; }
        }
        public List<RailOccupancyDataViewModel> NscProofData
        {
            get { return m_NscProofData; }
        }
        public List<RailOccupancyDataViewModel> VcbProofData
        {
            get { return m_VcbProofData; }
        }
        public List<RailOccupancyDataViewModel> VcpProofData
        {
            get { return m_VcpProofData; }
        }
        public List<RailOccupancyDataViewModel> VsaProofData
        {
            get { return m_VsaProofData; }
        }
        public List<RailOccupancyDataViewModel> VscProofData
        {
            get { return m_VscProofData; }
        }
        public List<RailOccupancyDataViewModel> Vcb90ProofData
        {
            get { return m_Vcb90ProofData; }
        }
        public List<RailOccupancyDataViewModel> NsaNsc_VsaVsc_VsaxVscxInteractionProofData
        {
            get { return m_NsaNsc_VsaVsc_VsaxVscxInteractionProofData; }
        }
        public List<RailOccupancyDataViewModel> Nnc_Vncy_VncxInteractionProofData
        {
            get { return m_Nnc_Vncy_VncxInteractionProofData; }
        }
        /// <summary>
        /// Combines the LoadShift text with the unit symbol in brackets. With unit "mm" the result
        /// is "LoadShift-text [mm]". A null unit gives empty brackets, because string.Format writes
        /// null arguments as empty text.
        /// </summary>
        public string XAxisDescription
        {
            get { return string.Format("{0} [{1}]", Resources.GeneralResource.LoadShift, m_railLinearUnit); }
        }
        public string YAxisDescription
        {
            get { return Resources.GeneralResource.Occupancy; }
        }

        /// <summary>
        /// The only status that checks IsSuccessful, and it checks all rates, not just the ICC
        /// ones. It has no Empty state. When no rate fails, including when the rail has no rates at
        /// all, the OK icon is shown; otherwise the error icon is shown.
        /// </summary>
        public ProofStatus RailOccupancyProofStatus
        {
            get
            {
                if (m_calculationService.SelectedRail.OccupancyRate.Where(p => (p.IsSuccessful == false)).Count().Equals(0))
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // ncb
        public ProofStatus NcbProofStatus
        {
            get
            {
                // Three-way rule shared by the beta-based status getters. If any ICC rate's beta
                // is at or above MaxStressUtilization, the error icon is shown; the comparison is
                // >=, so a beta exactly at the limit counts as a failure. Otherwise the OK icon is
                // shown if the largest beta is above zero, and the Empty icon if not. Example with
                // limit L = 1.0: betas {0.3, 0.8} give a maximum of 0.8, so OK. Betas {0, 0} give
                // Empty. Betas {0.3, 1.0} give error.
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                // OfType skips rates that do not implement IRailOccupancyRateICC, so they never
                // count here. initProofData, by contrast, casts every rate to that interface.
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_N_cb >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    // DefaultIfEmpty lets Max run when there are no ICC rates. It supplies the
                    // default value, zero for a numeric beta, so an empty rail gets the Empty icon
                    // instead of an exception from Max.
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_N_cb).DefaultIfEmpty().Max() > 0) ? 
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } : 
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // nsb
        public ProofStatus NsbProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_N_sb.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_N_sb >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_N_sb).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // nsb90
        public ProofStatus Nsb90ProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_N_sb90.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_N_sb90 >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_N_sb90).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // np
        public ProofStatus NpProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_N_p.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_N_p >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_N_p).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // nsa
        public ProofStatus NsaProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_N_sa.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_N_sa >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_N_sa).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // nsc
        public ProofStatus NscProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_N_sc.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_N_sc >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_N_sc).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // vcb
        public ProofStatus VcbProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_V_cb. The difference is the
            // icon for a failure: a warning instead of an error when the edge failure type is
            // CalculatedReinforcement.
            get
            {
                // The failure icon is chosen before the beta check. IsReinforcement, and so
                // Position.Material, is therefore read on every call, even when the check passes.
                var imageSrc = IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" :
                                "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_V_cb >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_V_cb).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = imageSrc };
            }
        }
        // vcp
        public ProofStatus VcpProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_V_cp.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_V_cp >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_V_cp).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // vsa
        public ProofStatus VsaProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_V_sa.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_V_sa >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_V_sa).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // vsc
        public ProofStatus VscProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_V_sc.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_V_sc >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_V_sc).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // NsaNsc_VsaVsc_VsaxVscx Interaction
        public ProofStatus NsaNsc_VsaVsc_VsaxVscxInteractionProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to the combined steel interaction
            // beta. This beta also feeds m_NsaNsc_VsaVsc_VsaxVscxInteractionProofData.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_NsaNsc_VsaVsc_VsaxVscxInteraction >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_NsaNsc_VsaVsc_VsaxVscxInteraction).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // Nnc_Vncy_Vncx Interaction
        public ProofStatus Nnc_Vncy_VncxInteractionProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_Nnc_Vncy_VncxInteraction.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_Nnc_Vncy_VncxInteraction >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_Nnc_Vncy_VncxInteraction).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }
        // vcb(90)
        public ProofStatus Vcb90ProofStatus
        {
            // Same three-way rule as NcbProofStatus, applied to Beta_V_cb90.
            get
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                if (railOccupancyRates.OfType<IRailOccupancyRateICC>().Where(p => (p.Beta_V_cb90 >= ProgramProperties.MaxStressUtilization)).Count().Equals(0))
                {
                    return (railOccupancyRates.OfType<IRailOccupancyRateICC>().Select(p => p.Beta_V_cb90).DefaultIfEmpty().Max() > 0) ?
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" } :
                            new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
                return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        /// <summary>
        /// Read through Position on each access with no null check, so Position and its Material
        /// must be set whenever VcbProofStatus is read.
        /// </summary>
        public bool IsReinforcement
        {
            get
            {
                // True only for the CalculatedReinforcement edge failure type; every other type
                // leaves Vcb failures shown as errors.
                return Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement ? true : false;
            }
        }

        /// <summary>
        /// Runs once from the constructor. It fills every series from the calculation service's
        /// selected rail and sets RailLength. When the calculation service is missing, the lists
        /// stay empty and RailLength is left unchanged.
        /// </summary>
        private void initProofData()
        {
            if (m_calculationService != null)
            {
                var railOccupancyRates = m_calculationService.SelectedRail.OccupancyRate;
                // RailLength is converted with the same unit as each Dx, so the chart's position
                // axis and the rail length use one scale.
                RailLength = m_calculationService.SelectedRail.Properties.Length.get_Value(m_railLinearUnit);
                // Appends one point to each of the fourteen lists for a single rate. Every point
                // carries the same Dx and unit and differs only in which beta becomes Occupancy.
                // Each rate must implement IRailOccupancyRateICC: for any other rate the as cast
                // yields null, and reading the first ICC beta throws after only the overall point
                // has been added.
                Action<IRailOccupancyRate> addProofData = p =>
                {
                    // N
                    m_occupancyProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = p.Beta
                        });
                    // Ncb
                    m_NcbProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_N_cb 
                        });
                    // Nsb
                    m_NsbProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_N_sb
                        });
                    // Nsb90
                    m_Nsb90ProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_N_sb90
                        });
                    // Np
                    m_NpProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_N_p 
                        });
                    // Nsa
                    m_NsaProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_N_sa
                        });
                    // Nsc
                    m_NscProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_N_sc
                        });
                    // Vcb
                    m_VcbProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_V_cb
                        });
                    // Vcp
                    m_VcpProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_V_cp
                        });
                    // Vsa
                    m_VsaProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_V_sa
                        });
                    // Vsc
                    m_VscProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_V_sc
                        });
                    // NsaNsc
                    m_NsaNsc_VsaVsc_VsaxVscxInteractionProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_NsaNsc_VsaVsc_VsaxVscxInteraction
                        });
                    // Nnc_Vncy_Vncx
                    m_Nnc_Vncy_VncxInteractionProofData.Add(new RailOccupancyDataViewModel
                    {
                        Dx = p.dx.get_Value(m_railLinearUnit),
                        DxUnit = m_railLinearUnit,
                        Occupancy = (p as IRailOccupancyRateICC).Beta_Nnc_Vncy_VncxInteraction
                    });
                    // Vcb90
                    m_Vcb90ProofData.Add(new RailOccupancyDataViewModel
                        {
                            Dx = p.dx.get_Value(m_railLinearUnit),
                            DxUnit = m_railLinearUnit,
                            Occupancy = (p as IRailOccupancyRateICC).Beta_V_cb90 
                        });
                };
                // ToList takes the rates into a new list before the points are appended. The
                // series order therefore follows the order in which OccupancyRate enumerates its
                // rates; nothing here sorts by Dx.
                railOccupancyRates.ToList().ForEach(addProofData);
            }
        }
    }
}
