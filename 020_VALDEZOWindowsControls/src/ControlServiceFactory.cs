/*
 * Hands out a new ControlService instance each time the service framework asks for one.
 */
using SellaVia.Common;

namespace VALDEZO.Windows.Controls
{
    public class ControlServiceFactory : IServiceFactory
    {
        /// <inheritdoc />
        public IService CreateService()
        {
            return new ControlService();
        }
    }
}
