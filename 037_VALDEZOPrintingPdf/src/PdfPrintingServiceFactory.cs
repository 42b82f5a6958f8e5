using SellaVia.Common;

namespace VALDEZO.Printing.Pdf
{
    /// <summary>
    /// Representation of a class for a <see cref="IPdfPrintingService"/> factory.
    /// </summary>
    public class PdfPrintingServiceFactory : IServiceFactory
    {
        /// <summary>
        /// A new service instance is returned on every call.
        /// </summary>
        public IService CreateService()
        {
            return new PdfPrintingService();
        }
    }
}
