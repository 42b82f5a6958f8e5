namespace VALDEZO.Windows.Controls.ResultExplorer.Commands
{
    using FentaVan.Extensions;
    using VALDEZO.Contracts;
    using VALDEZO.Services;
    using VALDEZO.ViewModel.ResultExplorer;
    using VALDEZO.Windows.Controls.ResultExplorer;
    using SellaVia.Contact;
    using SellaVia.WPF.Controlls.XPSPrintPreview;


    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Documents;
    using System.IO.Compression;
    using System.IO;
    using System.Windows.Xps.Packaging;
    using System.Windows.Xps;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    ///  Creates a Xps-preview to print the documents
    /// </summary>
    public class PrintFlowDocumentCommand:ICommand
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintFlowDocumentCommand"/> class.
        /// </summary>
        public PrintFlowDocumentCommand()
        { }

        #endregion Constructors

        #region ICommand-Interface

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Tied to CommandManager so WPF re-evaluates CanExecute on its own requery events.
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        #region ICommand - Members

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        bool ICommand.CanExecute(object parameter)
        {
            // The parameter is turned into a document just to test it for null, so a full
            // conversion runs on every requery.
            return this.CanExecute(this.getFlowDocument(parameter));
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        void ICommand.Execute(object parameter)
        {
            this.Execute(this.getFlowDocument(parameter));
        }

        #endregion ICommand - Members

        #endregion ICommand-Interface

        #region Interface IPrintDocumentCommand

        /// <summary>
        /// Determines whether this instance can execute the specified document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        public bool CanExecute(FlowDocument document)
        {
            return document != null;
        }

        /// <summary>
        ///  Creates a Xps-Preview of the document
        /// </summary>
        /// <param name="document">the document</param>
        public void Execute(FlowDocument document)
        {
            // The XPS package goes to a randomly named temp file that is deleted once the preview
            // dialog closes.
            string packageFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            XpsDocument xpsDoc = new XpsDocument(packageFileName, FileAccess.ReadWrite);
            XpsDocumentWriter xpsdw = XpsDocument.CreateXpsDocumentWriter(xpsDoc);
            FlowDocument tmpDoc = new FlowDocument();

            // The content is copied into a new document so changing the page padding leaves the
            // caller's document alone; a null document throws here.
            this.CopyFlowDocument(document.ThrowIfNull("document"), tmpDoc);


            tmpDoc = this.SetMargin(tmpDoc);
            DocumentPaginator paginator =
                ((IDocumentPaginatorSource)tmpDoc).DocumentPaginator;
            // The view controller's model must be an IPosition; otherwise translated is null and
            // reading its design code throws.
            var translated = VALDEZO.Services.ApplicationServices
                .getService<IViewController>().Model as IPosition;
            paginator = new DocumentPaginatorWithDalnonoLayout(paginator, translated)
            {
                CompanyAddress = GetAddressText((translated).Common.DesignCode)
                
            };

            xpsdw.Write(paginator);

            SellaVia.WPF.Controlls.XPSPrintPreview.XPSPrintPreviewDialog dialog =
                new XPSPrintPreviewDialog() { Document = xpsDoc.GetFixedDocumentSequence() };
            // The dialog is modal, so the package stays open for the whole preview and is closed
            // only afterwards, before the file is deleted.
            dialog.ShowDialog();
            xpsDoc.Close();
            xpsDoc = null;
            File.Delete(packageFileName);
        }

        private FlowDocument getFlowDocument(object parameter)
        {
            // A text view model is parsed from its XAML text, a document view model is converted,
            // and anything else is used only if it is already a FlowDocument, null otherwise.
            if (parameter is IFlowDocumentTextViewModel)
            {
                IFlowDocumentTextViewModel vm = (IFlowDocumentTextViewModel)parameter;
                FlowDocumentToXamlConverter vmConverter =
                    new FlowDocumentToXamlConverter();
                return (FlowDocument)vmConverter.Convert
                    (vm.Text, typeof(FlowDocument), null,
                    System.Threading.Thread.CurrentThread.CurrentUICulture);
            }
            else if (parameter is IDocumentViewModel)
            {
                IDocumentViewModel vm = (IDocumentViewModel)parameter;

                DocumentToFlowDocumentConverter vmConverter =
                    new DocumentToFlowDocumentConverter();
                return (FlowDocument)vmConverter.Convert
                    (vm.Document, typeof(FlowDocument), null,
                    System.Threading.Thread.CurrentThread.CurrentUICulture);
            }
            else
            {
                return parameter as FlowDocument;
            }
        }

        private FlowDocument SetMargin(FlowDocument tmpDoc)
        {
            IPrintingService mgr =
                ApplicationServices.getService<IPrintingService>();
            // The margins are taken as tenths of a millimetre: dividing by 10 gives centimetres,
            // e.g. 250 becomes 2.5cm, which the converter turns into about 94.5 device independent
            // units.
            double left = (double)mgr.PageSettings.Margins.Left;
            double right = (double)mgr.PageSettings.Margins.Right;
            double top = (double)mgr.PageSettings.Margins.Top;
            double bottom = (double)mgr.PageSettings.Margins.Bottom;

            LengthConverter converter = new LengthConverter();
            // The number is formatted with the current culture, so the converter must read the
            // same decimal separator.
            left = (double)converter.ConvertFrom(string.Format("{0}cm", left / 10));
            right = (double)converter.ConvertFrom(string.Format("{0}cm", right / 10));
            top = (double)converter.ConvertFrom(string.Format("{0}cm", top / 10));
            bottom = (double)converter.ConvertFrom(string.Format("{0}cm", bottom / 10));

            tmpDoc.PagePadding = new Thickness(left, top, right, bottom);
            return tmpDoc;
        }

        private void CopyFlowDocument(FlowDocument from, FlowDocument to)
        {
            TextRange contents =
                new TextRange(from.ContentStart, from.ContentEnd);
            MemoryStream memory = new MemoryStream();
            XamlWriter.Save(contents, memory);
            // Only the XamlPackage data written here is loaded back below, read from where it
            // starts.
            long packageStart = memory.Position;
            contents.Save(memory, System.Windows.DataFormats.XamlPackage);
            TextRange range2 = new TextRange(to.ContentEnd, to.ContentEnd);
            memory.Position = packageStart;
            range2.Load(memory, System.Windows.DataFormats.XamlPackage);
        }

        private string GetAddressText(EDesignCode designCodeID)
        {
            // An unknown design code, a missing design code service or no contact for the country
            // all lead to an empty address.
            List<IContactData> contacts = SellaVia.Contact.DalnonoContact.CountryContacts.Countries;
            IDesignCodeService dcMgr = ApplicationServices.getService<IDesignCodeService>();
            IDesignCode designCode = null;
            if (dcMgr != null)
                designCode = dcMgr[designCodeID];
            IContactData wContact = null;
            if (designCode != null)
                wContact = (from c in contacts where c.CountryCode == designCode.CountryCode select c).FirstOrDefault();
            if (wContact != null)
                return wContact.Address;
            else
                return string.Empty;
        }
        #endregion Interface IPrintDocumentCommand
    }
}
