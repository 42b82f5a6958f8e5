/*
 * Drives printing, print preview and page-image export for two report kinds, a calculation result
 * and a parts list, using one PrintDocument, one Print_PHYSICAL and one PageFrame per instance.
 * The public entry points set the service provider, subject kind and position, apply page settings
 * and then start the document. The document's handlers do the drawing: OnBeginPrint builds the
 * subject and frame state, OnPrintPage draws the frame and one subject page and decides whether
 * more follow, and OnEndPrint resets. Print options are static and therefore shared by every
 * instance.
 */
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Contact;
using SellaVia.WPF.Controlls.PrintPreviewDialog;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace VALDEZO.Printing
{
    using ApplicationServices = VALDEZO.Services.ApplicationServices;

    internal class PrintingItem : IPrintingItem, IMergedPrintingItem
    {
        internal PrintingItem()
        {
            // Drucker Einstellung aus OptionService
            IOptionService optionSel = ApplicationServices.getService<IOptionService>();
            // The alternative default printer is used only when its name exactly matches an
            // installed printer; otherwise the document keeps the system default.
            if (optionSel != null && optionSel.AlternativeDefaultPrinter != null && !string.IsNullOrEmpty(optionSel.AlternativeDefaultPrinter.Value))
            {
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    if (printer == optionSel.AlternativeDefaultPrinter.Value)
                    {
                        m_printDocument.PrinterSettings.PrinterName = printer;
                        break;
                    }
                }
            }

            // The field initializers have already created the document, printer and frame. Margins
            // come from stored settings with defaults 25/10/10/20 for left/right/top/bottom.
            m_printer.Margins.Left = Setting.GetValue<int>("Margins", "Left", 25);
            m_printer.Margins.Right = Setting.GetValue<int>("Margins", "Right", 10);
            m_printer.Margins.Top = Setting.GetValue<int>("Margins", "Top", 10);
            m_printer.Margins.Bottom = Setting.GetValue<int>("Margins", "Bottom", 20);
            // Zoom is stored as a percentage and kept as a factor, e.g. a stored 150 becomes 1.5.
            m_PreviewZoom = Setting.GetValue<double>("PrintPreView", "Zoom", 100.0)/100.0;
            string valString = Setting.GetValue<string>("Margins", "PaperSize", string.Empty);
            // A stored paper name replaces the default paper size only if the current printer
            // lists a size with exactly that name.
            if (valString.Length > 0)
            {
                foreach (PaperSize paperSize in m_printDocument.PrinterSettings.PaperSizes)
                {
                    if (paperSize.PaperName.Equals(valString))
                    {
                        m_printDocument.DefaultPageSettings.PaperSize = paperSize;
                        break;
                    }
                }
            }
            // The handlers are attached once here. Every Print call on this document runs through
            // OnBeginPrint, OnPrintPage and OnEndPrint, including preview and image export.
            m_printDocument.BeginPrint += this.OnBeginPrint;
            m_printDocument.PrintPage += this.OnPrintPage;
            m_printDocument.EndPrint += this.OnEndPrint;
            // Margin bounds are pushed into the document before the frame is initialised from the
            // same printer.
            m_printer.SetDefaultMarginBounds(ref m_printDocument);
            m_pageFrame.Init(m_printer, new Font("Arial", 9f));
            m_pageFrame.LogoBitmap = PrintingItem.LOGO_BITMAP; //default 
        }

        #region IPrintingItem Members

        [Obsolete]
        public IApplicationService ServiceContainer
        {
            get
            {
                return m_serviceContainer;
            }
            set
            {
                m_serviceContainer = value;
                // Setting the obsolete container also replaces ServiceProvider, which the subjects
                // and SetPageSettings read.
                ServiceProvider = value.ToServiceProvider();
            }
        }

        public IPrintOption PrintOptions
        {
            get
            {
                return PrintingItem.m_sPrintOptions;
            }
            set
            {
                // The backing field is static, so a value set here applies to every PrintingItem.
                // A value that is not a PrintOptions is stored as null.
                PrintingItem.m_sPrintOptions = value as PrintOptions;
            }
        }

        public void init(IPosition position, EPrintSubject subject, IPrintOption options, PageFrame pageFrame)
        {
            Position = position;
            m_pageFrame = pageFrame;
            PrintObjectText = string.Empty; // Do Not show JobReportName else use string.Empty;
            PrintAction = subject;
            // Only Result and PartList create a subject. Result uses the position name as header
            // text; PartList uses a resource string.
            switch (PrintAction)
            {
                case EPrintSubject.Result:
                    PrintObjectText = position.Name;
                    m_printSubject = new PrintingResultSubject(
                    m_printer, m_pageFrame, ServiceProvider, options);
                    break;
                case EPrintSubject.PartList:
                    PrintObjectText = Resources.PartslistResource.Partslist;
                    m_printSubject = new PrintingPartlistSubject(
                    m_printer, m_pageFrame, ServiceProvider, options);
                    break;
            }
            m_pageFrame.AddInfo = "";
            m_pageFrame.LogoBitmap = PrintingItem.LOGO_BITMAP; //default 
            // Copies the new subject's colour mode into the frame so both draw alike.
            m_pageFrame.ColorBlackWhite = m_printSubject.ColorBlackWhite;
        }

        public void print(object sender, PrintPageEventArgs e)
        {
            // The page number stays 0 for print ranges other than all pages or some pages.
            int page = 0;
            // The document will continue to print as long as HasMorePages is true.
            PrintRange range = e.PageSettings.PrinterSettings.PrintRange;
            switch (range)
            {
                case PrintRange.AllPages:
                case PrintRange.SomePages:
                    page = m_pageFrame.Page;
                    break;
            }
            // Provide the context and size of the area in which to draw
            m_printSubject.Draw(e.Graphics, page);
            // MaximumPage is refreshed after each drawn page, because the subject knows its page
            // count only after laying out rows.
            m_printDocument.PrinterSettings.MaximumPage = m_printSubject.PageCount;

            // The document will continue to print as long as HasMorePages is true.
            range = e.PageSettings.PrinterSettings.PrintRange;
            // For all pages, printing continues while the frame's page is below the subject's
            // count. For some pages, it continues until ToPage. Other ranges leave HasMorePages
            // false, so one page prints.
            switch (range)
            {
                case PrintRange.AllPages:
                    e.HasMorePages = m_pageFrame.Page < m_printSubject.PageCount;
                    break;
                case PrintRange.SomePages:
                    e.HasMorePages = page < e.PageSettings.PrinterSettings.ToPage;
                    break;
            }
            // The page is advanced last, so the next PrintPage call draws the following page.
            m_pageFrame.Page++;
        }

        public void preview(EPrintSubject subject, IPosition position, IApplicationService serviceContainer)
        {
            ServiceProvider = serviceContainer.ToServiceProvider();
            m_CalculationService = serviceContainer.GetService<ICalculationService>();
            // Page settings are reapplied on every preview, so changes from the page-setup dialog
            // take effect.
            SetPageSettings();
            bool show = false;
            PrintAction = subject;
            // Result asks for print options first and previews only on OK; PartList previews
            // without a dialog.
            switch (PrintAction)
            {
                case EPrintSubject.Result:
                    show = showOptionDialog(ref PrintingItem.m_sPrintOptions, null, ServiceProvider.GetService<IPrintingService>().Options.PrintSideNotation, true);
                    break;
                case EPrintSubject.PartList:
                    show = true;
                    break;
            }
            Position = position;
            if (show)
            {
                // Reset to 1 because the preview renders the document from its first page.
                m_pageFrame.Page = 1;
                WPFPrintPreviewDialog preview = new WPFPrintPreviewDialog();
                preview.Document = m_printDocument;
                preview.Zoom = m_PreviewZoom;
                preview.ShowInTaskbar = false;
                preview.Owner = System.Windows.Application.Current.MainWindow;
                preview.ShowDialog();
                // The preview zoom is saved only if it changed by more than 0.001, written back as
                // a percentage, e.g. 1.25 is stored as 125.
                if (Math.Abs(m_PreviewZoom - preview.Zoom) > 0.001)
                {
                    m_PreviewZoom = preview.Zoom;
                    Setting.SetValue("PrintPreView", "Zoom", (m_PreviewZoom*100.0).ToString());
                }
            }
        }

        public void print(EPrintSubject subject, IPosition position, IApplicationService serviceContainer)
        {
            ServiceProvider = serviceContainer.ToServiceProvider();
            m_CalculationService = serviceContainer.GetService<ICalculationService>();
            SetPageSettings();
            PrintAction = subject;
            Position = position;
            m_pageFrame.Page = 1;
            // The options dialog receives the document here, while preview passes null. Nothing
            // prints if the dialog is cancelled.
            if (showOptionDialog(ref PrintingItem.m_sPrintOptions, m_printDocument, ServiceProvider.GetService<IPrintingService>().Options.PrintSideNotation, false))
            {
                PrintDialog printDlg = new PrintDialog();
                printDlg.Document = m_printDocument;
                // With the document assigned, the dialog works on the document's printer settings.
                // MaximumPage holds whatever the last render or OnBeginPrint left there.
                printDlg.PrinterSettings.MinimumPage = 1;
                printDlg.PrinterSettings.FromPage = printDlg.PrinterSettings.MinimumPage;
                printDlg.PrinterSettings.ToPage = printDlg.PrinterSettings.MaximumPage;
                // A page range is offered only when there is more than one page, e.g. MaximumPage
                // 3 allows a range and MaximumPage 1 does not.
                if (printDlg.PrinterSettings.MaximumPage > printDlg.PrinterSettings.MinimumPage)
                    printDlg.AllowSomePages = true;
                if (printDlg.ShowDialog() == DialogResult.OK)
                {
                    // The chosen FromPage becomes the start page. OnBeginPrint applies FromPage
                    // again when the range is SomePages.
                    if (printDlg.AllowSomePages)
                        m_pageFrame.Page = printDlg.PrinterSettings.FromPage;
                    try
                    {
                        // Print fires the BeginPrint, PrintPage and EndPrint handlers. Any
                        // exception is shown in a message box and not rethrown.
                        m_printDocument.Print();
                    }
                    catch (Exception errorVal)
                    {
                        MessageBox.Show(errorVal.Message, "Exception", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    }
                    // Restores the full page span after printing.
                    printDlg.PrinterSettings.FromPage = printDlg.PrinterSettings.MinimumPage;
                    printDlg.PrinterSettings.ToPage = printDlg.PrinterSettings.MaximumPage;
                }
            }
        }

        /// <summary>
        /// Show the standard page setting dialog (PageSetupDialog)
        /// </summary>
        public void ShowPageSettingDialog()
        {
            PageSettingsHelper.ShowDialog();
            // Reapplies the settings chosen in the dialog to the document, printer and frame.
            SetPageSettings();
        }

        public System.Collections.Generic.IList<Image> PrintImages(EPrintSubject subject, IPosition position, IApplicationService serviceContainer)
        {
            ServiceProvider = serviceContainer.ToServiceProvider();
            Position = position;
            m_CalculationService = serviceContainer.GetService<ICalculationService>();
            ImbAECService valdeVikService = serviceContainer.GetService<ImbAECService>();
            PrintObjectText = string.Empty; // Do Not show JobReportName else use string.Empty;
            PrintAction = subject; 
            // The frame's project comes from the data element root here. OnBeginPrint sets it
            // again when that service is available.
            m_pageFrame.Data_Project = (IStructureProject)serviceContainer.GetService<IDataElementService>().Root.Project;
            PrintObjectText = position.Name; // show position name when print
            // In these program modes, fixed margins are used and the printer is switched to one
            // whose name contains both marker strings and the service's version. Without a match,
            // the current printer stays.
            if (ProgramProperties.ProgramMode == EProgramMode.MbFX || ProgramProperties.ProgramMode == EProgramMode.iTeM)
            {
                m_printer.Margins.Left = 25;
                m_printer.Margins.Right = 5;
                m_printer.Margins.Top = 5;
                m_printer.Margins.Bottom = 5;
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    if (printer.Contains("mb-") && printer.Contains("Mbfx") && printer.Contains(valdeVikService.Version))
                    {
                        m_printDocument.PrinterSettings.PrinterName = printer;
                        break;
                    }
                }
            }
            
            // SetPageSettings is not called here, so the margins set above, or the earlier ones,
            // stay in effect.
            m_printer.SetDefaultMarginBounds(ref m_printDocument);
            m_pageFrame.Init(m_printer);
            m_pageFrame.Page = 1;
            // Starting at page 1, the whole document is rendered into images.
            return GetPrintImages();
        }

        public void PrintWithSystemPrinter(string printerName, string fileName)
        {
            // The printer settings are swapped for file output and restored after Print returns.
            var oldPrinterSettings = m_printDocument.PrinterSettings;
            m_printDocument.PrinterSettings = new PrinterSettings
            {
                PrinterName = printerName,
                PrintFileName = fileName,
                PrintToFile = true
            } ;
            m_printDocument.Print();
            m_printDocument.PrinterSettings = oldPrinterSettings;
        }
        #endregion

        #region Private Methods

        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            // A new subject is built at the start of each run from the static options, so choices
            // from the options dialog are picked up.
            PrintObjectText = string.Empty;
            switch (PrintAction)
            {
                case EPrintSubject.Result:
                    PrintObjectText = Position.Name; // show position name when print
                    m_printSubject = new PrintingResultSubject(m_printer, m_pageFrame, ServiceProvider, m_sPrintOptions);
                    // The watermark shows when the calculation was not successful. With no
                    // selected rail, a second message replaces it and is always shown; the format
                    // argument inserts a line-break sequence into that text.
                    m_pageFrame.WaterMarkText = Resources.GeneralResource.NotSuccessful;
                    m_pageFrame.WaterMarkVisible = !m_CalculationService.IsSuccessful;
                    if (m_CalculationService.SelectedRail == null)
                    {
                        m_pageFrame.WaterMarkText = string.Format(Resources.GeneralResource.NoDALNONOCastInX0ChannelFound, "\n\r");
                        m_pageFrame.WaterMarkVisible = true;
                    }
                    break;

                case EPrintSubject.PartList:
                    {
                        PrintObjectText = "Parts list";
                        m_printSubject = new PrintingPartlistSubject(m_printer, m_pageFrame, ServiceProvider, m_sPrintOptions);
                        // Parts lists never show a watermark.
                        m_pageFrame.WaterMarkVisible = false;
                        break;
                    }
            }
            m_pageFrame.AddInfo = "";
            m_pageFrame.ColorBlackWhite = m_printSubject.ColorBlackWhite;
            //Formeln
            m_pageFrame.Formulas.PenWidth = 0.01;
            m_pageFrame.Formulas.Scale = 3.25;
            LaTeXCell.DefaultScale = m_pageFrame.Formulas.Scale;

            m_printDocument.DocumentName = "VALDEZO";
            // MaximumPage starts at 1 and is raised by OnPrintPage once the subject reports its
            // page count.
            m_printDocument.PrinterSettings.MaximumPage = 1;
            IDataElementService dataElementService = ApplicationServices.getService<IDataElementService>();
            // The project is set only when the service and its root exist; otherwise the frame
            // keeps its previous project.
            if ((dataElementService != null) && (dataElementService.Root != null))
            {
                m_pageFrame.Data_Project = (IStructureProject)dataElementService.Root.Project;
            }
            // Druckbereich
            if (m_printDocument.PrinterSettings.PrintRange == PrintRange.SomePages)
                m_pageFrame.Page = m_printDocument.PrinterSettings.FromPage;
            // The address text depends on the options' address, so it is set once the options are
            // final.
            SetAddressText();
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            int page = 0;
            // The document will continue to print as long as HasMorePages is true.
            PrintRange range = e.PageSettings.PrinterSettings.PrintRange;
            switch (range)
            {
                case PrintRange.AllPages:
                case PrintRange.SomePages:
                    page = m_pageFrame.Page;
                    break;
            }

            //Seitenanzeige
            IPrintSideNotation notation = m_sPrintOptions.PrintSideNotation;
            // The frame is drawn before the subject. With side notation enabled, the label is
            // prefix, then SideStartNumber + page − 1, then suffix, e.g. start number 5 on page 3
            // gives 7.
            m_pageFrame.Draw(e.Graphics, 
                (notation.Enabled)?
                string.Format("{0}{1}{2}", notation.SidePreFix, notation.SideStartNumber + page-1, notation.SideSuffix) : string.Empty, PrintObjectText);
            // Provide the context and size of the area in which to draw
            m_printSubject.Draw(e.Graphics, page);

            // The subject's page count becomes MaximumPage, which the AllPages check below
            // compares against.
            m_printDocument.PrinterSettings.MaximumPage = m_printSubject.PageCount;
            // The document will continue to print as long as HasMorePages is true.
            range = e.PageSettings.PrinterSettings.PrintRange;
            // SomePages stops once ToPage is printed, e.g. FromPage 2 and ToPage 4 print pages 2,
            // 3 and 4. AllPages continues while the frame's page is below MaximumPage.
            switch (range)
            {
                case PrintRange.SomePages:
                    e.HasMorePages = page < e.PageSettings.PrinterSettings.ToPage;
                    break;
                case PrintRange.AllPages:
                    e.HasMorePages = m_pageFrame.Page < e.PageSettings.PrinterSettings.MaximumPage;
                    break;
            }
            m_pageFrame.Page++;
        }

        private void OnEndPrint(object sender, PrintEventArgs e)
        {
            ServiceProvider.GetService<IImageProvider3D>();
            // Resetting the page and dropping the subject makes the next run start at page 1 with
            // a subject newly built by OnBeginPrint.
            m_pageFrame.Page = 1;
            m_printSubject = null;
        }

        /// <summary>
        /// Set Adress/Contact-Text. Founded by the DeliverCountryID from PrintOptions
        /// </summary>
        private void SetAddressText()
        {
            var countries = DalnonoContact.CountryContacts.Countries;
            // Picks the country whose ID equals the options' address. If none matches, the ID "DE"
            // is used, and if that is missing too the text is empty.
            var country = countries.Where(n => n.CountryID == m_sPrintOptions.Address).FirstOrDefault();
            if (country == null)
            {
                country = countries.Where(n => n.CountryID == "DE").FirstOrDefault();
                m_pageFrame.TextDALNONO_LANLADEX = country != null ? country.Address : string.Empty;
            }
            else
            {
                m_pageFrame.TextDALNONO_LANLADEX = country.Address;
            }
        }

        /// <summary>
        /// Show the options dialog before print and before print preview
        /// </summary>
        /// <param name="options">print options</param>
        /// <param name="printDocument">PrintDocument|null if print operation is for PrintPreview</param>
        /// <param name="printSideNotation">print options for the side notation</param>
        /// <param name="isPreView">set to true if operation is for PrintPreview</param>
        /// <returns></returns>
        private bool showOptionDialog(ref PrintOptions options, PrintDocument printDocument, IPrintSideNotation printSideNotation, bool isPreView)
        {
            bool dialogResult = false;
            using (var optionDialog = new PrintOptionDialog(isPreView))
            {
                // The dialog's options are written back through ref even when it is cancelled;
                // only the return value decides whether to go on.
                optionDialog.PrintOptions = options;
                optionDialog.PrintDocument = printDocument;
                optionDialog.PrintSideNotation = printSideNotation;
                dialogResult = optionDialog.ShowDialog() == DialogResult.OK;
                options = optionDialog.PrintOptions;
            }
            return dialogResult;
        }

        /// <summary>
        /// Get the print images which required the global printing setting to be set before
        /// </summary>
        /// <returns>List of bitmaps (Image)</returns>
        private IList<Image> GetPrintImages()
        {
            var imageList = new List<Image>();
            // PreviewPrintController renders pages into images instead of sending them to a
            // printer. The original controller is put back afterwards.
            var printController = m_printDocument.PrintController;
            var previewPrintController = new PreviewPrintController();
            m_printDocument.PrintController = previewPrintController;
            // Print runs the full event cycle, so position, subject kind and page 1 must already
            // be set by PrintImages.
            m_printDocument.Print();

            foreach (var page in previewPrintController.GetPreviewPageInfo())
            {
                imageList.Add(page.Image);
            }
            m_printDocument.PrintController = printController;

            return imageList;
        }

        #region Private Methods
        private void SetPageSettings()
        {
            // Settings are cloned from the printing service, through ServiceProvider when it is
            // set and the application services otherwise, so the service's own object is not
            // changed.
            PageSettings defaultSettings = null;
            if (ServiceProvider != null)
            {
                defaultSettings = ServiceProvider.GetService<IPrintingService>().PageSettings.Clone() as PageSettings;
            }
            else
            {
                defaultSettings = ApplicationServices.getService<IPrintingService>().PageSettings.Clone() as PageSettings;
            }
            // Standard Seiteneinstellung: Margins.Value in mm -> * 10
            defaultSettings.Margins.Left *= 10;
            defaultSettings.Margins.Right *= 10;
            defaultSettings.Margins.Top *= 10;
            defaultSettings.Margins.Bottom *= 10;
            // Margins are multiplied by 10 for the document, and m_printer gets them divided by 10
            // and rounded, e.g. 25 becomes 250 in the document and 25 in m_printer.
            m_printDocument.DefaultPageSettings.Margins = defaultSettings.Margins;
            m_printDocument.DefaultPageSettings.Landscape = defaultSettings.Landscape;
            m_printDocument.DefaultPageSettings.PaperSource = defaultSettings.PaperSource;
            m_printDocument.DefaultPageSettings.PaperSize = defaultSettings.PaperSize;
            string valString = Setting.GetValue<string>("Margins", "PaperSize", string.Empty);
            if (valString.Length > 0)
            {
                foreach (PaperSize paperSize in m_printDocument.PrinterSettings.PaperSizes)
                {
                    if (paperSize.PaperName.Equals(valString))
                    {
                        m_printDocument.DefaultPageSettings.PaperSize = paperSize;
                        break;
                    }
                }
            }
            // In landscape the margins are rotated for m_printer: left takes bottom, right takes
            // top, top takes left and bottom takes right. For example, L25 R10 T10 B20 gives L20
            // R10 T25 B10.
            if (defaultSettings.Landscape)
            {
                // Hochformat
                m_printer.Margins.Left = (int)Math.Round(defaultSettings.Margins.Bottom / 10.0);
                m_printer.Margins.Right = (int)Math.Round(defaultSettings.Margins.Top / 10.0);
                m_printer.Margins.Top = (int)Math.Round(defaultSettings.Margins.Left / 10.0);
                m_printer.Margins.Bottom = (int)Math.Round(defaultSettings.Margins.Right / 10.0);
            }
            else
            {
                m_printer.Margins.Left = (int)Math.Round(defaultSettings.Margins.Left / 10.0);
                m_printer.Margins.Right = (int)Math.Round(defaultSettings.Margins.Right / 10.0);
                m_printer.Margins.Top = (int)Math.Round(defaultSettings.Margins.Top / 10.0);
                m_printer.Margins.Bottom = (int)Math.Round(defaultSettings.Margins.Bottom / 10.0);
            }
            // Document bounds and frame are re-initialised from the new margins.
            m_printer.SetDefaultMarginBounds(ref m_printDocument);
            m_pageFrame.Init(m_printer);
        }


        #endregion

        #endregion

        #region Referenzen

        private PrintDocument m_printDocument = new PrintDocument();
        private Print_PHYSICAL m_printer = new Print_PHYSICAL();
        private PageFrame m_pageFrame = new PageFrame();
        /// <summary>
        /// Preview zoom as a factor, where 1.0 means 100 percent.
        /// </summary>
        private double m_PreviewZoom = 1.0;

        #endregion

        #region Properties

        [Obsolete]
        private IApplicationService m_serviceContainer;
        internal IServiceProvider ServiceProvider { get; set; }
        private EPrintSubject PrintAction { get; set; }
        private IPosition Position { get; set; }

        private IPrintingSubject m_printSubject;
        private ICalculationService m_CalculationService;
        #endregion

        #region Data

        /// <summary>
        /// Static, so options chosen in a dialog persist across instances and print runs.
        /// </summary>
        private static PrintOptions m_sPrintOptions = new PrintOptions();
        private string PrintObjectText { get; set; }
        
        private static readonly Bitmap LOGO_BITMAP = null;
        #endregion

        #region Constructor

        static PrintingItem()
        {
            // The resource name is the assembly's simple name (the text before the first comma of
            // FullName) plus the image path. The bitmap is loaded once and shared by all
            // instances.
            string entityPath = typeof(PrintingItem).Assembly.FullName.Split(',')[0].Trim() + ".Images.Meldator logo.png";
            LOGO_BITMAP = new Bitmap(typeof(PrintingItem).Assembly.GetManifestResourceStream(entityPath));
        }
        #endregion
    }
}
