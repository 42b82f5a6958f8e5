/*
 * A subclass of UpdateManager runs its version comparison on a local file. Search writes the given
 * Program elements into a temp UpdateInfo file and compares them with ProgramData built from four
 * version strings, then deletes the file. The result's Status, Version and UpdateLink show what
 * the comparison chose.
 */
using System;
using System.IO;
using SellaVia.Update;
using SellaVia.Update.Contracts;
using Xunit;

namespace VALDEZO.Tests.Core
{
    /// <summary>
    /// The update search of SellaVia.Update comparing the installed version with a downloaded
    /// update info file.
    /// </summary>
    public class UpdateSearchTests
    {
        /// <summary>Runs the comparison on a local update info file instead of a download.</summary>
        private class LocalUpdateManager : UpdateManager
        {
            /// <summary>
            /// Setting _localFileName makes the comparison read the test's file.
            /// </summary>
            public LocalUpdateManager(string infoFile) : base("http://localhost/UpdateInfo.xml")
            {
                _localFileName = infoFile;
            }

            /// <summary>
            /// The program data must be set before CompareVersion runs, because the comparison
            /// reads it; the result comes from the field it fills.
            /// </summary>
            public IUpdateResult Search(IProgramData data)
            {
                _programData = data;
                CompareVersion();
                return _updateResult;
            }
        }

        private const string Info =
            "<Program Name=\"VALDEZO\"><MajorRelease Number=\"2\"/><MinorRelease Number=\"1\"/><Build Number=\"3\"/><PatchLevel Number=\"4\"/>" +
            "<Link Uri=\"https://updates.example/VALDEZO.msi\"/></Program>";

        /// <summary>
        /// The entries are wrapped in UpdateInfo and Programs. The finally block removes the file
        /// even when the comparison throws.
        /// </summary>
        private static IUpdateResult Search(string major, string minor, string build, string revision, string name = "VALDEZO", string programs = Info)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<UpdateInfo><Programs>" + programs + "</Programs></UpdateInfo>");
            try
            {
                var data = new ProgramData { Name = name, MajorRelease = major, MinorRelease = minor, Build = build, Revision = revision };
                return new LocalUpdateManager(file).Search(data);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OlderInstall_FindsTheNewVersionAndLink_SameOrUnknownProgramFindsNone()
        {
            IUpdateResult result = Search("2", "1", "3", "3");
            Assert.Equal(UpdateState.NewVersionAvailable, result.Status);
            Assert.Equal("2.1.3.4", result.Version);
            Assert.Equal("https://updates.example/VALDEZO.msi", result.UpdateLink);

            Assert.Equal(UpdateState.NoNewerVersion, Search("2", "1", "3", "4").Status);
            Assert.Equal(UpdateState.NoNewerVersion, Search("1", "0", "0", "0", "Other").Status);
        }

        [Fact]
        public void VersionParts_CompareAsNumbers_AndAMissingPatchLevelCountsAsZero()
        {
            string programs =
                "<Program Name=\"Other\"><MajorRelease Number=\"9\"/><MinorRelease Number=\"9\"/><Build Number=\"9\"/><PatchLevel Number=\"9\"/><Link Uri=\"https://updates.example/Other.msi\"/></Program>" +
                "<Program Name=\"VALDEZO\"><MajorRelease Number=\"2\"/><MinorRelease Number=\"10\"/><Build Number=\"0\"/><PatchLevel Number=\"\"/><Link Uri=\"https://updates.example/VALDEZO.msi\"/></Program>";

            // 2.9.5.1 is older than 2.10.0 although "9" sorts after "10" as text.
            IUpdateResult result = Search("2", "9", "5", "1", programs: programs);
            Assert.Equal(UpdateState.NewVersionAvailable, result.Status);
            // The empty PatchLevel leaves a version text with three parts.
            Assert.Equal("2.10.0", result.Version);
            Assert.Equal(UpdateState.NoNewerVersion, Search("2", "10", "0", "0", programs: programs).Status);
        }
    }
}
