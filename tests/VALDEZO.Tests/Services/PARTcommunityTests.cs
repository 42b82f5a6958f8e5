using VALDEZO.PARTcommunity;
using Xunit;

namespace VALDEZO.Tests.Services
{
    /// <summary>
    /// PARTcommunity (012): a parts-list row offers its catalogue page when CadenasFactory reads
    /// the row's rail name; the "-R" and "-TA" variants have no page.
    /// </summary>
    public class PARTcommunityTests
    {
        [Fact]
        public void PARTcommunityExport_IsOfferedForTheProgramsOwnRailNames()
        {
            Assert.True(CadenasFactory.ElementAvailable("VALDEZO-CE 28/15 - FV - 100 / 2"));
            Assert.False(CadenasFactory.ElementAvailable("VALDEZO-R 28/15 - FV - 100 / 2"));
        }

        [Fact]
        public void PARTcommunityExport_IsOfferedForRailNamesEndingWithLettersAfterTheSlash()
        {
            Assert.True(CadenasFactory.ElementAvailable("HZA 29/20 - FV - 150 / KF"));
        }

        [Fact]
        public void PARTcommunityExport_IsNotOfferedForARailWithoutACataloguePage()
        {
            Assert.False(CadenasFactory.ElementAvailable("HZA 99/99 - FV - 150 / 2"));
        }
    }
}
