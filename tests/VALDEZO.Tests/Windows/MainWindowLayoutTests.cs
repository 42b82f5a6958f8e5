using System.IO;
using System.Linq;
using System.Xml.Linq;
using VALDEZO.Windows.Docking;
using Xunit;

namespace VALDEZO.Tests.Windows
{
    /// <summary>
    /// The project header is the docking's PROJECT pane: every layout the program ships (default,
    /// former and MB) has that pane, so the layout controller's project page is shown.
    /// </summary>
    public class MainWindowLayoutTests
    {
        [Theory]
        [InlineData("Docking.xml")]
        [InlineData("Old.Layout.xml")]
        [InlineData("Mb.Layout.xml")]
        public void ProjectHeader_HasItsPaneInEveryShippedLayout(string layout)
        {
            using (Stream stream = typeof(DockingService).Assembly.GetManifestResourceStream("VALDEZO.Windows.Docking.Config." + layout))
            {
                var panes = XDocument.Load(stream).Descendants("RadPane").Select(p => (string)p.Attribute("SerializationTag"));
                Assert.Contains("PROJECT", panes);
            }
        }
    }
}
