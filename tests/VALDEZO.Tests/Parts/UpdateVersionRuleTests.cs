using System;
using System.IO;
using SellaVia.Update;
using SellaVia.Update.Contracts;
using Xunit;

namespace VALDEZO.Tests.Parts
{
    /// <summary>
    /// Version rules of the update search of SellaVia.Update, read from an update info file that
    /// lists several programs.
    /// </summary>
    public class UpdateVersionRuleTests
    {
        /// <summary>Compares with a local update info file instead of a download.</summary>
        private class LocalUpdateManager : UpdateManager
        {
            public LocalUpdateManager(string infoFile) : base("http://localhost/UpdateInfo.xml")
            {
                _localFileName = infoFile;
            }

            public IUpdateResult Compare(IProgramData data)
            {
                _programData = data;
                CompareVersion();
                return _updateResult;
            }
        }

        [Fact]
        public void VersionParts_CompareAsNumbers_AndAMissingPatchLevelCountsAsZero()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file,
                "<UpdateInfo><Programs>" +
                "<Program Name=\"Other\"><MajorRelease Number=\"9\"/><MinorRelease Number=\"9\"/><Build Number=\"9\"/><PatchLevel Number=\"9\"/><Link Uri=\"https://updates.example/Other.msi\"/></Program>" +
                "<Program Name=\"VALDEZO\"><MajorRelease Number=\"2\"/><MinorRelease Number=\"10\"/><Build Number=\"0\"/><PatchLevel Number=\"\"/><Link Uri=\"https://updates.example/VALDEZO.msi\"/></Program>" +
                "</Programs></UpdateInfo>");
            try
            {
                var manager = new LocalUpdateManager(file);

                // 2.9.5.1 is older than 2.10.0 although "9" sorts after "10" as text.
                IUpdateResult result = manager.Compare(new ProgramData { Name = "VALDEZO", MajorRelease = "2", MinorRelease = "9", Build = "5", Revision = "1" });
                Assert.Equal(UpdateState.NewVersionAvailable, result.Status);
                Assert.Equal("2.10.0", result.Version);
                Assert.Equal("https://updates.example/VALDEZO.msi", result.UpdateLink);

                Assert.Equal(UpdateState.NoNewerVersion, manager.Compare(new ProgramData { Name = "VALDEZO", MajorRelease = "2", MinorRelease = "10", Build = "0", Revision = "0" }).Status);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
