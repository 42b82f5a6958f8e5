/*
 * Each CreateService call builds a new ThemeService, which loads every theme again.
 */
using SellaVia.Common;

namespace VALDEZO.Templates
{
    public class ThemeServiceFactory : IServiceFactory
    {
        public IService CreateService()
            => new ThemeService();
    }
}
