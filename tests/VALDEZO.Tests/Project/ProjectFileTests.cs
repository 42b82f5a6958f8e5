/*
 * Saves, reopens, restores and edits project trees of StructureData, with PositionParts standing
 * in as positions. Each test instance gets its own temporary folder, made in the constructor and
 * deleted in Dispose, and every ProjectData it builds shares a restoration folder inside it. One
 * test saves under a German culture and reopens into fresh data to compare every part's values.
 * Others check a damaged file, crash restoration, replacing a position, refusing a selection, and
 * the Changed flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using Xunit;

namespace VALDEZO.Tests.Project
{
    /// <summary>
    /// Project files and the project tree of 008 (VALDEZO.Project): save, open, crash restoration,
    /// apply and selection. A Position cannot be built here: its Common reads
    /// ProgramProperties.DefaultDesignCode, and Position.SetXMLValues reads ProgramProperties.ProgramMode,
    /// whose static constructor reads Keyboard.Modifiers (WindowsBase). So the positions here are
    /// PositionParts, the parts of a Position that run without WPF, written and read in the order
    /// Position.GetXMLValues and SetXMLValues use. VALDEZOData makes 008's own Position when it opens
    /// a file, so opening goes through ProjectData, a StructureData built as VALDEZOData is, over
    /// PositionParts.
    /// </summary>
    public class ProjectFileTests : IDisposable
    {
        /// <summary>
        /// The assembly of the project types. Part classes that are not public are created from it
        /// by name.
        /// </summary>
        private static readonly Assembly ProjectAssembly = typeof(VALDEZO.Project.AnchorAdjuster).Assembly;

        /// <summary>
        /// A new folder name for each test instance, so tests running in parallel share no files.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ValdezoProjectTests_" + Guid.NewGuid().ToString("N"));

        public ProjectFileTests()
        {
            // Copies are made by BinaryFormatter, which the program's runtime configuration allows.
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            // The recursive delete removes the saved projects and the restoration files with the
            // folder.
            Directory.Delete(m_folder, true);
        }

        private static T Create<T>(string typeName)
        {
            // The true argument allows a non-public constructor.
            return (T)Activator.CreateInstance(ProjectAssembly.GetType(typeName, true), true);
        }

        /// <summary>
        /// The parts of one position that run without WPF, written and read like Position does.
        /// </summary>
        [Serializable]
        public sealed class PositionParts : StructurePosition
        {
            /// <summary>
            /// Each position gets new part instances of its own.
            /// </summary>
            public ILoading Loading = Create<ILoading>("VALDEZO.Project.CommonLoading");
            public IMaterial Material = Create<IMaterial>("VALDEZO.Project.Material");
            public IFireProtection FireProtection = Create<IFireProtection>("VALDEZO.Project.FireProtection");
            public ILoads Loads = Create<ILoads>("VALDEZO.Project.PointLoads");
            public IPositionRail Rail = Create<IPositionRail>("VALDEZO.Project.PositionRail");
            public IPositionBolt Bolt = Create<IPositionBolt>("VALDEZO.Project.PositionBolt");

            public PositionParts()
            {
            }

            public PositionParts(string text)
            {
                Text = text;
            }

            private IEnumerable<IDataXMLValues> Parts
            {
                // The parts are always in the same order. Writing concatenates their XML, and
                // reading hands the same node to each part in that order, so each part picks out
                // its own values.
                get { return new object[] { Loading, Material, FireProtection, Loads, Rail, Bolt }.Cast<IDataXMLValues>(); }
            }

            public override string GetXMLValues()
            {
                return string.Concat(Parts.Select(p => p.GetXMLValues()));
            }

            public override void SetXMLValues(XmlNode xmlNode)
            {
                foreach (var part in Parts)
                    part.SetXMLValues(xmlNode);
            }
        }

        /// <summary>
        /// The project data as VALDEZOData is built (file extension VALDEZO), over PositionParts.
        /// </summary>
        private sealed class ProjectData : StructureData
        {
            /// <summary>
            /// The test assembly, where PositionParts is declared, is passed to the base together
            /// with the restoration folder.
            /// </summary>
            public ProjectData(string restorationDirectory) : base(Assembly.GetExecutingAssembly(), restorationDirectory)
            {
                DefaultFileExtension = "VALDEZO";
            }
        }

        private ProjectData newData()
        {
            // Every ProjectData made here uses the same restoration folder, so a later instance
            // sees what an earlier one left there.
            return new ProjectData(Path.Combine(m_folder, "restoration"));
        }

        [Fact]
        public void SaveAndOpen_TwoPositions_KeepTheirValues()
        {
            // The first position sets a value away from its default in every part. DeadLoadFactor
            // 1.25 also checks the number format on save.
            var first = new PositionParts("A");
            first.Loading.Loading = ELoading.Seismic;
            first.Loading.PerformanceCategory = EPerformanceCategory.C2;
            first.Loading.IntendedUse = EIntendedUse.ZiE;
            first.Material.ConcreteEdgeFailureType = EConcreteEdgeFailureType.CalculatedReinforcement;
            first.FireProtection.FireExposure = EFireExposure.ThreeSidedFireExposure;
            first.Loads.LoadType = ELoadType.characteristic;
            first.Loads.AdditionalLoadProof = EAdditionalLoadProof.FatigueLoading;
            first.Loads.DeadLoadFactor = 1.25;
            first.Rail.Material = ERailMaterial.A4;
            first.Rail.RailProfileType = ERailProfileType.Toothed;
            first.Rail.RailType = ERailType.HZA;
            first.Rail.Profil = "38/17";
            first.Rail.Length[Linear.mm] = 1050;
            first.Bolt.StrengthClass = EBoltStrengthClass.BSCA4_70;

            var second = new PositionParts("B");
            second.Loads.LoadInputType = ELoadInputType.Simple;
            second.Rail.Profil = "28/15";

            ProjectData data = newData();
            data.Project.PrNr = "P-17";
            // The text holds <, &, and quotes, which must be escaped on save and read back
            // unchanged.
            data.Project.BP[2] = "Hall <B> & \"C\"";
            data.AddElement(first);
            // Adding a component makes the next AddElement go into it. After reopening, B is the
            // bundle's only child.
            data.AddElement(new StructureComponent { Text = "Bundle", Comment = "north side" });
            data.AddElement(second);
            string file = Path.Combine(m_folder, "project.valdezo");

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a decimal comma. The saved file must still hold "1.25".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                data.Save(file);
                // Numbers are written culture-invariant whatever the user's culture.
                Assert.Contains("\"1.25\"", File.ReadAllText(file));

                ProjectData opened = newData();
                int selectionEvents = 0;
                // The handler is attached before Load, so every selection that opening causes is
                // counted.
                opened.SelectedElementChanged += (s, e) => selectionEvents++;
                opened.Load(file);

                Assert.Equal("P-17", opened.Project.PrNr);
                Assert.Equal("Hall <B> & \"C\"", opened.Project.get_BP(2));
                PositionParts a = Assert.IsType<PositionParts>(opened.RootComponent.List[0]);
                StructureComponent bundle = Assert.IsType<StructureComponent>(opened.RootComponent.List[1]);
                PositionParts b = Assert.IsType<PositionParts>(Assert.Single(bundle.List));
                Assert.Equal(("A", "Bundle", "north side", "B"), (a.Text, bundle.Text, bundle.Comment, b.Text));
                // Opening selects the first position, which hands it to the view controller.
                Assert.Same(a, opened.SelectedElement);
                Assert.Equal(1, selectionEvents);

                Assert.Equal(ELoading.Seismic, a.Loading.Loading);
                Assert.Equal(EPerformanceCategory.C2, a.Loading.PerformanceCategory);
                Assert.Equal(EIntendedUse.ZiE, a.Loading.IntendedUse);
                Assert.Equal(EConcreteEdgeFailureType.CalculatedReinforcement, a.Material.ConcreteEdgeFailureType);
                Assert.Equal(EFireExposure.ThreeSidedFireExposure, a.FireProtection.FireExposure);
                Assert.Equal(ELoadType.characteristic, a.Loads.LoadType);
                Assert.Equal(EAdditionalLoadProof.FatigueLoading, a.Loads.AdditionalLoadProof);
                Assert.Equal(1.25, a.Loads.DeadLoadFactor);
                Assert.Equal(ERailMaterial.A4, a.Rail.Material);
                Assert.Equal(ERailProfileType.Toothed, a.Rail.RailProfileType);
                Assert.Equal(ERailType.HZA, a.Rail.RailType);
                Assert.Equal("38/17", a.Rail.Profil);
                Assert.Equal(1050, a.Rail.Length[Linear.mm]);
                Assert.Equal(EBoltStrengthClass.BSCA4_70, a.Bolt.StrengthClass);
                // The bolt material was never set. It reads back as A4 along with the A4-70
                // strength class.
                Assert.Equal(EBoltMaterial.A4, a.Bolt.Material);

                // The second position keeps the parts' defaults: static loading, design loads, a
                // galvanized smooth VALDEZO rail 800 mm long, one-sided fire exposure.
                Assert.Equal(ELoading.Static, b.Loading.Loading);
                Assert.Equal(ELoadsOnAnchors.acc_fibBulletin58, b.Loading.LoadsOnAnchors);
                Assert.Equal(EFireExposure.OneSidedFireExposure, b.FireProtection.FireExposure);
                Assert.Equal(ELoadType.design, b.Loads.LoadType);
                Assert.Equal(ELoadInputType.Simple, b.Loads.LoadInputType);
                Assert.Equal(EAdditionalLoadProof.None, b.Loads.AdditionalLoadProof);
                Assert.Equal(ERailMaterial.fv, b.Rail.Material);
                Assert.Equal(ERailProfileType.Smooth, b.Rail.RailProfileType);
                Assert.Equal("28/15", b.Rail.Profil);
                // 800 mm is the rail length that position B never changed.
                Assert.Equal(800, b.Rail.Length[Linear.mm]);
            }
            finally
            {
                // The original culture is restored even when an assert fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Open_DamagedFile_ThrowsAndKeepsCurrentProject()
        {
            ProjectData data = newData();
            data.AddElement(new PositionParts("A"));
            string file = Path.Combine(m_folder, "damaged.valdezo");
            data.Save(file);
            string text = File.ReadAllText(file);
            // Cutting the file in half leaves XML with unclosed elements, so Load throws
            // XmlException.
            File.WriteAllText(file, text.Substring(0, text.Length / 2));
            StructureElement selected = data.SelectedElement;

            Assert.Throws<XmlException>(() => data.Load(file));

            // The failed load leaves the tree and the selection as they were before it.
            Assert.Equal("A", Assert.Single(data.RootComponent.List).Text);
            Assert.Same(selected, data.SelectedElement);
        }

        [Fact]
        public void CrashRestoration_IsFoundAtNextStartAndOfferedOnce()
        {
            ProjectData crashed = newData();
            var a = new PositionParts("A");
            a.Rail.Length[Linear.mm] = 725;
            crashed.AddElement(a);
            crashed.AddElement(new PositionParts("B"));
            // SaveRestoration is called with no file name and writes into the shared restoration
            // folder.
            crashed.SaveRestoration();

            ProjectData restarted = newData();
            // A new ProjectData, as at the next start, finds exactly one restoration file.
            FileInfo restoration = Assert.Single(restarted.RestorationFiles);
            restarted.LoadRestoration(restoration.FullName);

            Assert.Equal(new[] { "A", "B" }, restarted.RootComponent.List.Select(e => e.Text));
            Assert.Equal(725, ((PositionParts)restarted.RootComponent.List[0]).Rail.Length[Linear.mm]);
            // Loading the restoration removes its file, so it is offered only once.
            Assert.Empty(restarted.RestorationFiles);
        }

        [Fact]
        public void ApplyPosition_ReplacesTheElementWithTheSameNameInPlace()
        {
            // VALDEZOData is created by name through its non-public constructor.
            var data = Create<StructureData>("VALDEZO.Project.VALDEZOData");
            data.AddElement(new PositionParts("A"));
            data.AddElement(new PositionParts("B"));
            // The view controller edits a copy, which leaves the stored position untouched.
            var edited = (PositionParts)data.RootComponent.List[0].Clone();
            edited.Rail.Profil = "38/17";
            // The clone has no parent, and its rail change does not reach the stored position.
            Assert.Empty(((PositionParts)data.RootComponent.List[0]).Rail.Profil);
            Assert.Null(edited.Parent);

            // The element is looked up by its name; an unknown name gives null, as the last assert
            // shows.
            StructureElement old = data.CurrentComponentContains("A");
            data.Changed = false;
            // With true, the replacement also becomes the selected element, and the data is marked
            // changed.
            data.ReplaceElement(old, edited, true);

            Assert.Same(edited, data.RootComponent.List[0]);
            Assert.Same(edited, data.SelectedElement);
            Assert.True(data.Changed);
            Assert.Null(data.CurrentComponentContains("C"));
        }

        [Fact]
        public void SelectionChange_RefusedByHandler_KeepsOldSelection()
        {
            var data = Create<StructureData>("VALDEZO.Project.VALDEZOData");
            data.AddElement(new PositionParts("A"));
            StructureElement a = data.SelectedElement;
            // Passing false adds B without selecting it, so A stays selected.
            data.AddElement(new PositionParts("B"), false);
            // A handler that sets Handled on the changing event refuses every new selection.
            data.SelectedElementChanging += (s, e) => ((SellaVia.Data.HandledEventArgs)e).Handled = true;

            data.SelectedElement = data.RootComponent.List[1];

            Assert.Same(a, data.SelectedElement);
        }

        [Fact]
        public void Changed_FollowsTheProjectXml()
        {
            // VALDEZOData compares a hash of the project XML with the one taken when it was
            // marked saved, so restoring a value reports no change.
            var data = Create<StructureData>("VALDEZO.Project.VALDEZOData");
            // Marking the data saved takes the hash that later changes are compared with.
            data.Changed = false;
            Assert.False(data.Changed);

            data.Project.Text = "Hall 2";
            Assert.True(data.Changed);

            // After the text is set to string.Empty, Changed is false again. Changed is therefore
            // worked out from the current XML, not kept from the edit.
            data.Project.Text = string.Empty;
            Assert.False(data.Changed);
        }
    }
}
