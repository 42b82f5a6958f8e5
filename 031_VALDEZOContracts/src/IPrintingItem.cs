/*
 * Extends the IMergedPrintingItem init-and-print-page steps with direct print, preview, page
 * setup, rendering to images and printing a file on a named system printer.
 */
using SellaVia;
using System.Collections.Generic;
using System.Drawing;

namespace VALDEZO.Contracts
{
    public interface IPrintingItem : IMergedPrintingItem
    {
        IPrintOption PrintOptions { get; set; }
        void print(EPrintSubject subject, IPosition position, IApplicationService serviceContainer);
        void preview(EPrintSubject subject, IPosition position, IApplicationService serviceContainer);
        void ShowPageSettingDialog();

        IList<Image> PrintImages(EPrintSubject subject, IPosition position, IApplicationService serviceContainer);

        void PrintWithSystemPrinter(string printerName, string fileName);
    }

}
