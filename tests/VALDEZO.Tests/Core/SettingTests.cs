/*
 * Each test loads Setting from a file in its own temp folder, then writes either through Setting
 * or through a service whose state lives there. It saves, and then reads back through a fresh load
 * or a new service instance. The FentaVan.IO services are built by reflection from the assembly
 * that defines Factory, and Dispose removes the folder. The shared collection keeps these tests
 * from running alongside the options tests, which use the same static Setting.
 */
using System;
using System.IO;
using System.Linq;
using FentaVan.IO;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using Xunit;

namespace VALDEZO.Tests.Core
{
    /// <summary>
    /// The user settings file: values written by SetValue come back typed after Save and Load,
    /// and FentaVan.IO restores its recent lists from the file Setting wrote.
    /// </summary>
    [Collection("SellaVia.Setting")]
    public class SettingTests : IDisposable
    {
        private readonly string m_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "VALDEZO.cfg");

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(m_File), true);
        }

        [Fact]
        public void SavedSettings_LoadBackTyped_AndMissingKeysGiveTheirDefault()
        {
            Setting.Load(m_File, "Default");
            // Values are written as strings; they only become typed when read through GetValue.
            Setting.SetValue("MainForm", "Left", "120");
            Setting.SetValue("Position", "Common", "DesignCode", "Eurocode");
            Setting.SetValue("UserSettings", "ShowCENHints", false.ToString());
            // An enum is stored by its name and reads back as the enum value.
            Setting.SetValue("MainForm", "WindowState", DayOfWeek.Friday.ToString());
            // Writing and then deleting a key leaves nothing behind, so the read after reload
            // returns its default 0.
            Setting.SetValue("Plus", "Extended", "x");
            Setting.Delete("Plus", "Extended");
            // Deleting with an empty key removes the RecentDocuments section together with its
            // File1 subsection, as the null read after reload shows.
            Setting.SetValue("RecentDocuments\\File1", "FileName", "a");
            Setting.Delete("RecentDocuments", "");
            Setting.Save();

            // Loading the same file again discards the in-memory state, so every read below comes
            // from what Save wrote.
            Setting.Load(m_File, "Default");
            Assert.Equal(120, Setting.GetValue<int>("MainForm", "Left", 0));
            Assert.Equal("Eurocode", Setting.GetValue<string>("Position", "Common", "DesignCode", "None"));
            Assert.False(Setting.GetValue<bool>("UserSettings", "ShowCENHints", "true"));
            Assert.Equal(DayOfWeek.Friday, Setting.GetValue<DayOfWeek>("MainForm", "WindowState", DayOfWeek.Monday));
            Assert.Equal("0", Setting.GetValue("Plus", "Extended", 0).ToString());
            Assert.Null(Setting.GetValue("RecentDocuments\\File1", "FileName", null));
            // ShowCEPlusHints was never written, so its default string "true" is converted and
            // returned.
            Assert.True(Setting.GetValue<bool>("UserSettings", "ShowCEPlusHints", "true"));
            Assert.Equal(100.0, Setting.GetValue<double>("Options", "FlowDocumentZoom", 100));
            // From layout 2.1 on OptionsFactory prefers the saved option values.
            Assert.True(Setting.Version >= new Version(2, 1));
        }

        [Fact]
        public void RecentFileList_IsRestoredFromTheFileSettingSaved()
        {
            Setting.Load(m_File, "Default");
            // A new instance on a new file starts with no recent documents.
            Type serviceType = typeof(Factory).Assembly.GetType("FentaVan.IO.RecentFileListService");
            var written = (IRecentFileListService)Activator.CreateInstance(serviceType);
            Assert.Empty(written.RecentDocuments);

            string folder = Path.GetDirectoryName(m_File);
            // Adding first and then second puts second at the head of the list. Last() is
            // therefore first.VALDEZO, and that entry is marked attached.
            written.Add(Path.Combine(folder, "first.VALDEZO"));
            written.Add(Path.Combine(folder, "second.VALDEZO"));
            written.RecentDocuments.Last().IsAttached = true;
            Setting.Save();

            // A second instance built after Save reads the lists from the file: second before
            // first, with the attached flag on first. Both files share one folder, so there is one
            // recent place.
            var restored = (IRecentFileListService)Activator.CreateInstance(serviceType);
            Assert.Equal(new[] { "second.VALDEZO", "first.VALDEZO" }, restored.RecentDocuments.Select(d => d.FileInfo.Name));
            Assert.Equal(new[] { false, true }, restored.RecentDocuments.Select(d => d.IsAttached));
            Assert.Equal(folder, restored.RecentPlaces.Single().DirectoryInfo.FullName);
        }

        /// <summary>
        /// A document whose save always fails and which always reports unsaved changes.
        /// </summary>
        private sealed class UnsavableDocument : ILoadSaveDocument
        {
            public bool LoadFile() { return false; }
            public bool SaveFile() { return false; }
            public bool DataChanged() { return true; }
        }

        [Fact]
        public void Save_ThatTheDocumentFails_ReportsTheFailure()
        {
            Setting.Load(m_File, "Default");
            Type serviceType = typeof(Factory).Assembly.GetType("FentaVan.IO.LoadSaveService");
            // The document reaches the service through its constructor. The file name's folder is
            // created first, so the false result comes from the document's SaveFile.
            var service = (ILoadSaveService)Activator.CreateInstance(serviceType, new object[] { new UnsavableDocument() });
            service.FileName = Path.Combine(Directory.CreateDirectory(Path.GetDirectoryName(m_File)).FullName, "project.valdezo");

            Assert.False(service.Save());
        }

        [Fact]
        public void SavedUnitsThatMatchNoUnit_GiveTheDefaultUnits()
        {
            // ft and kgf are written as the saved units, and the assertions below expect neither
            // to be used.
            Setting.Load(m_File, "Default");
            Setting.SetValue("MeasurementUnit", "MainLinearUnit", "ft");
            Setting.SetValue("MeasurementUnit", "MainPointloadUnit", "kgf");
            Setting.Save();

            // A service created after Save falls back to mm and kN. Assert.Same requires the very
            // unit instances Linear.mm and Pointload.kN.
            var units = (IMeasurementService)new VALDEZO.Services.MeasurementServiceFactory().CreateService();

            Assert.Same(Linear.mm, units.MainLinearUnit);
            Assert.Same(Pointload.kN, units.MainPointloadUnit);
        }
    }
}
