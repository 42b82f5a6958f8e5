using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using VALDEZO.Printing.Pdf.Model;
using VALDEZO.Printing.Pdf.Windows.Providers;
using VALDEZO.Printing.Pdf.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using static FentaVan.Extensions.EventExtensions;
using static FentaVan.Extensions.GuardExtensions;
using static FentaVan.Extensions.ServiceContainerExtensions;
using RessourcesDialogModel = VALDEZO.MergedPrinting.Ressources.PrintOptionRessource;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    /// <summary>
    /// The <see langword="class"/> for the _<see cref="PrintOptionViewModel"/>.
    /// </summary>
    /// <seealso cref="FentaVan.Windows.ViewModels.AbstractControlViewModel" />
    public class PrintOptionViewModel : AbstractControlViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintOptionViewModel"/> class.
        /// </summary>
        public PrintOptionViewModel()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintOptionViewModel"/> class.
        /// </summary>
        public PrintOptionViewModel(IServiceProvider serviceProvider)
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));

            DialogModel = m_serviceProvider.GetService<DialogModel>();
            PrinterList = PrinterListProvider.GetInstalledPrinters();
            // Without any installed printer the system PDF printer option cannot be enabled.
            UseSystemPdfPrinter_IsEnabled = PrinterList.Count > 0;
            // A printer choice is offered only when there are two or more printers to pick from.
            IsPrinterChooseable = PrinterList.Count > 1;
            // A stored name that is empty or no longer installed is replaced by the first printer,
            // or by null when the list is empty. A null stored name is treated as empty.
            if (string.IsNullOrEmpty(DialogModel.SystemPdfPrinterName)
                || !PrinterList.Any(n => n == DialogModel.SystemPdfPrinterName))
            {
                DialogModel.SystemPdfPrinterName = PrinterList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the is short printing description.
        /// </summary>
        /// <value>
        /// The is short printing description.
        /// </value>
        public string IsShortPrinting_Description => RessourcesDialogModel.ShortPrinting;

        /// <summary>
        /// Gets the is long printing description.
        /// </summary>
        /// <value>
        /// The is long printing description.
        /// </value>
        public string IsLongPrinting_Description => RessourcesDialogModel.LongPrinting;

        /// <summary>
        /// Gets the is fax optimized print description.
        /// </summary>
        /// <value>
        /// The is fax optimized print description.
        /// </value>
        public string IsFaxOptimizedPrint_Description => RessourcesDialogModel.FaxOptimize;

        /// <summary>
        /// Gets the is black white print description.
        /// </summary>
        /// <value>
        /// The is black white print description.
        /// </value>
        public string IsBlackWhitePrint_Description => RessourcesDialogModel.BlackAndWhiteOutput;

        /// <summary>
        /// Gets the use system PDF printer description.
        /// </summary>
        /// <value>
        /// The use system PDF printer description.
        /// </value>
        public string UseSystemPdfPrinter_Description => Resources.UseSystemPDFPrinter;

        /// <summary>
        /// Gets a value indicating whether [use system PDF printer enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use system PDF printer enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool UseSystemPdfPrinter_IsEnabled
        {
            get => m_isEnabledUseSystemPdfPrinter;
            set
            {
                if (!Equals(m_isEnabledUseSystemPdfPrinter, value))
                {
                    m_isEnabledUseSystemPdfPrinter = value;
                    firePropertyChangedEvent(m_isEnabledUseSystemPdfPrinterArgs);
                }
            }
        }

        /// <summary>
        /// Gets the side pre fix description.
        /// </summary>
        /// <value>
        /// The side pre fix description.
        /// </value>
        public string SidePreFix_Description => RessourcesDialogModel.Chapter;

        /// <summary>
        /// Gets the side start number description.
        /// </summary>
        /// <value>
        /// The side start number description.
        /// </value>
        public string SideStartNumber_Description => RessourcesDialogModel.Page;

        /// <summary>
        /// Gets the side suffix description.
        /// </summary>
        /// <value>
        /// The side suffix description.
        /// </value>
        public string SideSuffix_Description => RessourcesDialogModel.Index;

        /// <summary>
        /// Gets a value indicating whether this instance is printer chooseable.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if this instance is printer chooseable; otherwise, <see langword="false" />.
        /// </value>
        public bool IsPrinterChooseable
        {
            get; private set;
        }

        /// <summary>
        /// Gets the installed printer list.
        /// </summary>
        /// <value>
        /// The printer list.
        /// </value>
        public List<string> PrinterList
        {
            get; private set;
        }

        /// <summary>
        /// Gets or sets the <see cref="DialogModel"/>.
        /// </summary>
        /// <value>
        /// The <see cref="DialogModel"/>.
        /// </value>
        public DialogModel DialogModel
        {
            get; set;
        }

        /// <summary>
        /// Shared args instance, raised by reference and compared the same way.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_isEnabledUseSystemPdfPrinterArgs = CreatePropertyChangedArgs<PrintOptionViewModel>(o => o.UseSystemPdfPrinter_IsEnabled);

        private readonly IServiceProvider m_serviceProvider;
        private bool m_isEnabledUseSystemPdfPrinter;
    }
}
