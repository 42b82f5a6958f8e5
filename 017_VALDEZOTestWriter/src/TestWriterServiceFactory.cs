/*
 * Creates a new TestWriterService on each call to CreateService.
 */
using SellaVia.Common;

namespace VALDEZO.TestWriter
{
    public class TestWriterServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new TestWriterService();
        }
    }
}
