/*
 * Drives the status bar: it shows the application name and background, the symbols and choice
 * lists of the main length, line-load and point-load units, the current design code, a calculation
 * progress bar and a PDF-busy flag. The constructor fills the three unit lists once. OnLoaded
 * attaches this view model to the measurement and calculation services and subscribes to the plus,
 * PDF-printing and printing services, and OnUnLoaded undoes each of these, so the two must run as
 * a pair. Service callbacks update private fields and raise PropertyChanged so bindings read the
 * getters again. Unit symbols are not stored; each get reads them from the measurement service.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using VALDEZO.Contracts;
using System.Linq;
using SellaVia.Measurement;
using FentaVan.Extensions;
using SellaVia.Common;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Provides data and functionality of <see cref="VALDEZO.View.StatusBar"/>.
    /// </summary>
    public class StatusBarViewModel : ViewControllerAttachedViewModel,
        IMeasurementServiceListener,
        ICalculationStartedListener,
        ICalculationServiceListener,
        ICalculationCalculatedListener,
        ICalculationProgressChangedListener,
        ICalculationCanceledListener,
        SellaVia.Common.IView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusBarViewModel"/> class.
        /// </summary>
        public StatusBarViewModel()
        {
            // Default name until the plus service reports a change; OnPlusServiceChanged then
            // switches it between "VALDEZO" and "VALDEZO-Plus".
            m_application = "VALDEZO";

            // Symbols of length units left out of the status-bar choice list. The filter below
            // compares each entry with MeasurementUnit.Symbol, so an entry must match a symbol
            // exactly, including case.
            List<string> notAvailableLinearUnits =new List<string>()
            {
                "km",
                "yard",
                "mi",
                "nm",
                "µm"
            };

            m_mainLinearUnitCollection = new ViewModelCollection<StatusBarMainLinearUnitViewModel>();

            // OfType keeps only the entries that are MeasurementUnit<Linear>, and then units whose
            // symbol is in the exclusion list are dropped. ToArray takes a snapshot before the
            // loop adds view models. For example, if GetUnits yielded mm, cm, m and km, only mm,
            // cm and m would get a list entry, in that order.
            foreach (MeasurementUnit<Linear> unit in  Linear.GetUnits().OfType<MeasurementUnit<Linear>>().Where(n =>!notAvailableLinearUnits.Contains(n.Symbol)).ToArray())
            {
                m_mainLinearUnitCollection.Add(new StatusBarMainLinearUnitViewModel(unit));
            }


            m_mainLineloadUnitCollection = new ViewModelCollection<StatusBarMainLineloadUnitViewModel>();

            // Line-load units are all listed, with no exclusion filter. The typed foreach casts
            // each element, so an element that is not a MeasurementUnit<Lineload> throws
            // InvalidCastException.
            foreach (MeasurementUnit<Lineload> unit in Lineload.GetUnits())
            {
                m_mainLineloadUnitCollection.Add(new StatusBarMainLineloadUnitViewModel(unit));
            }


            // Only the point-load unit with symbol "MN" is excluded, using the same exact symbol
            // match as for length units.
            List<string> notAvailablePointloadUnits = new List<string>()
            {
                "MN"
            };

            m_mainPointloadUnitCollection = new ViewModelCollection<StatusBarMainPointloadUnitViewModel>();

            foreach (MeasurementUnit<Pointload> unit in Pointload.GetUnits().OfType<MeasurementUnit<Pointload>>().Where(n => !notAvailablePointloadUnits.Contains(n.Symbol)).ToArray())
            {
                m_mainPointloadUnitCollection.Add(new StatusBarMainPointloadUnitViewModel(unit));
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the application name - VALDEZO or VALDEZO-Plus.
        /// </summary>
        public String Application
        {
            get
            {
                return m_application;
            }
            set
            {
                // Raises PropertyChanged only on a real change, compared ordinally by
                // String.Equals, so repeated plus-service notifications with the same state cause
                // no rebinding.
                if (!String.Equals(m_application, value))
                {
                    m_application = value;
                    firePropertyChangedEvent(m_applicationArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the application background brush - None or Orange.
        /// </summary>
        public Brush Background
        {
            get
            {
                return m_background;
            }
            set
            {
                // Object.Equals handles null on both sides. This matters because the plain edition
                // sets the background to null.
                if (!Object.Equals(m_background, value))
                {
                    m_background = value;
                    firePropertyChangedEvent(m_backgroundArgs);
                }
            }
        }

        /// <summary>
        /// The units symbol of the length.
        /// </summary>
        public string MainLinearUnitSymbol
        {
            get
            {
                // Falls back to centimetres while the base class provides no measurement service.
                // The line-load and point-load getters below fall back to kN/m and kN in the same
                // way.
                if (MeasurementService != null)
                {
                    return MeasurementService.MainLinearUnit.Symbol;
                }

                return Linear.cm.Symbol;
            }
        }

        public string DesignCode_ToolTip
        {
            get
            {
                return "Current basis of calculation";
            }
        }
        public IEnumerable<StatusBarMainLinearUnitViewModel> MainLinearUnits { get { return m_mainLinearUnitCollection; } }

        /// <summary>
        /// The units symbol of the lineload.
        /// </summary>
        public string MainLineloadUnitSymbol
        {
            get
            {
                if (MeasurementService != null)
                {
                    return MeasurementService.MainLineloadUnit.Symbol;
                }

                return Lineload.kN_m.Symbol;
            }
        }
        public IEnumerable<StatusBarMainLineloadUnitViewModel> MainLineloadUnits { get { return m_mainLineloadUnitCollection; } }

        /// <summary>
        /// The units symbol of the pointload.
        /// </summary>
        public string MainPointloadUnitSymbol
        {
            get
            {
                if (MeasurementService != null)
                {
                    return MeasurementService.MainPointloadUnit.Symbol;
                }

                return Pointload.kN.Symbol;
            }
        }

        public string DesignCode
        {
            get
            {
                // Looks up the design code stored under Position.Common.DesignCode and lets the
                // factory turn it into display text. Nothing is cached, so each PropertyChanged
                // for DesignCode makes the binding read it again.
                return ImageTextObjectProviderFactory.getDesignCodeString(DesignCodeService[Position.Common.DesignCode]);
            }
        }

        public IEnumerable<StatusBarMainPointloadUnitViewModel> MainPointloadUnits { get { return m_mainPointloadUnitCollection; } }

        /// <summary>
        /// Gets whether the ProgressBar is visible.
        /// </summary>
        public Visibility ProgressBarVisibility
        {
            get => progressBarVisibility;
        }

        /// <summary>
        /// Gets the value of ProgressBar.
        /// </summary>
        public double ProgressBarValue
        {
            get => progressBarValue;
        }

        /// <summary>
        /// Gets or sets if valdezo pdf is generating
        /// </summary>
        public bool IsPdfWorking
        {
            get
            {
                return m_isPdfWorking;
            }
            set
            {
                if (!Object.Equals(m_isPdfWorking, value))
                {
                    m_isPdfWorking = value;
                    firePropertyChangedEvent(m_isPdfWorkingArgs);
                }
            }
        }

        #endregion

        #region IListener

        /// <summary>
        /// Each attach or subscription here has a matching detach or unsubscription in OnUnLoaded.
        /// If a load is not followed by an unload, the services keep a reference to this view model
        /// and go on calling it.
        /// </summary>
        protected internal override void OnLoaded()
        {
            // add this as listener of the measurementService
            if (MeasurementService != null)
            {

                MeasurementService.attach(this);

            }

            if (CalculationService != null)
            {
                CalculationService.attach(this);
            }


            IPlusService plusService = this.getService<IPlusService>();

            if (plusService != null)
            {
                plusService.PropertyChanged += new PropertyChangedEventHandler(OnPlusServiceChanged);
            }


            IPdfPrintingService pdfPrintingService = getService<IPdfPrintingService>();

            if (pdfPrintingService != null)
            {
                pdfPrintingService.PropertyChanged += new PropertyChangedEventHandler(OnPdfServiceChanged);
            }

            IPrintingService printingService = getService<IPrintingService>();

            if (printingService != null)
            {
                printingService.PropertyChanged += PrintingService_PropertyChanged;
            }

        }

        /// <summary>
        /// The services are fetched again with getService, so the handlers are removed only if the
        /// same instances come back as at load time. Removing a newly created delegate works
        /// because delegates compare equal when they wrap the same method on the same target.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            if (MeasurementService != null)
            {

                MeasurementService.detach(this);
            }

            if (CalculationService != null)
            {
                CalculationService.detach(this);
            }


            IPlusService plusService = this.getService<IPlusService>();

            if (plusService != null)
            {
                plusService.PropertyChanged -= new PropertyChangedEventHandler(OnPlusServiceChanged);
            }


            IPdfPrintingService pdfPrintingService = getService<IPdfPrintingService>();

            if (pdfPrintingService != null)
            {
                pdfPrintingService.PropertyChanged -= new PropertyChangedEventHandler(OnPdfServiceChanged);
            }

            IPrintingService printingService = getService<IPrintingService>();

            if (printingService != null)
            {
                printingService.PropertyChanged -= PrintingService_PropertyChanged;
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// m_isDisposed makes a second call skip the managed cleanup, while base.Dispose is still
        /// called every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    m_mainLinearUnitCollection.Dispose();
                }
                m_isDisposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion


        #region IMeasurementServiceListener
        #region explicite method pattern

        /// <summary>
        /// Maps the name of the changed measurement-service property to the symbol property that
        /// depends on it, so only that one binding refreshes; other names are ignored. For example,
        /// a change of MainLineloadUnit raises PropertyChanged for MainLineloadUnitSymbol, whose
        /// getter then reads the new unit from the service.
        /// </summary>
        void IMeasurementServiceListener.OnMeasurementUnitChanged(Object sender, String propertyName, MeasurementUnit unit)
        {
            if (String.Equals(propertyName, nameof(MeasurementService.MainLinearUnit)))
            {

                this.firePropertyChangedEvent("MainLinearUnitSymbol");

            }
            else if (String.Equals(propertyName, nameof(MeasurementService.MainLineloadUnit)))
            {

                this.firePropertyChangedEvent("MainLineloadUnitSymbol");

            }
            else if (String.Equals(propertyName, nameof(MeasurementService.MainPointloadUnit)))
            {

                this.firePropertyChangedEvent("MainPointloadUnitSymbol");

            }
        }

        #endregion
        #endregion

        #region ICalculationStartedListener

        /// <summary>
        /// Shows the progress bar when a calculation starts. OnCalculated and OnCanceled hide it
        /// again, so the bar is visible only between a start and one of those two endings.
        /// </summary>
        public void OnStarted(object sender, EventArgs e)
        {
            progressBarVisibility = Visibility.Visible;
            firePropertyChangedEvent(nameof(ProgressBarVisibility));
        }

        #endregion

        #region ICalculateCalculatedListener

        public void OnCalculated(object sender, IResults result)
        {
            progressBarVisibility = Visibility.Hidden;
            firePropertyChangedEvent(nameof(ProgressBarVisibility));
        }

        #endregion

        #region ICalculateProgressChangedListener

        public void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // ProgressPercentage is an int and is stored as a double for binding to the bar; a
            // report of 45 puts the bar at 45.
            progressBarValue = e.ProgressPercentage;
            firePropertyChangedEvent(nameof(ProgressBarValue));
        }

        #endregion

        #region ICalculationCanceledListener

        public void OnCanceled(object sender, EventArgs e)
        {
            progressBarVisibility = Visibility.Hidden;
            firePropertyChangedEvent(nameof(ProgressBarVisibility));
        }

        #endregion

        #region ViewController changed
        /// <summary>
        /// Refreshes DesignCode when the model is replaced ("IModel") or when its design code
        /// changes ("Common.DesignCode"); other property names are ignored.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                    firePropertyChangedEvent(nameof(this.DesignCode));
                    break;
                case "Common.DesignCode":
                    firePropertyChangedEvent(nameof(this.DesignCode));
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The sender is cast without a check, so this handler must be attached only to an
        /// IPlusService. On an "IsActive" notification it reads Enabled for the new state: enabled
        /// gives "VALDEZO-Plus" on an orange background, and disabled gives "VALDEZO" with no
        /// background brush.
        /// </summary>
        private void OnPlusServiceChanged(object sender, PropertyChangedEventArgs e)
        {
            IPlusService ipservice = (IPlusService)sender;

            if (e.PropertyName == "IsActive")
            {
                this.Application = ipservice.Enabled ? "VALDEZO-Plus" : "VALDEZO";
                this.Background = ipservice.Enabled ? Brushes.Orange : null;
            }
        }

        /// <summary>
        /// Copies the PDF service's IsWorking into IsPdfWorking. PrintingService_PropertyChanged
        /// writes the same flag from IPrintingService.IsPDFWorking, so whichever service reports
        /// last sets the value.
        /// </summary>
        private void OnPdfServiceChanged(object sender, PropertyChangedEventArgs e)
        {
            IPdfPrintingService service = (IPdfPrintingService)sender;

            if (e.PropertyName == nameof(service.IsWorking))
            {
                IsPdfWorking = service.IsWorking;
            }
        }

        private void PrintingService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IPrintingService service = (IPrintingService)sender;

            if (e.PropertyName == nameof(service.IsPDFWorking))
            {
                IsPdfWorking = service.IsPDFWorking;
            }
        }

        #region field

        // PropertyChangedEventArgs
        static readonly PropertyChangedEventArgs m_applicationArgs = EventExtensions.CreatePropertyChangedArgs<StatusBarViewModel>(o => o.Application);
        /// <summary>
        /// Created once per type and shared by all instances; each setter passes its own argument
        /// object to firePropertyChangedEvent.
        /// </summary>
        static readonly PropertyChangedEventArgs m_backgroundArgs = EventExtensions.CreatePropertyChangedArgs<StatusBarViewModel>(o => o.Background);
        static readonly PropertyChangedEventArgs m_isPdfWorkingArgs = EventExtensions.CreatePropertyChangedArgs<StatusBarViewModel>(o => o.IsPdfWorking);

        // store the values of Application name and Background 
        private string m_application;
        private Brush m_background;

        /// <summary>
        /// Filled once in the constructor and exposed read-only through MainLinearUnits,
        /// MainLineloadUnits and MainPointloadUnits.
        /// </summary>
        private ViewModelCollection<StatusBarMainLinearUnitViewModel> m_mainLinearUnitCollection;
        private ViewModelCollection<StatusBarMainLineloadUnitViewModel> m_mainLineloadUnitCollection;
        private ViewModelCollection<StatusBarMainPointloadUnitViewModel> m_mainPointloadUnitCollection;


        ///<summary>
        ///Store the visible status of progressBar.
        ///</summary>
        private Visibility progressBarVisibility = Visibility.Hidden;

        ///<summary>
        /// Store the value of progressBar.
        ///</summary>
        private double progressBarValue = 0;

        /// <summary>
        /// Starts false, and only the PDF and printing service handlers change it, through
        /// IsPdfWorking.
        /// </summary>
        private bool m_isPdfWorking = false;
        private bool m_isDisposed;

        #endregion
    }
}
