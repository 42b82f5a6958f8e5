/*
 * Print service that combines job-level print and preview by subject with export to EMF, PDF and
 * images. It also carries the IMergedPrintingItem page steps and raises property changes.
 */
using SellaVia;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// @deprecated, obsolet, but compatible
    /// </summary>
    public interface IPrintingService : IService, IMergedPrintingItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Druckvorgang als Job anstoßen (nicht zeilenorientiert)
        /// </summary>
        void print(EPrintSubject subject);
        void preview(EPrintSubject subject);
        void showPageSettingsDialog();
        PageSettings PageSettings { get; }
        IPrintOption Options { get; }

        /// <summary>
        /// PrintEmf takes a folder path and a file prefix, while PrintPdf and PrintImage take a
        /// path only.
        /// </summary>
        void PrintEmf(EPrintSubject subject, string path, string prefix);
        void PrintPdf(EPrintSubject subject, string path);

        void PrintImage(EPrintSubject subject, string path);
        IList<Image> ResultPrintImages { get; }
        void PrintImagesRefresh();

        bool IsPDFWorking { get; }
    }
}
