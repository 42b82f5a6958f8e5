using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using Xunit;

namespace VALDEZO.Tests.Project
{
    /// <summary>
    /// Saving and loading a project of 008 (VALDEZO.Project). A Position cannot be built here: its
    /// Common reads ProgramProperties.DefaultDesignCode, and Position.SetXMLValues reads
    /// ProgramProperties.ProgramMode, whose static constructor reads Keyboard.Modifiers
    /// (WindowsBase). So the job is followed through the code beneath it: VALDEZOData (the
    /// project's StructureData) writes each position as a VALDEZO_CALCULATION node holding the
    /// parts' GetXMLValues in the order Position.GetXMLValues uses, and loading hands that node to
    /// each new part's SetXMLValues, as Position.SetXMLValues does.
    /// </summary>
    public class ProjectFileTests
    {
        private static readonly Assembly ProjectAssembly = typeof(VALDEZO.Project.AnchorAdjuster).Assembly;

        private static T Create<T>(string typeName)
        {
            return (T)Activator.CreateInstance(ProjectAssembly.GetType(typeName, true), true);
        }

        /// <summary>
        /// The parts of one position that run without WPF, written and read like Position does.
        /// </summary>
        private sealed class PositionParts : IDataXMLValues
        {
            public ILoading Loading = Create<ILoading>("VALDEZO.Project.CommonLoading");
            public IMaterial Material = Create<IMaterial>("VALDEZO.Project.Material");
            public IFireProtection FireProtection = Create<IFireProtection>("VALDEZO.Project.FireProtection");
            public ILoads Loads = Create<ILoads>("VALDEZO.Project.PointLoads");
            public IPositionRail Rail = Create<IPositionRail>("VALDEZO.Project.PositionRail");
            public IPositionBolt Bolt = Create<IPositionBolt>("VALDEZO.Project.PositionBolt");

            private IEnumerable<IDataXMLValues> Parts
            {
                get { return new object[] { Loading, Material, FireProtection, Loads, Rail, Bolt }.Cast<IDataXMLValues>(); }
            }

            public string GetXMLValues()
            {
                return string.Concat(Parts.Select(p => p.GetXMLValues()));
            }

            public void SetXMLValues(XmlNode xmlNode)
            {
                foreach (var part in Parts)
                    part.SetXMLValues(xmlNode);
            }
        }

        [Fact]
        public void SaveAndLoad_TwoPositions_KeepTheirValues()
        {
            var first = new PositionParts();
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

            var second = new PositionParts();
            second.Loads.LoadInputType = ELoadInputType.Simple;
            second.Rail.Profil = "28/15";

            var data = Create<StructureData>("VALDEZO.Project.VALDEZOData");
            var loaded = new[] { first, second }.Select(saved =>
            {
                var document = new XmlDocument();
                document.LoadXml(data.GetDataXML(saved));
                var parts = new PositionParts();
                parts.SetXMLValues(document.DocumentElement);
                return parts;
            }).ToArray();

            Assert.Equal(ELoading.Seismic, loaded[0].Loading.Loading);
            Assert.Equal(EPerformanceCategory.C2, loaded[0].Loading.PerformanceCategory);
            Assert.Equal(EIntendedUse.ZiE, loaded[0].Loading.IntendedUse);
            Assert.Equal(EConcreteEdgeFailureType.CalculatedReinforcement, loaded[0].Material.ConcreteEdgeFailureType);
            Assert.Equal(EFireExposure.ThreeSidedFireExposure, loaded[0].FireProtection.FireExposure);
            Assert.Equal(ELoadType.characteristic, loaded[0].Loads.LoadType);
            Assert.Equal(EAdditionalLoadProof.FatigueLoading, loaded[0].Loads.AdditionalLoadProof);
            Assert.Equal(1.25, loaded[0].Loads.DeadLoadFactor);
            Assert.Equal(ERailMaterial.A4, loaded[0].Rail.Material);
            Assert.Equal(ERailProfileType.Toothed, loaded[0].Rail.RailProfileType);
            Assert.Equal(ERailType.HZA, loaded[0].Rail.RailType);
            Assert.Equal("38/17", loaded[0].Rail.Profil);
            Assert.Equal(1050, loaded[0].Rail.Length[Linear.mm]);
            Assert.Equal(EBoltStrengthClass.BSCA4_70, loaded[0].Bolt.StrengthClass);
            Assert.Equal(EBoltMaterial.A4, loaded[0].Bolt.Material);

            // The second position keeps the parts' defaults: static loading, design loads, a
            // galvanized smooth VALDEZO rail 800 mm long, one-sided fire exposure.
            Assert.Equal(ELoading.Static, loaded[1].Loading.Loading);
            Assert.Equal(ELoadsOnAnchors.acc_fibBulletin58, loaded[1].Loading.LoadsOnAnchors);
            Assert.Equal(EFireExposure.OneSidedFireExposure, loaded[1].FireProtection.FireExposure);
            Assert.Equal(ELoadType.design, loaded[1].Loads.LoadType);
            Assert.Equal(ELoadInputType.Simple, loaded[1].Loads.LoadInputType);
            Assert.Equal(EAdditionalLoadProof.None, loaded[1].Loads.AdditionalLoadProof);
            Assert.Equal(ERailMaterial.fv, loaded[1].Rail.Material);
            Assert.Equal(ERailProfileType.Smooth, loaded[1].Rail.RailProfileType);
            Assert.Equal("28/15", loaded[1].Rail.Profil);
            Assert.Equal(800, loaded[1].Rail.Length[Linear.mm]);
        }

        [Fact]
        public void PartChange_IsReportedUnderThePropertyName_OnceForAnEqualValue()
        {
            // Position forwards a part's change as "Rail.<name>", and FactoryService reloads the
            // rails on those names, so the setters without a name must report their own.
            var rail = Create<IPositionRail>("VALDEZO.Project.PositionRail");
            var names = new List<string>();
            ((INotifyPropertyChanged)rail).PropertyChanged += (s, e) => names.Add(e.PropertyName);

            rail.Material = ERailMaterial.HCR;
            rail.Material = ERailMaterial.HCR;
            rail.RailType = ERailType.HZADyn;

            Assert.Equal(new[] { "Material", "RailType" }, names);
        }

        [Fact]
        public void Changed_FollowsTheProjectXml()
        {
            // VALDEZOData compares a hash of the project XML with the one taken when it was
            // marked saved, so restoring a value reports no change.
            var data = Create<StructureData>("VALDEZO.Project.VALDEZOData");
            data.Changed = false;
            Assert.False(data.Changed);

            data.Project.Text = "Hall 2";
            Assert.True(data.Changed);

            data.Project.Text = string.Empty;
            Assert.False(data.Changed);
        }
    }
}
