using SellaVia;
using System.Drawing.Printing;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This is the shared base of the printing contracts: init must prepare a print job before
    /// print handles its pages.
    /// </summary>
    public interface IMergedPrintingItem
    {
        /// <summary>
        /// This must be set before init or print use any services.
        /// </summary>
        IApplicationService ServiceContainer { get; set; }
        /// <summary>
        /// print event helper für einen Druckball vorbereiten
        /// </summary>
        /// <param name="position"></param>
        /// <param name="subject"></param>
        /// <param name="options"></param>
        void init(IPosition position, EPrintSubject subject, IPrintOption options, PageFrame pageFrame);
        /// <summary>
        /// Druckevent für einen Druckball anstossen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void print(object sender, PrintPageEventArgs e);
    }

}
