/*
 * Runs a batch job on a BackgroundWorker: it loads a source file of positions, calculates each one
 * through the calculation service and writes a target file. Start resets state through Clear,
 * starts the stopwatch, fetches the calculation service and starts the worker, whose DoWork calls
 * the subclass's StartProcess. Progress and completion reach callers through the ProgressChanged
 * and Completed events. Subclasses record each loaded position and its calculated counterpart in
 * replacementDictionary, then call ReplaceAllPositionsInData to swap them into the shared project.
 * Log entries collect in Logs, and each addition or clearing is announced through PropertyChanged.
 */
namespace VALDEZO.Batch
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using Contracts;
    using SellaVia.Common;
    using SellaVia.Data;
    using VALDEZO.Services;
    using SellaVia.Kernel;

    /// <summary>
    /// Subclasses supply FileExtension and override StartProcess with their own load, calculate and
    /// save sequence.
    /// </summary>
    internal abstract class BatchCoreBase : IBatchCore, INotifyPropertyChanged
    {
        /// <summary>
        /// Used with Dispatcher.Invoke to run handleException on the application's dispatcher
        /// thread instead of the worker thread.
        /// </summary>
        protected delegate void MessageExceptionDelegate(string messageTest, Exception ex);

        /// <summary>
        /// Used with Dispatcher.Invoke to run handleCalculationException on the dispatcher thread.
        /// </summary>
        protected delegate void ExceptionDelegate(Exception ex);

        private List<ILogItem> logs = new List<ILogItem>();
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Keys are positions as loaded, values their calculated replacements. Add throws on a key
        /// that is already present, which the subclasses' catch blocks report as a calculation
        /// error.
        /// </summary>
        protected Dictionary<StructurePosition, StructurePosition> replacementDictionary = new Dictionary<StructurePosition, StructurePosition>();

        /// <summary>
        /// Number of positions found by the subclass's loadFile; progressSteps is derived from it.
        /// </summary>
        protected int calculationCount = 0;
        /// <summary>
        /// Incremented before each calculation and used in the log line and the calculation error
        /// message.
        /// </summary>
        protected int currentCalculationCount = 0;
        protected int progressSteps;
        protected int currentProgressStep = 0;

        protected Enums.ESaveInputAsType saveInputAsType;

        /// <summary>
        /// new CultureInfo("") is a writable invariant culture, so the constructor can replace its
        /// NumberFormat with the model's decimal separator.
        /// </summary>
        protected CultureInfo defaultCulture = new CultureInfo("");
        /// <summary>
        /// Captured on the thread that constructs the core; the subclasses set the worker thread
        /// back to it after formatting output.
        /// </summary>
        protected CultureInfo systemCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

        private BackgroundWorker backgroundWorker;
        private bool isBusy = false;
        private bool isCancled = false;

        protected string sourceFile;
        protected string targetFile;

        protected string decimalSeparator = ".";

        /// <summary>
        /// Includes the leading dot and is compared case-insensitively with the target file's
        /// extension.
        /// </summary>
        protected abstract string FileExtension { get; }

        protected ICalculationService calculationService;

        public BatchCoreBase( Model model )
        {
            this.sourceFile = model.SourceFile;
            this.targetFile = model.TargetFile;

            this.decimalSeparator = model.DecimalSeparator;

            var numfo = new NumberFormatInfo();
            numfo.CurrencyDecimalSeparator = this.decimalSeparator;
            numfo.NumberDecimalSeparator = this.decimalSeparator;
            // Both currency and number separators follow the model, so ToString on doubles writes
            // the chosen separator, e.g. "," gives "1,25".
            this.defaultCulture.NumberFormat = numfo;

            this.saveInputAsType = model.SaveInputAsType;

            var fileInfo = new FileInfo( this.targetFile );
            // The extension is used as a regex anchored at the end: "out.txt" with ".csv" becomes
            // "out.csv"; a target with no extension matches "$" alone and gets it appended, "out"
            // becoming "out.csv". "out.CSV" is left as it is.
            if ( !fileInfo.Extension.ToUpper().Equals( this.FileExtension.ToUpper() ) )
                this.targetFile = System.Text.RegularExpressions.Regex.Replace( this.targetFile, $"{fileInfo.Extension}$", this.FileExtension );
        }

        #region public Members

        #region Properties

        public bool IsBusy
        {
            get { return this.isBusy; }
            private set
            {
                // PropertyChanged is raised only when the value actually changes.
                if ( this.isBusy != value )
                {
                    this.isBusy = value;
                    this.firePropertyChangedEvent( nameof( this.IsBusy ) );
                }
            }
        }

        /// <summary>
        /// Returns the live list itself, so readers see entries as AddLog appends them.
        /// </summary>
        public IList<ILogItem> Logs
        {
            get
            {
                return this.logs;
            }
        }

        /// <summary>
        /// Reads and writes the view controller's Model on each access; the getter yields null when
        /// that model is not an IPosition. Subclasses set it before each calculationService.Start.
        /// </summary>
        protected IPosition Position
        {
            get
            {
                return ( ApplicationServices.getService<VALDEZO.Contracts.IViewController>().Model as IPosition );
            }
            set
            {
                ApplicationServices.getService<VALDEZO.Contracts.IViewController>().Model = value;
            }
        }

        /// <summary>
        /// Resolved from ApplicationServices on every access rather than cached.
        /// </summary>
        protected IDataElementService DataElementService
        {
            get
            {
                return ApplicationServices.getService<IDataElementService>();
            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Resets state for a new run, empties the project and marks the core as busy. IsBusy goes
        /// back to false only in the completion handler.
        /// </summary>
        protected virtual void Clear()
        {
            this.stopwatch.Stop();
            this.stopwatch.Reset();
            this.logs.Clear();
            this.isCancled = false;
            // Raised here on the thread that called Start, before the worker begins.
            this.IsBusy = true;
            this.replacementDictionary.Clear();
            // Each job runs on an empty project, so a CSV job calculates and writes only its own
            // positions.
            this.DataElementService.Root.Clear();
            // A pseudo property name that lets listeners drop their displayed log entries.
            this.firePropertyChangedEvent( "Logs.Clear" );
        }

        public void Start()
        {
            // Clear runs on the caller's thread, so the project is already empty before
            // StartProcess loads into it.
            this.Clear();
            this.stopwatch.Start();

            this.calculationService = ApplicationServices.getService<ICalculationService>();

            var dataElementService = ApplicationServices.getService<IDataElementService>();

            // The worker and its handlers are created once and reused, so repeated Start calls do
            // not subscribe the handlers twice. RunWorkerAsync throws InvalidOperationException
            // while the worker is still running.
            if ( this.backgroundWorker == null )
            {
                this.backgroundWorker = new BackgroundWorker();
                this.backgroundWorker.WorkerReportsProgress = true;
                this.backgroundWorker.WorkerSupportsCancellation = true;
                this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler( this.backgroundWorker_ProgressChanged );
                this.backgroundWorker.DoWork += new DoWorkEventHandler( this.backgroundWorker_DoWork );
                this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( this.backgroundWorker_RunWorkerCompleted );
            }
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Cancel before any Start only sets the flag, and the next Clear resets it.
        /// </summary>
        public void Cancel()
        {
            this.isCancled = true;

            if ( this.backgroundWorker != null )
                this.backgroundWorker.CancelAsync();
        }

        #endregion

        #endregion

        #region protected Members

        #region Event Handling

        /// <summary>
        /// Runs after StartProcess returns, whether or not it threw. An exception it threw is logged
        /// as an error. It logs the elapsed time in seconds, for example 12345 ms gives "12.35 s",
        /// then clears IsBusy and raises Completed.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            this.stopwatch.Stop();
            if ( e.Error != null )
                this.handleException( "Es ist ein schwerwiegender Fehler aufgetreten!", e.Error );
            this.AddLog( LogItemType.Info, $"Bearbeitungsdauer: {this.stopwatch.ElapsedMilliseconds / 1000.0f:0.00} s" );
            this.IsBusy = false;
            // Completed is raised after IsBusy is false, so handlers see the core as idle.
            if ( this.Completed != null )
                this.Completed( this, EventArgs.Empty );
        }

        /// <summary>
        /// Runs on a thread-pool thread; an exception escaping StartProcess is caught by
        /// BackgroundWorker and arrives in RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker_DoWork( object sender, DoWorkEventArgs e )
        {
            this.StartProcess();
        }

        /// <summary>
        /// With 10 positions progressSteps is 12: loading reports 1/12 = 8%, the last position
        /// 11/12 = 91%, and a successful save reports 100 directly.
        /// </summary>
        protected void refreshProgress()
        {
            this.currentProgressStep++;
            this.ReportProgress( (int)( ( (double)this.currentProgressStep / (double)this.progressSteps ) * 100 ) );
        }

        /// <summary>
        /// Runs on the worker thread; the subclasses replace it with their own sequence.
        /// </summary>
        protected virtual void StartProcess()
        {
            if ( isCancled )
                return;
        }

        /// <summary>
        /// Passes the worker's percentage on unchanged to ProgressChanged subscribers.
        /// </summary>
        private void backgroundWorker_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            if ( this.ProgressChanged != null )
                this.ProgressChanged( this, e );
        }

        #endregion

        /// <summary>
        /// AddLog calls this from the worker thread as well as from dispatcher-invoked handlers, so
        /// subscribers can be called on either thread.
        /// </summary>
        protected void firePropertyChangedEvent( string propertyName )
        {
            if ( this.PropertyChanged != null )
                this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
        }

        protected void AddLog( LogItemType logType, string text )
        {
            ILogItem logItem = new LogItem( logType, text );
            this.logs.Add( logItem );
            this.firePropertyChangedEvent( "Logs.Items.Count" );
        }

        /// <summary>
        /// Needs the worker created by Start; calling it before Start would dereference null.
        /// </summary>
        protected void ReportProgress( int percentProgress )
        {
            this.backgroundWorker.ReportProgress( percentProgress );
        }

        /// <summary>
        /// Applied in one pass after all calculations have finished.
        /// </summary>
        protected void ReplaceAllPositionsInData()
        {
            foreach ( var item in this.replacementDictionary )
                this.DataElementService.ReplaceDataElement( item.Key, item.Value );
        }

        /// <summary>
        /// Logs two error entries, the given text and then ex.Message; inner exceptions are not
        /// logged.
        /// </summary>
        protected void handleException( string messageTest, Exception ex )
        {
            this.AddLog( LogItemType.Error, messageTest );
            this.AddLog( LogItemType.Error, ex.Message );
        }

        protected void handleCalculationException( Exception ex )
        {
            this.AddLog( LogItemType.Error, "Es ist ein schwerwiegender Fehler aufgetreten!" );

            // For a third position failing with "X" this reads "Error Calculation([3. Berechnung])
            // : X".
            string _errorMessage = $"Error Calculation([{$"{this.currentCalculationCount}. Berechnung"}]) : {ex.Message}";
            this.AddLog( LogItemType.Error, _errorMessage );
        }

        #endregion

        #region IBatchCore Members

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Completed;
        public event ProgressChangedEventHandler ProgressChanged;

        #endregion
    }
}
