/*
 * Holds the export dialog's choices and exposes them to merged printing through
 * IMergePrintingParameter: the positions to print, the print options, the target printer name and
 * the output file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using SellaVia.Common;

using FentaVan.Extensions;

using VALDEZO.Contracts;
using VALDEZO.Printing.Pdf.Windows.ViewModels;
using VALDEZO.MergedPrinting;

namespace VALDEZO.Printing.Pdf.Model
{
    public class DialogModel : IMergePrintingParameter
    {
        public DialogModel()
        {
            // Positions is created here and has a private setter, so it is never null; callers add
            // or remove items rather than replacing the collection.
            this.Positions = new ObservableCollection<IPosition>();
        }

        #region Propreties

        IEnumerable<IPosition> IMergePrintingParameter.Positions
        {
            get
            {
                return this.Positions;
            }
        }

        public IPrintOption PrintOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Returns SystemPdfPrinterName whatever UseSystemPdfPrinter holds.
        /// </summary>
        String IMergePrintingParameter.PrinterName
        {
            get
            {
                return this.SystemPdfPrinterName;
            }
        }

        public ObservableCollection<IPosition> Positions
        {
            get;
            private set;
        }

        public bool UseSystemPdfPrinter
        {
            get;
            set;
        }

        public String SystemPdfPrinterName
        {
            get;
            set;
        }

        public String FileName
        {
            get;
            set;
        }
        #endregion
    }
}
