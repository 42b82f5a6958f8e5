using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// ViewModel for the result summary of the bending resistance of type ICC.
    /// </summary>
    public class SummaryBendingResistanceICCViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Resolved once at construction; later changes of the selected rail are not picked up by
        /// GetProofData.
        /// </summary>
        private Contracts.ICalculationService _calculationService = Services.ApplicationServices.getService<Contracts.ICalculationService>();
        private Contracts.IMeasurementService _measurementService = Services.ApplicationServices.getService<Contracts.IMeasurementService>();

        private PointCollection _bendingProofData;
        private string _railLinearUnit;

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryBendingResistanceICCViewModel"/> class.
        /// </summary>
        public SummaryBendingResistanceICCViewModel()
            : base()
        {
            // Without the measurement service the unit symbol stays null, and it is passed as-is
            // to the Value calls below.
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }
            _bendingProofData = new PointCollection();
            // Runs after the collection and unit are set, since it fills the collection using that
            // unit.
            GetProofData();
        }

        /// <summary>
        /// Fills the chart with two points: the utilization Beta at xMax and zero at the rail end,
        /// e.g. (300, 0.8) and (1000, 0).
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null)
            {
                // The cast assumes an ICC proof on the selected rail; other proof types throw
                // InvalidCastException.
                var _bendingResistanceViewModel = ((Contracts.IRailProofICC)_calculationService.SelectedRail.Proof).BendingResistance;
                RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);
                _bendingProofData.Add(new Point(_bendingResistanceViewModel.xMax.Value(_railLinearUnit), _bendingResistanceViewModel.Beta));
                // The end point at utilization zero closes the line at the full rail length.
                _bendingProofData.Add(new Point(RailLength, 0));
            }
        }

        /// <summary>
        /// Strictly below the limit passes, so a value equal to the limit shows the error icon,
        /// while the text views colour it green.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < Contracts.ProgramProperties.MaxStressUtilization;
        }

        /// <summary>
        /// Gets the header text displayed in the treeview.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                return GeneralResource.ResultOverviewForBendingFailure;
            }
        }

        /// <summary>
        /// Gets the description for the bending proof resistance section in the result overview.
        /// </summary>
        public string BendingProofDescription { get { return GeneralResource.BendingProofResistance + ":"; } }
        /// <summary>
        /// Gets the desciption for the x-axis of the result overview chart.
        /// </summary>
        public string XAxisDescription { get { return string.Format("{0} [{1}]", GeneralResource.RailLength, _railLinearUnit); } }
        /// <summary>
        /// Gets the desciption for the y-axis of the result overview chart.
        /// </summary>
        public string YAxisDescription { get { return GeneralResource.utilization; } }

        /// <summary>
        /// Gets the proof status for the bending resistance of the cross section.
        /// </summary>
        public ProofStatus BendingProofStatus
        {
            get
            {
                // Read on every access, so the icon follows the current proof of the selected rail
                // rather than the values captured for the chart.
                Contracts.IBendingResistanceChannelProofICC _bendingResistance = ((Contracts.IRailProofICC)_calculationService.SelectedRail.Proof).BendingResistance;
                if (ProofIsSuccesfull(_bendingResistance.Beta))
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }

        /// <summary>
        /// Gets or sets the bending proof data.
        /// </summary>
        public PointCollection BendingProofData { get { return _bendingProofData; } set { _bendingProofData = value; } }
    }

    /// <summary>Represents the EOTA-specific part of the view for result summary of bending utilization.</summary>
    public class SummaryBendingResistanceEotaViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Resolved once at construction; later changes of the selected rail are not picked up by
        /// GetProofData.
        /// </summary>
        private Contracts.ICalculationService _calculationService = Services.ApplicationServices.getService<Contracts.ICalculationService>();
        private Contracts.IMeasurementService _measurementService = Services.ApplicationServices.getService<Contracts.IMeasurementService>();
        private PointCollection _bendingProofData;
        private string _railLinearUnit;

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryBendingResistanceEotaViewModel"/> class.
        /// </summary>
        public SummaryBendingResistanceEotaViewModel()
            : base()
        {
            // Without the measurement service the unit symbol stays null and is passed as-is to
            // the Value calls below.
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }
            _bendingProofData = new PointCollection();
            GetProofData();
        }

        /// <summary>
        /// Two chart points: BetaM_flex at xMax and zero at the rail length, e.g. (300, 0.8) and
        /// (1000, 0).
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null)
            {
                // The cast assumes an EOTA proof on the selected rail; other proof types throw
                // InvalidCastException.
                Contracts.IBendingResistanceChannelProofEOTA _bendingResistanceViewModel = ((Contracts.IRailProofEOTA)_calculationService.SelectedRail.Proof).BendingResistance;
                RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);
                _bendingProofData.Add(new Point(_bendingResistanceViewModel.xMax.Value(_railLinearUnit), _bendingResistanceViewModel.BetaM_flex));
                _bendingProofData.Add(new Point(RailLength, 0));
            }
        }

        /// <summary>
        /// Strictly below the limit passes; a value equal to the limit shows the error icon.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < Contracts.ProgramProperties.MaxStressUtilization;
        }

        /// <summary>
        /// Gets the header text displayed in the treeview.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                return GeneralResource.ResultOverviewForBendingFailure;
            }
        }

        /// <summary>
        /// Gets the description for the bending proof resistance section in the result overview.
        /// </summary>
        public string BendingProofDescription { get { return GeneralResource.BendingProofResistance + ":"; } }
        /// <summary>
        /// Gets the desciption for the X axis of the result overview chart.
        /// </summary>
        public string XAxisDescription { get { return string.Format("{0} [{1}]", GeneralResource.RailLength, _railLinearUnit); } }
        /// <summary>
        /// Gets the desciption for the Y axis of the result overview chart.
        /// </summary>
        public string YAxisDescription { get { return GeneralResource.utilization; } }

        /// <summary>
        /// Gets the proof status for the bending resistance of the cross section.
        /// </summary>
        public ProofStatus BendingProofStatus
        {
            get
            {
                // Read on every access, so the icon reflects the current proof, not the chart data
                // captured at construction.
                Contracts.IBendingResistanceChannelProofEOTA _bendingResistance = ((Contracts.IRailProofEOTA)_calculationService.SelectedRail.Proof).BendingResistance;
                if (ProofIsSuccesfull(_bendingResistance.BetaM_flex))
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }

        /// <summary>
        /// Gets or sets the bending proof data.
        /// </summary>
        public PointCollection BendingProofData { get { return _bendingProofData; } set { _bendingProofData = value; } }
    }
}
