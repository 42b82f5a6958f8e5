using System;
using System.Collections.Generic;
using VALDEZO.Contracts;

namespace VALDEZO.MergedPrinting
{
    /// <summary>
    /// A print job handed to MergedPrintingService.PdfPrint: the positions, their print options and
    /// the printer that prints them without a dialog.
    /// </summary>
    public interface IMergePrintingParameter
    {
        IEnumerable<IPosition> Positions { get; }

        IPrintOption PrintOptions { get; }

        String PrinterName { get; }
    }
}
