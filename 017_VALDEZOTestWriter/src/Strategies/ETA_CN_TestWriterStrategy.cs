/*
 * Reuses the ETA_D test writer strategy, differing only in the header text it assigns.
 */
using VALDEZO.Contracts;

namespace VALDEZO.TestWriter.Strategies
{
    internal class ETA_CN_TestWriterStrategy : ETA_D_TestWriterStrategy
    {
        public ETA_CN_TestWriterStrategy(IApplicationService applicationService) : base(applicationService)
        {
            // Runs after the base constructor, so this replaces any header text the base set.
            headerText = "ETA_CN_Test";
        }
    }
}
