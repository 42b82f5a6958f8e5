/*
 * Runs a PDF export from a wizard. Show builds a service container holding the shared positions
 * collection, the data element service and a DialogModel filled from the printing service's
 * options and the stored settings, then shows a wizard whose view model is built from that
 * container. If the wizard is confirmed, the job goes either to the merged printing service, for a
 * system PDF printer, or, after a save dialog, to a new PdfRunController. IsWorking is true while
 * a run is going and is cleared in OnRunFinished. OnApplicationServiceLoadFinished has to be
 * called before Show, because Show uses the application service it stores.
 */
using VALDEZO.Contracts;
using VALDEZO.MergedPrinting;
using VALDEZO.MergedPrinting.Services;
using VALDEZO.Printing.Pdf.Controller;
using VALDEZO.Printing.Pdf.Model;
using VALDEZO.Printing.Pdf.Properties;
using VALDEZO.Printing.Pdf.Windows;
using VALDEZO.Printing.Pdf.Windows.ViewModels;
using SellaVia;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using static FentaVan.Extensions.EventExtensions;
using static FentaVan.Extensions.GuardExtensions;
using static FentaVan.Extensions.ServiceContainerExtensions;

namespace VALDEZO.Printing.Pdf
{
    internal class PdfPrintingService : FentaVan.WPF.Controls.AbstractViewModel,
        IPdfPrintingService
    {
        public PdfPrintingService()
        {
            // Every container that Show builds gets this same collection instance, so its contents
            // carry over from one call to the next.
            m_positions = new ObservableCollection<IPosition>();
        }

        /// <inheritdoc />
        public string Name => GetType().Name;

        /// <inheritdoc />
        public bool IsWorking
        {
            get { return m_isWorking; }
            set
            {
                if (!Equals(m_isWorking, value))
                {
                    m_isWorking = value;
                    // The event is raised only on a real change, using the shared static args
                    // instance.
                    firePropertyChangedEvent(m_isWorkingArgs);
                }
            }
        }

        internal ObservableCollection<IPosition> Positions => m_positions;

        /// <inheritdoc />
        public void Dispose()
        {
        }

        /// <inheritdoc />
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            m_applicationService = sender;
        }

        /// <inheritdoc />
        public void Show()
        {
            m_viewModelContainer = createViewModelContainer();
            // If no settings are stored, the printer name defaults to an empty string and the
            // system-printer flag to false.
            var dialogModel = new DialogModel()
            {
                PrintOptions = m_applicationService.GetService<IPrintingService>().Options.Clone(),
                SystemPdfPrinterName = Setting.GetValue<string>("PdfPrint", "SystemPrinter", string.Empty),
                UseSystemPdfPrinter = Setting.GetValue<bool>("PdfPrint", "UseSystemPdfPrinter", false)
            };
            // The dialog model is added before WizardViewModel is built from this container, so it
            // is already there when the view model gets the container.
            m_viewModelContainer.AddService(dialogModel);

            var wizardViewModel = new WizardViewModel(m_viewModelContainer);
            m_viewModelContainer.AddService(wizardViewModel);

            var wizard = new Wizard()
            {
                DataContext = wizardViewModel
            };
            m_viewModelContainer.AddService(wizard);

            // ShowDialog returns a nullable bool, so only true goes on; false or null ends Show
            // without saving settings or starting a run.
            if (wizard.ShowDialog() == true)
            {
                if (dialogModel.UseSystemPdfPrinter)
                {
                    Setting.SetValue("PdfPrint", "SystemPrinter", dialogModel.SystemPdfPrinterName);
                    // The flag is stored as the text of the bool and read back later through
                    // GetValue<bool>.
                    Setting.SetValue("PdfPrint", "UseSystemPdfPrinter", true.ToString());
                    // IsWorking is set before the run starts so that a Finished event, even one
                    // raised right away, clears it afterwards rather than being overwritten.
                    IsWorking = true;

                    var mergePrinting = m_applicationService.GetService<MergedPrintingService>();
                    // The handler is attached before PdfPrint runs and detached again in
                    // OnRunFinished, so handlers do not pile up when Show is called again.
                    mergePrinting.Finished += OnRunFinished;
                    mergePrinting.PdfPrint(dialogModel);
                }
                else
                {
                    var saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = Resources.FileNameFilter;
                    // If the save dialog is cancelled, the settings are left as they were and no
                    // run starts.
                    if (saveFileDialog.ShowDialog() == true)
                    {
                        Setting.SetValue("PdfPrint", "SystemPrinter", dialogModel.SystemPdfPrinterName);
                        Setting.SetValue("PdfPrint", "UseSystemPdfPrinter", false.ToString());
                        dialogModel.FileName = saveFileDialog.FileName;
                        IsWorking = true;
                        // Each export gets its own controller on a new runtime, and OnRunFinished
                        // disposes of it.
                        var controller = new PdfRunController(m_applicationService.CreateNewRuntime());
                        controller.Finished += OnRunFinished;
                        controller.Start(dialogModel);
                    }
                }
            }
        }

        /// <summary>
        /// The sender's type decides how to detach. A null sender is ignored and leaves IsWorking
        /// unchanged, while a sender of any other type only clears IsWorking.
        /// </summary>
        private void OnRunFinished(object sender, EventArgs args)
        {
            if (sender != null)
            {
                // IsAssignableFrom also matches subclasses of the controller.
                if (typeof(PdfRunController).IsAssignableFrom(sender.GetType()))
                {
                    var controller = (PdfRunController)sender;
                    controller.Finished -= OnRunFinished;
                    controller.Dispose();
                    // A failed run wrote no file, so the user is told why.
                    if (controller.Error != null)
                        System.Windows.MessageBox.Show(controller.Error.Message, "PDF", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                else if (typeof(MergedPrintingService).IsAssignableFrom(sender.GetType()))
                {
                    var mergePrinting = (MergedPrintingService)sender;
                    mergePrinting.Finished -= OnRunFinished;
                }
                IsWorking = false;
            }
        }

        /// <summary>
        /// Each Show replaces the previous container, and Show then adds the dialog model, the
        /// wizard view model and the wizard to it.
        /// </summary>
        private IServiceContainer createViewModelContainer()
        {
            var serviceContainer = new ServiceContainer();
            serviceContainer.AddService(Positions);
            serviceContainer.AddService(m_applicationService.GetService<IDataElementService>());
            return serviceContainer;

        }

        private static readonly PropertyChangedEventArgs m_isWorkingArgs = CreatePropertyChangedArgs<PdfPrintingService>(o => o.IsWorking);

        private IApplicationService m_applicationService;
        private IServiceContainer m_viewModelContainer;

        private readonly ObservableCollection<IPosition> m_positions;
        private bool m_isWorking;
    }
}
