using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using SellaVia.Data;
using Xunit;

namespace VALDEZO.Tests.Data
{
    /// <summary>
    /// Project file jobs (save, open, crash restoration) and the tree edits of applying a position,
    /// through SellaVia.Data.StructureData. The program's own VALDEZOData and Position (part 008)
    /// do not compile yet, so a data class and a position class implementing IDataXMLValues stand
    /// in for them here, written the way 008's are.
    /// </summary>
    public class ProjectFileTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ValdezoDataTests_" + Guid.NewGuid().ToString("N"));

        public ProjectFileTests()
        {
            // Copies are made by BinaryFormatter (as the undo history does); the program has to
            // allow it, and so does this test host.
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void SaveAndOpen_ProjectWithTwoPositions_RoundTripsEveryValue()
        {
            TestData data = newData();
            data.Project.PrNr = "P-17";
            data.Project.BP[2] = "Hall <B> & \"C\"";
            data.Project.Adr[1] = "Main street 1";
            data.AddElement(new TestPosition { Text = "A", Length = 1.5, Designation = "HTA 40/22", Count = 3 });
            data.AddElement(new StructureComponent { Text = "Bundle", Comment = "north side" });
            data.AddElement(new TestPosition { Text = "B", Length = 1234.0625, Designation = "", Count = -1 });
            string file = Path.Combine(m_folder, "project.valdezo");

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                data.Save(file);
                // Numbers are written culture-invariant whatever the user's culture.
                Assert.Contains("value=\"1234.0625\"", File.ReadAllText(file));

                TestData loaded = newData();
                int selectionEvents = 0;
                loaded.SelectedElementChanged += (s, e) => selectionEvents++;
                loaded.Load(file);

                Assert.Equal("P-17", loaded.Project.PrNr);
                Assert.Equal("Hall <B> & \"C\"", loaded.Project.get_BP(2));
                Assert.Equal("Main street 1", loaded.Project.get_Adr(1));
                TestPosition a = Assert.IsType<TestPosition>(loaded.RootComponent.List[0]);
                StructureComponent bundle = Assert.IsType<StructureComponent>(loaded.RootComponent.List[1]);
                TestPosition b = Assert.IsType<TestPosition>(Assert.Single(bundle.List));
                Assert.Equal(("A", 1.5, "HTA 40/22", 3), (a.Text, a.Length, a.Designation, a.Count));
                Assert.Equal(("Bundle", "north side"), (bundle.Text, bundle.Comment));
                Assert.Equal(("B", 1234.0625, "", -1), (b.Text, b.Length, b.Designation, b.Count));
                Assert.Same(bundle, b.Parent);
                // Opening selects the first position, which hands it to the view controller.
                Assert.Same(a, loaded.SelectedElement);
                Assert.Equal(1, selectionEvents);
                Assert.Equal(data.GetXML(), loaded.GetXML());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Open_DamagedFile_ThrowsAndKeepsCurrentProject()
        {
            TestData data = newData();
            data.AddElement(new TestPosition { Text = "A", Length = 2, Count = 1 });
            string file = Path.Combine(m_folder, "damaged.valdezo");
            data.Save(file);
            string text = File.ReadAllText(file);
            File.WriteAllText(file, text.Substring(0, text.Length / 2));
            StructureElement selected = data.SelectedElement;

            Assert.Throws<XmlException>(() => data.Load(file));

            Assert.Equal("A", Assert.Single(data.RootComponent.List).Text);
            Assert.Same(selected, data.SelectedElement);
        }

        [Fact]
        public void CrashRestoration_IsFoundAtNextStartAndOfferedOnce()
        {
            TestData crashed = newData();
            crashed.AddElement(new TestPosition { Text = "A", Length = 7.25, Count = 2 });
            crashed.AddElement(new TestPosition { Text = "B", Length = 3, Count = 4 });
            crashed.SaveRestoration();

            TestData restarted = newData();
            FileInfo restoration = Assert.Single(restarted.RestorationFiles);
            restarted.LoadRestoration(restoration.FullName);

            Assert.Equal(new[] { "A", "B" }, restarted.RootComponent.List.Select(e => e.Text));
            Assert.Equal(7.25, ((TestPosition)restarted.RootComponent.List[0]).Length);
            Assert.Empty(restarted.RestorationFiles);
        }

        [Fact]
        public void ApplyPosition_ReplacesTheElementWithTheSameNameInPlace()
        {
            TestData data = newData();
            data.AddElement(new TestPosition { Text = "A", Length = 1 });
            data.AddElement(new TestPosition { Text = "B", Length = 2 });
            // The view controller edits a copy, which leaves the stored position untouched.
            TestPosition edited = (TestPosition)data.RootComponent.List[0].Clone();
            edited.Length = 5;
            Assert.Equal(1, ((TestPosition)data.RootComponent.List[0]).Length);
            Assert.Null(edited.Parent);

            StructureElement old = data.CurrentComponentContains("A");
            data.Changed = false;
            data.ReplaceElement(old, edited, true);

            Assert.Same(edited, data.RootComponent.List[0]);
            Assert.Same(edited, data.SelectedElement);
            Assert.True(data.Changed);
            Assert.Null(data.CurrentComponentContains("C"));
        }

        [Fact]
        public void SelectionChange_RefusedByHandler_KeepsOldSelection()
        {
            TestData data = newData();
            data.AddElement(new TestPosition { Text = "A" });
            StructureElement a = data.SelectedElement;
            data.AddElement(new TestPosition { Text = "B" }, false);
            data.SelectedElementChanging += (s, e) => ((HandledEventArgs)e).Handled = true;

            data.SelectedElement = data.RootComponent.List[1];

            Assert.Same(a, data.SelectedElement);
        }

        private TestData newData()
        {
            return new TestData(Path.Combine(m_folder, "restoration"));
        }

        /// <summary>
        /// Stands in for VALDEZO.Project.VALDEZOData.
        /// </summary>
        private sealed class TestData : StructureData
        {
            public TestData(string restorationDirectory) : base(Assembly.GetExecutingAssembly(), restorationDirectory)
            {
                DefaultFileExtension = "VALDEZO";
            }
        }

        /// <summary>
        /// Stands in for VALDEZO.Project.Position: values as child elements with a "value"
        /// attribute, formatted with the current culture like SellaVia.XML does.
        /// </summary>
        [Serializable]
        private sealed class TestPosition : StructurePosition
        {
            public double Length { get; set; }
            public string Designation { get; set; } = string.Empty;
            public int Count { get; set; }

            public override string GetXMLValues()
            {
                return string.Format("<Length value=\"{0}\" /><Designation value=\"{1}\" /><Count value=\"{2}\" />",
                    Length, System.Security.SecurityElement.Escape(Designation), Count);
            }

            public override void SetXMLValues(XmlNode xmlNode)
            {
                Length = double.Parse(xmlNode.SelectSingleNode("Length").Attributes["value"].Value);
                Designation = xmlNode.SelectSingleNode("Designation").Attributes["value"].Value;
                Count = int.Parse(xmlNode.SelectSingleNode("Count").Attributes["value"].Value);
            }
        }
    }
}
