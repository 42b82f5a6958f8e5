using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia;
using SellaVia.Common;
using SellaVia.Contact;
using SellaVia.Log;
using SellaVia.TestWriter.Contracts;
using SellaVia.WPF.Controlls.PrintPreviewDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using FentaVan.Extensions;

namespace VALDEZO.MergedPrinting.Services
{
    /// <summary>
    /// Service to booking the Mergedprinting service
    /// </summary>
    public class MergedPrintingService : IMergedPrintingService, IDisposable, INotifyCollectionChanged
    {
        /// <summary>
        /// lock object for synchronisation.
        /// </summary>
        private object m_lock = new object();
        private BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        private PrintingControler m_controler;
        private List<IPosition> m_list = new List<IPosition>();

        private bool m_WithPreview;
        /// <summary>
        /// defines a constructor for the mergedprinting service.
        /// </summary>
        public MergedPrintingService()
        {
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.WorkerReportsProgress = true;
            m_backgroundWorker.DoWork += new DoWorkEventHandler(OnDoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
            Positions = new ObservableCollection<IPosition>();
            // Test recording is on by default, which hides most status messages.
            IsTestRecord = true;
        }

        #region IMergedPrintingService Members

        public string Name
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        #region Private Properties

        /// <summary>
        /// component application services
        /// </summary>
        private IApplicationService ServiceContainer
        {
            get;
            set;
        }

        /// <summary>
        /// collection of the position to mergedprinting
        /// </summary>
        internal ObservableCollection<IPosition> Positions
        {
            get;
            private set;
        }

        /// <summary>
        /// option to printing arguments
        /// </summary>
        internal IPrintOption PrintOption
        {
            get;
            private set;
        }

        /// <summary>
        /// defines the properties for print with or without dialog.
        /// </summary>
        private IMergePrintingParameter PrintingParameter
        {
            get;
            set;
        }

        /// <summary>
        /// interface implemented from IPrintingObject
        /// </summary>
        private PrintingControler Controler
        {
            get
            {
                return this.m_controler;
            }
            set
            {
                if (value != this.Controler)
                {
                    if (this.Controler != null)
                    {
                        this.Controler.PrintingStarted -= new EventHandler(OnPrintingStarted);
                        this.Controler.InformationChanged -= new NotifyInformationEventHandler(OnInformationChanged);
                        this.Controler.PrintingEnded -= new EventHandler(OnPrintingEnded);
                    }

                    this.m_controler = value;

                    if (this.Controler != null)
                    {
                        this.Controler.PrintingStarted += new EventHandler(OnPrintingStarted);
                        this.Controler.InformationChanged += new NotifyInformationEventHandler(OnInformationChanged);
                        this.Controler.PrintingEnded += new EventHandler(OnPrintingEnded);
                    }
                }
            }
        }


        #endregion Private Properties

        #region Events
        /// <summary>
        /// notifies that the OnInformationChanged event was fired
        /// </summary>
        public event NotifyInformationEventHandler InformationChanged;
        /// <summary>
        /// notifies that the PROGRESS_START event was fired
        /// </summary>
        public event EventHandler ProgressStart;
        /// <summary>
        /// notifies that the PROGRESS_CHANGED event was fired
        /// </summary>
        event ProgressChangedEventHandler IMergedPrintingService.ProgressChanged
        {
            // Progress handlers attach to the background worker, so they fire on the UI thread
            // that started it.
            add
            {
                lock (this.m_lock)
                {
                    this.m_backgroundWorker.ProgressChanged += value;
                }
            }
            remove
            {
                lock (this.m_lock)
                {
                    this.m_backgroundWorker.ProgressChanged -= value;
                }
            }
        }
        /// <summary>
        /// notifies that the PROGRESS_END event was fired
        /// </summary>
        public event EventHandler ProgressEnd;
        /// <summary>
        /// notiifies that merged printing was finished
        /// </summary>
        public event EventHandler Finished;
        /// <summary>
        /// notifies that collection changed of the mergedprinting service
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            // Handlers attach to the Positions collection itself; it is never replaced, so they
            // stay valid.
            add
            {
                if (Positions != null)
                    Positions.CollectionChanged += value;
            }
            remove
            {
                if (Positions != null)
                    Positions.CollectionChanged -= value;
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// defines the property to check whether test writing at the time of printing in progress or not.
        /// </summary>
        public bool IsTestRecord
        {
            get;
            set;
        }
        /// <summary>
        /// defines a method to force redisplay at the time of printing.
        /// </summary>
        public static void DoEvents()
        {
            if (Application.Current != null)
            {
                // Invoking an empty action at Background priority lets all higher-priority
                // dispatcher work run first; used to pump the UI from busy-wait loops.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(
                (() =>
                {
                })));
            }
        }
        /// <summary>
        /// defines a method to free the service container.
        /// </summary>
        public void Dispose()
        {
            this.ServiceContainer = null;
        }
        /// <summary>
        /// defines a method to initialize the service container.
        /// </summary>
        /// <param name="sender"></param>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            this.ServiceContainer = sender;
        }
        /// <summary>
        /// defines a method to cancel the progress at the time of printing
        /// </summary>
        public void CancelProgress()
        {
            if (this.m_backgroundWorker.IsBusy)
                this.m_backgroundWorker.CancelAsync();
        }
        /// <summary>
        /// defines a method to show the preview for mergedprinting.
        /// </summary>
        /// <param name="withPreview"></param>
        /// <param name="parameter"></param>
        public void Show(bool withPreview, object parameter)
        {
            try
            {
                this.m_WithPreview = withPreview;
                this.PrintingParameter = null;
                // Clears earlier positions and clones the current print options, so the wizard
                // edits a copy.
                init();

                MergedPrintingWizard dialog = new MergedPrintingWizard(parameter);

                if (dialog.ShowDialog() == true)
                {
                    // The edited options are copied back into the application's printing service
                    // only after OK.
                    IPrintingService destination = this.ServiceContainer.GetService<IPrintingService>();
                    if (destination != null)
                        destination.Options.AdjustValues(this.PrintOption);


                    start();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write(ELogType.Fatal, ex);
            }
        }
        /// <summary>
        /// definies a method called when printing was started in <see cref="MergedPrintingService.PrintingControler"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrintingStarted(object sender, EventArgs e)
        {
            // Status messages are suppressed while test recording.
            if (!this.IsTestRecord)
                this.fireInformationChangedEvent("Printing Started");
        }
        /// <summary>
        /// definies a method called when printing information is changed in <see cref="MergedPrintingService.PrintingControler"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnInformationChanged(object sender, NotifyInformationEventArgs args)
        {
            this.fireInformationChangedEvent(args.Message);
        }
        /// <summary>
        /// definies a method called when printing was ended in <see cref="MergedPrintingService.PrintingControler"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrintingEnded(object sender, EventArgs e)
        {
            if (!this.IsTestRecord)
                this.fireInformationChangedEvent("Printing Ended");

            this.fireProgressEndEvent();
        }
        /// <summary>
        /// defines a method to initialize the service container.
        /// </summary>
        private void init()
        {
            this.Positions.Clear();
            IPrintingService destination = this.ServiceContainer.GetService<IPrintingService>();

            if (destination != null)
                this.PrintOption = destination.Options.Clone();
        }
        /// <summary>
        /// defines a method fireInformationChangedEvent.
        /// </summary>
        /// <param name="info"></param>
        private void fireInformationChangedEvent(string info)
        {
            if (InformationChanged != null)
                InformationChanged(this, new NotifyInformationEventArgs(info));
        }
        /// <summary>
        /// defines a method fireProgressStartEvent.
        /// </summary>
        private void fireProgressStartEvent()
        {
            if (this.ProgressStart != null)
                this.ProgressStart(this, EventArgs.Empty);
        }
        /// <summary>
        /// defines a method fireProgressEndEvent.
        /// </summary>
        private void fireProgressEndEvent()
        {
            if (this.ProgressEnd != null)
                this.ProgressEnd(this, EventArgs.Empty);
        }
        /// <summary>
        /// defines a method fireFinished.
        /// </summary>
        private void fireFinished()
        {
            if (this.Finished != null)
                this.Finished(this, EventArgs.Empty);
        }
        /// <summary>
        /// defines a method initialiaze the printing process.
        /// </summary>
        private void start()
        {
            // Any running worker is cancelled and awaited before a new controller is built.
            this.CancelProgress();

            while (this.m_backgroundWorker.IsBusy)
            {
                DoEvents();
            }

            // With no positions nothing starts, but Finished is also not raised.
            if (this.Positions.Count > 0)
            {
                this.fireProgressStartEvent();

                // The controller is built on the calling thread and handed straight to
                // OnRunWorkerCompleted instead of running the worker; the Positions collection is
                // passed by reference, so it must stay unchanged while printing.
                this.Controler = new PrintingControler(this.ServiceContainer.CreateNewRuntime(), this.Positions, this.IsTestRecord);

                // The args mimic a completed, not cancelled worker so the normal completion path
                // runs.
                RunWorkerCompletedEventArgs args = new RunWorkerCompletedEventArgs(this.Controler, null, false);
                this.OnRunWorkerCompleted(this, args);

            }

        }
        /// <summary>
        /// defines a method OnDoWork.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            MergedPrintingService service = e.Argument as MergedPrintingService;


            if (service != null)
            {
                service.Controler = new PrintingControler(service.ServiceContainer.CreateNewRuntime(), service.Positions);

                e.Result = service.Controler;
            }
        }
        /// <summary>
        /// defines a method reportProgress.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        private void reportProgress(object obj, int value)
        {
            if (obj is BackgroundWorker)
                ((BackgroundWorker)obj).ReportProgress(value);
        }
        /// <summary>
        /// defines a method OnRunWorkerCompleted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Result is PrintingControler && e.Result != null)
            {
                PrintingControler controler = (PrintingControler)e.Result;
                // Options and project must be set before the document prints, since BeginPrint and
                // Position read them.
                controler.PrintingObject.PrintOptions = this.PrintOption;

                controler.PrintingObject.Project = this.ServiceContainer.GetService<IDataElementService>().Root.Project;

                if (m_WithPreview)
                {
                    WPFPrintPreviewDialog dialog = new WPFPrintPreviewDialog();
                    dialog.Document = controler.PrintDocument;
                    dialog.Zoom = 1;
                    dialog.ShowInTaskbar = false;
                    dialog.Owner = Application.Current.MainWindow;

                    dialog.ShowDialog();
                }
                else
                {
                    // PdfPrint sets PrintingParameter and prints to the named printer; Show clears
                    // it and uses the printer dialog.
                    if (this.PrintingParameter == null)
                        this.printWithPrinterDialog(controler.PrintDocument);
                    else
                        this.printWithoutDialog(controler.PrintDocument);
                }

                // Disposal waits for the position loop and releases the runtime; Finished is
                // raised afterwards.
                controler.Dispose();
            }

            this.fireFinished();
        }
        /// <summary>
        /// printing with the printerdialog.
        /// </summary>
        /// <param name="document">printdocument</param>
        private void printWithPrinterDialog(PrintDocument document)
        {
            System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog();
            dialog.Document = document;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var printdocument = dialog.Document;

                try
                {
                    printdocument.Print();
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message, "Exception", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// printing without dialog.
        /// </summary>
        /// <param name="document">printdocument</param>
        private void printWithoutDialog(PrintDocument document)
        {
            try
            {
                document.PrinterSettings.PrinterName = this.PrintingParameter.PrinterName;

                document.Print();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Exception", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// defines a method to save the printing as pages to pdf file(s)
        /// </summary>
        /// <param name="parameter">printing parameter</param>
        public void PdfPrint(IMergePrintingParameter parameter)
        {
            // Throws for null before any state changes.
            this.PrintingParameter = parameter.ThrowIfNull("parameter");
            this.m_WithPreview = false;
            this.Positions.Clear();

            foreach (var position in parameter.Positions)
            {
                this.Positions.Add(position);
            }

            // Uses the caller's options directly, not a clone.
            this.PrintOption = parameter.PrintOptions;

            this.start();
        }
        #endregion Methods

        #endregion IMergedPrintingService Members

        #region nested class
        /// <summary>
        /// Controler class to prepare the mergedprinting
        /// </summary>
        private class PrintingControler : IPrintingObject
        {
            private delegate void FireInformationEventHandler(string info);
            private delegate void FirePrintingEventHandler();

            #region ctor
            /// <summary>
            /// defines a constructor for printingcontroler.
            /// </summary>
            public PrintingControler()
            {
                this.m_backgroundWorker.WorkerSupportsCancellation = true;
                this.m_backgroundWorker.WorkerReportsProgress = true;
                this.m_backgroundWorker.DoWork += new DoWorkEventHandler(OnDoWork);
                this.m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
            }

            /// <summary>
            /// defines a constructor for printingcontroler with runtime->serviceinterface,list position.
            /// </summary>
            /// <param name="runtime">serviceinterface</param>
            /// <param name="positions">list position</param>
            public PrintingControler(IApplicationService runtime, IList<IPosition> positions)
                : this()
            {
                this.Runtime = runtime;
                this.Positions = positions;
                this.PrintingObject = new PrintingObject();
                this.PrintingObject.ServiceContainer = runtime;
            }

            /// <summary>
            /// defines a constructor for printingcontroler with runtime->serviceinterface,list position & bool value.
            /// </summary>
            /// <param name="runtime">serviceinterface</param>
            /// <param name="positions">list position</param>
            /// <param name="isTestRecord">bool value</param>
            public PrintingControler(IApplicationService runtime, IList<IPosition> positions, bool isTestRecord)
                : this(runtime, positions)
            {
                this.IsTestRecord = isTestRecord;

                if (isTestRecord)
                {
                    this.TestWriter = ((IApplicationServices)this.Runtime).GetService(typeof(ITestWriterService)) as ITestWriterService;

                    if (this.TestWriter != null)
                    {
                        this.TestWriter.WriteTest += new EventHandler(OnWriteTest);

                    }


                      
                }

            }
            #endregion ctor

            #region events
            /// <summary>
            /// notifies wjem printing was started
            /// </summary>
            public event EventHandler PrintingStarted;
            /// <summary>
            /// notifies wjem printing was ended
            /// </summary>
            public event EventHandler PrintingEnded;
            /// <summary>
            /// notifies wjem information change oocurred
            /// </summary>
            public event NotifyInformationEventHandler InformationChanged;
            #endregion events



            #region private fields
            /// <summary>
            /// backgroundworker instance
            /// </summary>
            private BackgroundWorker m_backgroundWorker = new BackgroundWorker();
            /// <summary>
            /// printing object instance
            /// </summary>
            private PrintingObject m_printingObject;
            #endregion private fields


            #region Public Properties

            /// <summary>
            /// defines a property for check whether printing is in process or not.
            /// </summary>
            public bool IsPrinting
            {
                get;
                private set;
            }
            /// <summary>
            /// defines a property as printdocument which use for printing and print preview.
            /// </summary>
            public PrintDocument PrintDocument
            {
                get
                {
                    if (this.m_printingObject != null)
                        return this.m_printingObject.PrintDocument;

                    return null;
                }
            }
            /// <summary>
            /// defines a property of <see cref="MergedPrintingService.PrintingObject"/> type.
            /// </summary>
            internal PrintingObject PrintingObject
            {
                get
                {
                    return this.m_printingObject;
                }
                private set
                {
                    // The printing object cannot be replaced while a run is active.
                    if (this.IsPrinting)
                        throw new InvalidOperationException();

                    if (value != this.PrintingObject)
                    {
                        if (this.PrintingObject != null)
                        {
                            this.m_printingObject.PrintingStarted -= new EventHandler(OnPrintingStarted);
                            this.m_printingObject.InformationChanged -= new NotifyInformationEventHandler(OnInformationChanged);
                            this.m_printingObject.PrintingEnded -= new EventHandler(OnPrintingEnded);
                            this.m_printingObject.CancelEvent -= new EventHandler(OnPrintingCanceled);

                        }

                        this.m_printingObject = value;

                        if (this.PrintingObject != null)
                        {
                            this.m_printingObject.PrintingStarted += new EventHandler(OnPrintingStarted);
                            this.m_printingObject.InformationChanged += new NotifyInformationEventHandler(OnInformationChanged);
                            this.m_printingObject.PrintingEnded += new EventHandler(OnPrintingEnded);
                            this.m_printingObject.CancelEvent += new EventHandler(OnPrintingCanceled);

                            // The watermark text is set once here; iterate only toggles its
                            // visibility per position.
                            this.PrintingObject.PageFrame.WaterMarkText = Ressources.PrintOptionRessource.NotSuccessful;
                        }
                    }
                }
            }

            #endregion


            #region private properties
            /// <summary>
            /// holds the testrecording process.
            /// </summary>
            private bool IsTestRecord
            {
                get;
                set;
            }
            /// <summary>
            /// holds the testwriting process
            /// </summary>
            private ITestWriterService TestWriter
            {
                get;
                set;
            }
            /// <summary>
            /// defines a property of <see cref="SellaVia.Common.IApplicationServices"/> type.
            /// </summary>
            private IApplicationService Runtime
            {
                get;
                set;
            }
            /// <summary>
            /// defines a property of type generic ilist<IPosition>.
            /// </summary>
            private IList<IPosition> Positions
            {
                get;
                set;
            }


            #endregion private properties

            #region public methods


            /// <summary>
            /// defines a method to dispose the mergedprinting process.
            /// </summary>
            public void Dispose()
            {

                // Waits for the worker to stop before releasing the printing object and runtime it
                // uses.
                while (this.m_backgroundWorker.IsBusy)
                {
                    this.m_backgroundWorker.CancelAsync();
                    MergedPrintingService.DoEvents();
                }

                if (this.PrintingObject != null)
                    this.PrintingObject.Dispose();

                this.TestWriter = null;
                this.PrintingObject = null;
                this.Positions = null;
                ((IDisposable)this.Runtime).Dispose();
                this.Runtime = null;

            }
            /// <summary>
            /// defines a method to cancel the process.
            /// </summary>
            public void Cancel()
            {
                if (this.m_backgroundWorker.IsBusy)
                {
                    this.m_backgroundWorker.CancelAsync();
                }

                this.PrintingObject.Cancel();
            }
            #endregion public methods

            #region private member methods
            /// <summary>
            /// defines a method OnPrintingStarted which is fired when printing started.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnPrintingStarted(object sender, EventArgs e)
            {
                // Printing begins with the document's BeginPrint, so the position loop starts only
                // once preview or printer pulls pages.
                this.start();
            }
            /// <summary>
            /// defines a method OnInformationChanged which is fired when information is changed
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="args"></param>
            private void OnInformationChanged(object sender, NotifyInformationEventArgs args)
            {
                this.fireInformationChangedEvent(args.Message);
            }
            /// <summary>
            /// defines a method OnPrintingEnded which is fired when printing was ended
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnPrintingEnded(object sender, EventArgs e)
            {
                this.fireEndedEvent();
            }
            /// <summary>
            /// define a method OnPrintingCanceled which is fired when the printing was canceled
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnPrintingCanceled(object sender, EventArgs e)
            {
                this.m_backgroundWorker.CancelAsync();
                this.fireInformationChangedEvent("Canceled.");
            }
            /// <summary>
            /// DoWorkEvent handler
            /// </summary>
            /// <param name="sender">sender</param>
            /// <param name="e">argument</param>
            private void OnDoWork(object sender, DoWorkEventArgs e)
            {
                PrintingControler service = e.Argument as PrintingControler;

                if (service != null)
                {
                    service.iterate();
                }
            }
            /// <summary>
            /// RunWorkerCompleted event handler
            /// </summary>
            /// <param name="sender">sender object</param>
            /// <param name="e">argument</param>
            private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Resets the position after the loop so no stale position is printed again.
                this.PrintingObject.Position = null;
            }
            /// <summary>
            /// OnWriteTest event handler
            /// </summary>
            /// <param name="sender">source object</param>
            /// <param name="args">argument</param>
            private void OnWriteTest(object sender, EventArgs args)
            {

            }

            /// <summary>
            /// start printing process
            /// </summary>
            private void start()
            {
                //stop any running jobs
                while (this.m_backgroundWorker.IsBusy)
                {
                    this.m_backgroundWorker.CancelAsync();
                    MergedPrintingService.DoEvents();
                }

                // A run is not restarted after the printing object was cancelled.
                if (!this.PrintingObject.IsCanceled)
                {
                    this.fireStartedEvent();
                    this.m_backgroundWorker.RunWorkerAsync(this);
                }
            }
            #endregion private member methods

            #region public methods

            /// <summary>
            /// method containing the iteration over a collection of positions
            /// </summary>
            public void iterate()
            {
                VALDEZO.Contracts.IViewController viewController = Runtime.GetService<VALDEZO.Contracts.IViewController>();
                ICalculationService calculationSvc = Runtime.GetService<ICalculationService>();
                IDesignCodeService designSvc = Runtime.GetService<IDesignCodeService>();
                
                viewController.Enabled = true;

                

                int index = -1;
                foreach (IPosition position in this.Positions)
                {
                    index++;
                    // Works on a clone so the model set for calculation does not write back into
                    // the project's position.
                    IPosition duplicate = position.Clone();

                    if (m_backgroundWorker.CancellationPending)
                        return;

                    fireInformationChangedEvent("---------------");
                    fireInformationChangedEvent("Start Position " + duplicate.Name);
                    fireInformationChangedEvent(string.Empty);
                    fireInformationChangedEvent("Set Position " + duplicate.Name + " as Model");

                    viewController.SetModelWithIsDataWritingBack(duplicate);
                    calculationSvc.Start();

                    // The calculation runs on the dispatcher, so the dispatcher is pumped until it
                    // finishes; cancellation is checked on each pass.
                    while (calculationSvc.IsBusy)
                    {
                        if (this.m_backgroundWorker.CancellationPending)
                            return;

                        string str = "Calculating";

                        if (!IsTestRecord)
                        {
                            fireInformationChangedEvent(str);
                        }

                        MergedPrintingService.DoEvents();
                    }

                    if (!IsTestRecord)
                    {
                        fireInformationChangedEvent(duplicate.Name + " calculated");
                    }

                    // The printing object must be parked in wait before it gets a new Position,
                    // otherwise the release would be lost and the page thread would block for
                    // good.
                    while (!this.PrintingObject.IsWaiting)
                    {
                        if (this.m_backgroundWorker.CancellationPending)
                            return;

                        if (!IsTestRecord)
                        {
                            fireInformationChangedEvent("Doesn't wait");
                        }

                        MergedPrintingService.DoEvents();
                    }

                    // Uses the loop index, so a position listed more than once is counted at its
                    // own place in the list.
                    this.PrintingObject.HasNextPosition = index + 1 < Positions.Count;

                    if (!IsTestRecord)
                    {
                        fireInformationChangedEvent("HasNextPosition: " + this.PrintingObject.HasNextPosition);
                    }

                    if (this.m_backgroundWorker.CancellationPending)
                        return;

                    // Setting Position clears IsWaiting, which releases the wait loop in
                    // OnPrintingPage.
                    this.PrintingObject.Position = duplicate;
                    // The watermark set up in the PrintingObject setter is shown only for a
                    // position whose calculation failed.
                    this.PrintingObject.PageFrame.WaterMarkVisible = (!calculationSvc.IsSuccessful);
                    MergedPrintingService.DoEvents();

                    string strPrinting = "IsPrinting";
                    while (this.PrintingObject.IsPrinting)
                    {
                        if (this.m_backgroundWorker.CancellationPending)
                            return;

                        if (!IsTestRecord)
                        {
                            fireInformationChangedEvent(strPrinting);
                        }

                        MergedPrintingService.DoEvents();
                    }

                    if (!IsTestRecord)
                    {
                        fireInformationChangedEvent(string.Empty);
                        fireInformationChangedEvent("End Position " + duplicate.Name);
                        fireInformationChangedEvent("---------------");
                        fireInformationChangedEvent(Environment.NewLine);
                        fireInformationChangedEvent(Environment.NewLine);
                    }
                }
            }
            /// <summary>
            /// defines a method to iterate over a collection of positions
            /// </summary>
            /// <param name="start"></param>
            /// <param name="end"></param>
            public void iterate(int start, int end)
            {

            }
            #endregion public methods

            #region private methods
            /// <summary>
            /// defines a method fireStartedEvent.
            /// </summary>
            private void fireStartedEvent()
            {
                this.IsPrinting = true;

                if (PrintingStarted != null)
                    PrintingStarted(this, EventArgs.Empty);
            }
            /// <summary>
            /// defines a method fireEndedEvent.
            /// </summary>
            private void fireEndedEvent()
            {
                this.IsPrinting = false;

                if (this.TestWriter != null)
                {


                    // The test writer handler is removed when printing ends so the controller is
                    // not kept alive by it.
                    this.TestWriter.WriteTest -= new EventHandler(OnWriteTest);
                }

                if (PrintingEnded != null)
                    PrintingEnded(this, EventArgs.Empty);
            }
            /// <summary>
            /// defines a method fireInformationChangedEvent
            /// </summary>
            /// <param name="info">information</param>
            private void fireInformationChangedEvent(string info)
            {
                // Nothing is reported while test recording.
                if (InformationChanged != null && !IsTestRecord)
                    this.InformationChanged(this, new NotifyInformationEventArgs(info));
            }
            #endregion private methods
        }
        #endregion nested class


        #region nested class
        /// <summary>
        /// Printing object class for mergedprinting
        /// </summary>
        private class PrintingObject : IPrintingObject
        {
            /// <summary>
            /// Print subject for merged printing: the result document of each position
            /// </summary>
            static readonly EPrintSubject PRINT_SUBJECT = EPrintSubject.Result;

            private delegate void FireInformationEventHandler(string info);
            private delegate void FirePrintingEventHandler();

            #region ctor
            /// <summary>
            /// defines a constructor for printing object.
            /// </summary>
            public PrintingObject()
            {

                this.PrintDocument = new PrintDocument();

                IOptionService service = ApplicationServices.getService<IOptionService>();

                // The alternative printer is used only if it is installed; otherwise the system
                // default stays.
                if (service != null && service.AlternativeDefaultPrinter != null && !string.IsNullOrEmpty(service.AlternativeDefaultPrinter.Value))
                {
                    foreach (string printer in PrinterSettings.InstalledPrinters)
                    {
                        if (printer == service.AlternativeDefaultPrinter.Value)
                        {
                            this.PrintDocument.PrinterSettings.PrinterName = printer;
                            break;
                        }
                    }
                }

                this.PageFrame = new PageFrame();

                m_printer.Margins.Left = Setting.GetValue<int>("Margins", "Left", 25);
                m_printer.Margins.Right = Setting.GetValue<int>("Margins", "Right", 10);
                m_printer.Margins.Top = Setting.GetValue<int>("Margins", "Top", 10);
                m_printer.Margins.Bottom = Setting.GetValue<int>("Margins", "Bottom", 20);

                string paperSize = Setting.GetValue<string>("Margins", "PaperSize", string.Empty);

                // An empty setting keeps the printer's default paper; a name not offered by the
                // printer is ignored.
                if (paperSize.Length > 0 )
                {
                    foreach (PaperSize paper in this.PrintDocument.PrinterSettings.PaperSizes)
                    {
                        if (paper.PaperName.Equals(paperSize))
                        {
                            this.PrintDocument.DefaultPageSettings.PaperSize = paper;
                            break;
                        }
                    }
                }
                
                // Margin bounds are applied after paper size is chosen, since they depend on the
                // page size.
                m_printer.SetDefaultMarginBounds(ref m_printDocument);

                this.PageFrame.Init(m_printer, new System.Drawing.Font("Arial", 9));
            }

            #endregion ctor
            #region events

            /// <summary>
            /// notifies when printing was started
            /// </summary>
            public event EventHandler PrintingStarted;
            /// <summary>
            /// notifies when printing was ended
            /// </summary>
            public event EventHandler PrintingEnded;
            /// <summary>
            /// information changed event handler
            /// </summary>
            public event NotifyInformationEventHandler InformationChanged;
            /// <summary>
            /// defines EventHandler for CancelEvent.
            /// </summary>
            public event EventHandler CancelEvent;
            #endregion events

            #region private fields

            /// <summary>
            /// define the private field of PrintDocument type.
            /// </summary>
            private PrintDocument m_printDocument;
            /// <summary>
            /// define the private property of IPosition type.
            /// </summary>
            private IPosition m_position = null;
            /// <summary>
            /// define the private property of IApplicationService type.
            /// </summary>
            private IApplicationService m_serviceContainer;
            /// <summary>
            /// define the private property of int as sideCounter.
            /// </summary>
            private int m_sideCounter = 0;
            /// <summary>
            /// physical printer description with margins.
            /// </summary>
            private Print_PHYSICAL m_printer = new Print_PHYSICAL();
            /// <summary>
            /// lock object for synchronisation.
            /// </summary>
            private object m_lock = new object();
            #endregion private fields



            #region public properties

            /// <summary>
            /// defines a property for check whether printing is ongoing or not.
            /// </summary>
            public bool IsPrinting
            {
                get;
                private set;
            }

            #region private properties


            /// <summary>
            /// define the property of PrintDocument type.
            /// </summary>
            public PrintDocument PrintDocument
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return this.m_printDocument;
                }
                private set
                {
                    if (value != this.PrintDocument)
                    {
                        if (this.PrintDocument != null)
                        {
                            this.m_printDocument.BeginPrint -= new PrintEventHandler(OnBeginPrint);
                            this.m_printDocument.PrintPage -= new PrintPageEventHandler(OnPrintPage);
                            this.m_printDocument.EndPrint -= new PrintEventHandler(OnEndPrint);
                        }

                        this.m_printDocument = value;

                        if (this.PrintDocument != null)
                        {
                            this.m_printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
                            this.m_printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
                            this.m_printDocument.EndPrint += new PrintEventHandler(OnEndPrint);
                        }
                    }
                }
            }
            /// <summary>
            /// define the property of IPosition type.
            /// </summary>
            public IPosition Position
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return this.m_position;
                }
                set
                {
                    this.m_position = value;

                    if (this.Position != null)
                    {
                        // Each position restarts page numbering at 1.
                        this.PageFrame.Page = 1;

                        this.PrintingItem.init(this.Position, PRINT_SUBJECT, PrintOptions,this.PageFrame);

                        // Marked as printing before the wait is released, so iterate waits until
                        // the page thread has finished this position.
                        this.IsPrinting = !this.IsCanceled;
                    }

                    // Always cleared, even for null, so a pending wait is released when the
                    // position is reset after the worker completes.
                    this.IsWaiting = false;
                }
            }
            /// <summary>
            /// define the property of IApplicationService type.
            /// </summary>
            internal IApplicationService ServiceContainer
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return this.m_serviceContainer;
                }
                set
                {
                    // Null is ignored, so this never clears the container or passes null to the
                    // printing item.
                    if ((value != this.ServiceContainer) && (value != null))
                    {
                        this.m_serviceContainer = value;
                        this.PrintingItem.ServiceContainer = value;
                    }
                }
            }
            /// <summary>
            /// define the property of IPrintingService type.
            /// </summary>
            private IPrintingService PrintingItem
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // Resolved on each access, so ServiceContainer must be set before Position or
                    // print are used.
                    return this.ServiceContainer.GetService<IPrintingService>();
                }
            }
            /// <summary>
            /// define the is wait boolean property.
            /// </summary>
            internal bool IsWaiting
            {
                get;
                private set;
            }
            /// <summary>
            /// define the is canceled boolean property.
            /// </summary>
            internal bool IsCanceled
            {
                get;
                private set;
            }
            /// <summary>
            /// define the bool property HasNextPosition.
            /// </summary>
            internal bool HasNextPosition
            {
                get;
                set;
            }
            /// <summary>
            /// define the property of IPrintOption.
            /// </summary>
            internal IPrintOption PrintOptions
            {
                get;
                set;
            }
            /// <summary>
            /// define the property of IStructureProject.
            /// </summary>
            internal IStructureProject Project
            {
                get;
                set;
            }

            /// <summary>
            /// define the property of Pageframe.
            /// </summary>
            public PageFrame PageFrame
            {
                get;
                private set;
            }

            #endregion private properties

            #endregion public properties
            #region Public methods

            /// <summary>
            /// defines a method "Dispose".
            /// </summary>
            public void Dispose()
            {
                this.PageFrame = null;
                this.PrintDocument = null;
                this.ServiceContainer = null;
            }
            /// <summary>
            /// defines a method "Cancel".
            /// </summary>
            public void Cancel()
            {
                this.IsCanceled = true;

                if (this.CancelEvent != null)
                    this.CancelEvent(this, EventArgs.Empty);
            }
            #endregion Public methods

            #region Events Methods
            /// <summary>
            /// defines a method "OnBeginPrint".
            /// </summary>
            /// <param name="sender">object of type sender</param>
            /// <param name="e">object of type printeventargs</param>
            private void OnBeginPrint(object sender, PrintEventArgs e)
            {
                if (!this.IsCanceled)
                {
                    this.fireStartedEvent();
                }

                this.PageFrame.Data_Project = this.Project;
                this.PrintDocument.DocumentName = "VALDEZO (DALNONO)";
                // MaximumPage is 1 so the dialog's page range does not offer pages before the
                // merged count is known.
                this.PrintDocument.PrinterSettings.MaximumPage = 1;
                // The side counter restarts for each print run, so preview and real print number
                // pages the same way.
                this.m_sideCounter = 0;
                this.PageFrame.Formulas.PenWidth = 0.01;
                this.PageFrame.Formulas.Scale = 3.25;
                this.SetAddressText();
            }
            /// <summary>
            /// defines a method "OnPrintPage".
            /// </summary>
            /// <param name="sender">object of type sender</param>
            /// <param name="e">object of type printpageeventargs</param>
            private void OnPrintPage(object sender, PrintPageEventArgs e)
            {
                // PrintPage runs on the print thread and blocks here until iterate assigns the
                // next Position, which clears IsWaiting; without it the page would draw before the
                // position is calculated.
                if (!this.IsPrinting)
                    this.wait();

                if (this.Position != null && !this.IsCanceled)
                {
                    // IsPrinting is set before drawing; iterate polls it to know when this
                    // position is finished.
                    this.IsPrinting = true;

                    this.fireInformationChangedEvent("Printing Position" + Position.Name);
                    // With side notation on, the label is prefix, start number plus running
                    // counter, suffix; for example prefix "S", start 5 and suffix "" give "S5",
                    // "S6", and so on across all positions.
                    this.PageFrame.Draw(e.Graphics,
                    this.PrintOptions.PrintSideNotation.Enabled ? string.Format("{0}{1}{2}", this.PrintOptions.PrintSideNotation.SidePreFix, this.PrintOptions.PrintSideNotation.SideStartNumber + m_sideCounter++, this.PrintOptions.PrintSideNotation.SideSuffix) : string.Empty, this.Position.Name);
                   
                    this.PrintingItem.print(this, e);

                    // IsPrinting stays true while the item reports more pages, so the next
                    // PrintPage call skips wait and continues the same position.
                    this.IsPrinting = e.HasMorePages;
                }

                // Once a position has no more pages, HasMorePages is set to whether another
                // position follows, so all positions go into one document; HasNextPosition must be
                // set before Position or the job ends early.
                if (!this.IsPrinting)
                    e.HasMorePages = this.HasNextPosition;
            }
            /// <summary>
            /// defines a method "OnEndPrint".
            /// </summary>
            /// <param name="sender">object of type sender</param>
            /// <param name="e">object of type printeventargs</param>
            private void OnEndPrint(object sender, PrintEventArgs e)
            {
                // A cancelled print job marks the object cancelled, which also raises CancelEvent
                // to stop the controller's worker.
                if (e.Cancel)
                    this.Cancel();

                this.fireEndedEvent();
            }
            #endregion Events Methods

            #region Private Methods
            /// <summary>
            /// a private method called fireStartedEvent
            /// </summary>
            private void fireStartedEvent()
            {
                if (PrintingStarted != null)
                    PrintingStarted(this, EventArgs.Empty);
            }
            /// <summary>
            /// a private method called fireEndedEvent
            /// </summary>
            private void fireEndedEvent()
            {
                if (PrintingEnded != null)
                    PrintingEnded(this, EventArgs.Empty);
            }
            /// <summary>
            /// a private method called fireInformationChangedEvent
            /// </summary>
            /// <param name="info">string value</param>
            private void fireInformationChangedEvent(string info)
            {
                if (InformationChanged != null)
                    this.InformationChanged(this, new NotifyInformationEventArgs(info));
            }
            /// <summary>
            /// a private method called wait.
            /// </summary>
            private void wait()
            {
                this.IsWaiting = true;

                // Pumps the dispatcher so iterate and the UI keep running while this thread waits;
                // the loop ends only when Position is set.
                do
                {
                    MergedPrintingService.DoEvents();
                }
                while (this.IsWaiting);
            }

            /// <summary>
            /// defines a method to set dalnono address in main document
            /// </summary>
            private void SetAddressText()
            {
                List<IContactData> countries = DalnonoContact.CountryContacts.Countries;

                // Falls back to the "DE" entry when no country matches the option; if that is also
                // missing the address text is empty.
                var adress = countries.Where(n => n.CountryID == PrintOptions.Address).FirstOrDefault();
                if (adress == null) // if empty set german address
                {
                    adress = countries.Where(n => n.CountryID == "DE").FirstOrDefault();
                    this.PageFrame.TextDALNONO_LANLADEX = adress != null ? adress.Address : string.Empty;
                }
                else
                    this.PageFrame.TextDALNONO_LANLADEX = adress.Address;

            }
            #endregion Private Methods
        }
        #endregion nested class
    }
}
