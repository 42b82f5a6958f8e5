/*
 * Builds chart data and status icons for a bolt utilization summary of the rail selected by
 * RailLocationIndex. The chart series are only filled by Init, which reads RailLocationIndex and
 * Position, so both must be set before calling it. GetBoltProofData fills up to four point series,
 * each plotting one utilization value per load position along the rail and ending with a point at
 * the rail length and zero. The main series is filled whenever the rail proof is a DIBt proof,
 * while the MRd, NEd and fire series are filled only when their conditions hold. The visibility
 * properties show a chart only when its series exists, and the status properties re-read the proof
 * on every get to pick an OK or error icon.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryBoltsDIBtViewModel : ResultViewModelBase
    {
        #region Private member

        /// <summary>
        /// Main series of (load position, BetaFRd) points; it is created empty in the constructor,
        /// so it is never null, binds before Init, and each further Init call appends to it.
        /// </summary>
        private PointCollection _boltProofData;

        /// <summary>
        /// Stays null unless the bolt is a stand-off fixing with a lever arm above 1E-5 mm;
        /// MRdVisibility tests this null.
        /// </summary>
        private PointCollection _boltProofMRdData;

        /// <summary>
        /// Created only together with the MRd series, and only when the total selected proof has a
        /// BetaNEd above zero; null otherwise.
        /// </summary>
        private PointCollection _boltProofNEdData;

        /// <summary>
        /// Created only when the fire resistance class is anything other than None.
        /// </summary>
        private PointCollection _boltProofFFRData;

        //Servicehandle
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();

        private ICalculationService _calculationService;

        /// <summary>
        /// Use the default rail linear unit from the settings
        /// </summary>
        private MeasurementUnit _railLinearUnit;

        #endregion

        

        #region Constructor 

        /// <summary>
        /// Default constructor
        /// </summary>
        public SummaryBoltsDIBtViewModel()
        {
            // Guarded because the lookup result may be null; the unit then keeps its default
            // value.
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit;
            }

            _boltProofData = new PointCollection();

            _calculationService = ApplicationServices.getService<ICalculationService>();

        }

        #endregion

        #region Public functions

        /// <summary>
        /// Fills the chart series; calling it more than once appends a further set of points to
        /// BoltProofData.
        /// </summary>
        public void Init()
        {
            GetBoltProofData();
        }



        private void GetBoltProofData()
        {
            // ElementAt picks the variation by position, so RailLocationIndex must lie between
            // zero and the count minus one.
            IRail rail = _calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail;

            // RailLength becomes the x value of every closing point, and it uses the same unit as
            // the load positions below, so all points share one axis scale.
            RailLength = rail.Properties.Length[_measurementService.RailLinearUnit];

            // The as cast yields null for any proof that is not a DIBt proof, and in that case no
            // series receives data.
            IRailProofDIBt proof = rail.Proof as IRailProofDIBt;

            if (_calculationService != null && proof != null)
            {
                // The 1E-5 tolerance treats a lever arm such as 0.000001 mm as zero, so a
                // stand-off fixing with no real lever arm gets no MRd plot; the NEd series is
                // nested here, so it can only appear when MRd does.
                if (Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[Linear.mm] > 1E-5)
                {
                    _boltProofMRdData = new PointCollection();

                    if (proof.BoltProofTotal.SelectedProof != null && proof.BoltProofTotal.SelectedProof.BetaNEd > 0)
                    {
                        _boltProofNEdData = new PointCollection();
                    }
                }

                // Any fire resistance class other than None adds the fire exposure series.
                if (Position.FireProtection.FireResistance != EFireResistance.None)
                {
                    _boltProofFFRData = new PointCollection();
                }

                foreach (IBoltProofperLoadDIBt proofPerLoad in proof.BoltProofTotal.ProofsPerLoad)
                {
                    // An infinite utilization, positive or negative, is drawn as 10 so the point
                    // stays finite; for example BetaFRd = +∞ at load x = 1.5 gives the point (1.5,
                    // 10), while 0.7 gives (1.5, 0.7).
                    double betaFRd = double.IsInfinity(proofPerLoad.SelectedProof.BetaFRd) ? 10 : proofPerLoad.SelectedProof.BetaFRd;
                    _boltProofData.Add(new Point(proofPerLoad.SelectedProof.Load.x[_measurementService.RailLinearUnit], betaFRd));

                    // Each optional series gets a point for a load only if it was created above,
                    // so all created series share the same x values in the same order.
                    if (_boltProofMRdData != null)
                    {
                        // The variable betaFRd is reused here and below to hold MRd, NEd and FFR
                        // values, with the same substitution of 10 for infinity.
                        betaFRd = double.IsInfinity(proofPerLoad.SelectedProof.BetaMRd) ? 10 : proofPerLoad.SelectedProof.BetaMRd;
                        _boltProofMRdData.Add(new Point(proofPerLoad.SelectedProof.Load.x[_measurementService.RailLinearUnit], betaFRd));
                    }

                    if (_boltProofNEdData != null)
                    {
                        betaFRd = double.IsInfinity(proofPerLoad.SelectedProof.BetaNEd) ? 10 : proofPerLoad.SelectedProof.BetaNEd;
                        _boltProofNEdData.Add(new Point(proofPerLoad.SelectedProof.Load.x[_measurementService.RailLinearUnit], betaFRd));
                    }

                    if (_boltProofFFRData != null)
                    {
                        betaFRd = double.IsInfinity(proofPerLoad.SelectedProof.BetaFFR) ? 10 : proofPerLoad.SelectedProof.BetaFFR ;
                        _boltProofFFRData.Add(new Point(proofPerLoad.SelectedProof.Load.x[_measurementService.RailLinearUnit], betaFRd));
                    }
                }

                // Every created series ends at (RailLength, 0); with loads at 1.0 and 2.0 on a 3.0
                // rail, the main series becomes (1.0, b1), (2.0, b2), (3.0, 0), and with no loads
                // it holds only that closing point.
                _boltProofData.Add(new Point(RailLength, 0));

                if(_boltProofMRdData != null)
                {
                    _boltProofMRdData.Add(new Point(RailLength, 0));
                }

                if(_boltProofNEdData != null)
                {
                    _boltProofNEdData.Add(new Point(RailLength, 0));
                }

                if(_boltProofFFRData != null)
                {
                    _boltProofFFRData.Add(new Point(RailLength, 0));
                }

            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The header text of the UC
        /// </summary>
        public override string HeaderText
        {
            get { return GeneralResource.ResultOverviewForScrew; }
        }

        /// <summary>
        /// The bolt proof description text of the UC
        /// </summary>
        public string BoltProofDescription
        {
            // The MRd, NEd and fire descriptions below follow this pattern, adding a suffix or
            // using another resource word inside the parentheses.
            get { return $"{GeneralResource.ScrewProof}: ({GeneralResource.MaximumLoad})"; }
        }

        /// <summary>
        /// The bolt proof MRd description text of the UC
        /// </summary>
        public string BoltProofMRdDescription
        {
            get { return $"{GeneralResource.ScrewProof}: ({GeneralResource.MaximumLoad} MRd)"; }
        }

        /// <summary>
        /// The bolt proof NEd description text of the UC
        /// </summary>
        public string BoltProofNEdDescription
        {
            get { return $"{GeneralResource.ScrewProof}: ({GeneralResource.MaximumLoad} NEd)"; }
        }

        /// <summary>
        /// The bolt proof FFR description text of the UC
        /// </summary>
        public string BoltProofFFRDescription
        {
            get { return $"{GeneralResource.ScrewProof}: ({GeneralResource.FireExposure})"; }
        }

        /// <summary>
        /// The rail length text for x axis
        /// </summary>
        public string XAxisDescription
        {
            get { return GeneralResource.RailLength; }
        }

        /// <summary>
        /// The utilization text for the y axis
        /// </summary>
        public string YAxisDescription
        {
            get { return GeneralResource.utilization; }
        }

        /// <summary>
        /// Bolt proof status
        /// </summary>
        public ProofStatus BoltProofStatus
        {
            get
            {
                // Reads the proof anew on each get and casts it directly, so it expects a DIBt
                // proof; the result is OK only when a total selected proof exists and reports
                // success, and a missing proof gives the error icon.
                IRailProofDIBt railProofDIBt = (IRailProofDIBt)_calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof;

                if (railProofDIBt.BoltProofTotal.SelectedProof != null && railProofDIBt.BoltProofTotal.SelectedProof.IsSuccessful)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }
        }

        /// <summary>
        /// Bolt proof MRd status
        /// </summary>
        public ProofStatus BoltProofMRdStatus
        {
            get
            {
                IRailProofDIBt railProofDIBt = (IRailProofDIBt)_calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof;

                // Unlike the charts, no infinity substitution applies here: a BetaMRd of 0.9 or
                // exactly 10 gives OK, while 10.5 or +∞ gives the error icon. The NEd and fire
                // statuses use the same limit on their own beta, and they are computed even when
                // the matching chart is hidden.
                if (railProofDIBt.BoltProofTotal.SelectedProof != null && railProofDIBt.BoltProofTotal.SelectedProof.BetaMRd <= 10)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }
        }

        /// <summary>
        /// Bolt proof NEd status
        /// </summary>
        public ProofStatus BoltProofNEdStatus
        {
            get
            {
                IRailProofDIBt railProofDIBt = (IRailProofDIBt)_calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof;

                if (railProofDIBt.BoltProofTotal.SelectedProof != null && railProofDIBt.BoltProofTotal.SelectedProof.BetaNEd <= 10)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }
        }

        /// <summary>
        /// Bolt proof FFR status
        /// </summary>
        public ProofStatus BoltProofFFRStatus
        {
            get
            {
                IRailProofDIBt railProofDIBt = (IRailProofDIBt)_calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof;

                if (railProofDIBt.BoltProofTotal.SelectedProof != null && railProofDIBt.BoltProofTotal.SelectedProof.BetaFFR <= 10)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }
        }

        /// <summary>
        /// Bolt proof data
        /// </summary>
        public PointCollection BoltProofData
        {
            get { return _boltProofData; }
            set { _boltProofData = value; }
        }

        /// <summary>
        /// Bolt proof MRd data
        /// </summary>
        public PointCollection BoltProofMRdData
        {
            // Assigning null here hides the MRd chart, because MRdVisibility is derived only from
            // this null check; the NEd and fire setters behave the same way.
            get { return _boltProofMRdData; }
            set { _boltProofMRdData = value; }
        }

        /// <summary>
        /// Bolt proof NEd data
        /// </summary>
        public PointCollection BoltProofNEdData
        {
            get { return _boltProofNEdData; }
            set { _boltProofNEdData = value; }
        }

        /// <summary>
        /// Bolt proof FFR data
        /// </summary>
        public PointCollection BoltProofFFRData
        {
            get { return _boltProofFFRData; }
            set { _boltProofFFRData = value; }
        }

        /// <summary>
        /// Visibility of MRd plot and UC
        /// </summary>
        public Visibility MRdVisibility
        {
            get 
            {
                // Hidden rather than Collapsed, so the plot keeps its layout space; the series is
                // null when GetBoltProofData skipped it or Init has not run yet.
                if (_boltProofMRdData == null)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Visibility of NEd plot and UC
        /// </summary>
        public Visibility NEdVisibility
        {
            get
            {
                if (_boltProofNEdData == null)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Visibility of FFR plot and UC
        /// </summary>
        public Visibility FFRVisibility
        {
            get
            {
                if (_boltProofFFRData == null)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }

        #endregion
    }
}
