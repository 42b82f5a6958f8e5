/*
 * Exports a list of positions to one PDF on a BackgroundWorker. For each position in the
 * DialogModel it loads the position into the view controller, waits for the calculation service to
 * go idle, refreshes the printing service's images and collects them, then passes all pages to
 * PdfExportCommand. Start cancels any run still in progress before launching the next one. The
 * service container reaches the worker through RunWorkerArgs, and OnRunWorkerCompleted reports the
 * outcome through Error and Finished.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Drawing;

using SellaVia.Common;
using SellaVia.Data;

using FentaVan.Extensions;
using FentaVan.Printing.GDI.Export;

using VALDEZO.Printing.Pdf.Model;
using VALDEZO.Printing.Pdf.Windows;
using VALDEZO.Contracts;
using System.Diagnostics;

namespace VALDEZO.Printing.Pdf.Controller
{
    internal sealed class PdfRunController : IDisposable
    {
        /// <summary>
        /// Raised from RunWorkerCompleted, which BackgroundWorker posts to the synchronization
        /// context captured when Start ran, so handlers run on the UI thread when Start was called
        /// there.
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// Error of the last run, or null when it succeeded; read it when Finished is raised.
        /// </summary>
        public Exception Error { get; private set; }

        public PdfRunController(IApplicationService serviceContainer)
        {
            m_serviceContainer = serviceContainer.ThrowIfNull(nameof(serviceContainer));
            m_worker = createBackgroundWorker();
        }

        /// <summary>
        /// Invokes an empty delegate synchronously at Background priority. Invoke waits for it, and
        /// Background ranks below input and rendering, so queued work of higher priority is
        /// processed first. Without a WPF Application this does nothing.
        /// </summary>
        public static void DoEvents()
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                                                      new ThreadStart(() => { }));
        }

        #region IDisposable


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the worker and also the service container passed to the constructor, so that
        /// container must not be used elsewhere afterwards; m_isDisposed turns repeat calls into
        /// no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    m_serviceContainer.Dispose();
                    m_worker.Dispose();
                }
                m_isDisposed = true;
            }
        }
        #endregion

        #region Member

        /// <summary>
        /// Runs on a worker thread. Cancellation is checked at four points: before each position,
        /// while waiting for the calculation, after the reprint and before the export. A pending
        /// cancel stops the run at the next of these points and sets e.Cancel.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            RunWorkerArgs args = (RunWorkerArgs)e.Argument;
            BackgroundWorker worker = (BackgroundWorker)sender;

            // Get the needed services
            VALDEZO.Contracts.IViewController controller = args.ServiceContainer.GetService<VALDEZO.Contracts.IViewController>();
            ICalculationService calculationService = args.ServiceContainer.GetService<ICalculationService>();
            IPrintingService printingService = args.ServiceContainer.GetService<IPrintingService>();

            controller.Enabled = true;

            // Refresh the Printing Options
            printingService.Options.AdjustValues(args.Model.PrintOptions);

            // Collect the Images
            List<Image> pages = new List<Image>();

            foreach (IPosition position in args.Model.Positions)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Update the Model
                controller.SetModelWithIsDataWritingBack(position);

                // Recalculate the Value
                calculationService.Start();
                // Start only begins the calculation, so this loop polls IsBusy and lets the UI
                // dispatcher process its queue between polls, giving up as soon as cancellation is
                // requested.
                while (calculationService.IsBusy)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    DoEvents();
                }

                // Reprint the View (at least the PrintImages Collection)
                printingService.PrintImagesRefresh();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Store for porpuses
                pages.AddRange(printingService.ResultPrintImages);
            }

            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Finally write out the PDF
            if (!e.Cancel)
                Export(args.Model.FileName, pages);
        }

        /// <summary>
        /// Cancelled runs do not raise Finished; failed runs are traced, keep their error in Error
        /// for the caller to show, and raise Finished as well.
        /// </summary>
        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;

           if (e.Error != null)
            {
                Trace.WriteLine(e.Error.Message);
                Error = e.Error;
            }

            fireFinished();
        }

        public void Start(DialogModel model)
        {
            // RunWorkerAsync throws while the worker is busy, and IsBusy turns false only after
            // the completion callback has been posted back. The loop therefore keeps requesting
            // cancellation and pumps the dispatcher until the old run has ended.
            while (m_worker.IsBusy)
            {
                // Try Cancel the Task
                m_worker.CancelAsync();

                // WOrkaround to Fix Blocking the U
                DoEvents();
            }

            RunWorkerArgs args = new RunWorkerArgs()
            {
                ServiceContainer = m_serviceContainer,
                Model = model.ThrowIfNull(nameof(model))
            };
            
            // Cleared so that an error from a previous run is not taken as this run's result; a
            // cancelled run leaves it null.
            Error = null;
            m_worker.RunWorkerAsync(args);
        }

        private void Export(String path, IEnumerable<Image> pages)
        {
            PdfExportCommand exportCommand = new PdfExportCommand();
            exportCommand.Export(path, pages);
        }

        private BackgroundWorker createBackgroundWorker()
        {
            BackgroundWorker worker = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true
            };

            worker.DoWork += OnDoWork;
            worker.RunWorkerCompleted += OnRunWorkerCompleted;

            return worker;
        }

        private void fireFinished()
        {
            var handler = Finished;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Member Attributes

        private readonly IApplicationService m_serviceContainer;
        private readonly BackgroundWorker m_worker;

        private bool m_isDisposed;
        #endregion

        #region Helper

        private class RunWorkerArgs
        {
            public IApplicationService ServiceContainer
            {
                get;
                set;
            }

            public DialogModel Model
            {
                get;
                set;
            }
        }

        #endregion
    }
}
