using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using SellaVia.Data;
using SellaVia.DataBase;
using SellaVia.Measurement;
using VALDEZO.Batch;
using VALDEZO.Batch.Enums;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using VALDEZO.Services;
using Xunit;
using Fake = VALDEZO.Tests.Services.Fake;
using MB = SellaVia.Common;

namespace VALDEZO.Tests.Batch
{
    /// <summary>
    /// The batch job of 009 (program 1): Program reads each job file (VALDEZOConfig.xml) into a
    /// Model, Factory chooses the batch core by the source file's extension, and the core loads,
    /// calculates and saves. Factory.GetBatchCore also opens the BatchWindow, and each step of a
    /// core's run (loadFile, computing, save) hands its errors to Application.Current, so compiling
    /// them loads PresentationFramework; 008's Position reads ProgramProperties (WindowsBase) in
    /// its Common, and the calculation service's Start pumps WinForms. Those links are followed
    /// through the code. What runs here: the cores built as Factory builds them, the reset a core's
    /// Start makes first, the CSV loader the CSV core calls, and the valdeVik service's Load,
    /// Calculation and Save (its Init reads ProgramProperties first), on a position of 008's parts
    /// that build without WPF, with the shared registry holding the services the code asks for.
    /// </summary>
    [Collection("Shared application services")]
    public class BatchJobTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "VALDEZO.Tests.Batch." + Guid.NewGuid().ToString("N"));

        public BatchJobTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            SharedRegistry.SetValue(null, null);
            Directory.Delete(m_folder, true);
        }

        private string Write(string name, string content)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        private static string Config(string source, string target, string options)
        {
            return "<root><Files><SourceFile File='" + source + "'/><TargetFile File='" + target + "'/></Files>" + options + "</root>";
        }

        [Fact]
        public void JobFile_ReadsSourceTargetSeparatorAndInputCopy()
        {
            // The shipped sample job.
            string sample = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "009_VALDEZOBatch", "Samples", "VALDEZOConfig.xml");
            var model = new Model(sample);
            Assert.Equal("Positions.csv", model.SourceFile);
            Assert.Equal("Results.csv", model.TargetFile);
            Assert.Equal(",", model.DecimalSeparator);
            Assert.Equal(ESaveInputAsType.None, model.SaveInputAsType);

            model = new Model(Write("csv.xml", Config("in.valdezo", "out.valdezo", "<Options><SaveInputAsType value='csv'/></Options>")));
            Assert.Equal("in.valdezo", model.SourceFile);
            Assert.Equal(ESaveInputAsType.csv, model.SaveInputAsType);
            // Without a DecimalSeparator node the separator stays the point.
            Assert.Equal(".", model.DecimalSeparator);
        }

        [Fact]
        public void JobFile_RefusesMissingTargetAndUnknownInputCopyType()
        {
            string noTarget = Write("notarget.xml", "<root><Files><SourceFile File='in.csv'/></Files></root>");
            var ex = Assert.Throws<Exception>(() => new Model(noTarget));
            Assert.StartsWith("Error Load([" + noTarget + "])", ex.Message);

            // The type is matched case-sensitively.
            Assert.Throws<Exception>(() => new Model(Write("case.xml", Config("in.csv", "out.csv", "<Options><SaveInputAsType value='CSV'/></Options>"))));
        }

        [Fact]
        public void BatchCore_WritesItsResultsUnderItsOwnExtension()
        {
            // The cores as Factory creates them for a .csv and a .valdezo source.
            var csv = new CSVFileBatchCore(new Model(Write("a.xml", Config("in.csv", "out.txt", ""))));
            Assert.Equal("out.csv", TargetFile(csv));
            csv = new CSVFileBatchCore(new Model(Write("b.xml", Config("in.csv", "out.CSV", ""))));
            Assert.Equal("out.CSV", TargetFile(csv));

            var project = new VALDEZOFileBatchCore(new Model(Write("c.xml", Config("in.valdezo", "results.csv", ""))));
            Assert.Equal("results.valdezo", TargetFile(project));
        }

        /// <summary>
        /// A batch core whose run throws outside the catches of its steps.
        /// </summary>
        private class ThrowingBatchCore : BatchCoreBase
        {
            public ThrowingBatchCore(Model model) : base(model) { }

            protected override string FileExtension => ".csv";

            protected override void StartProcess() => throw new IOException("Datenträger voll");
        }

        [Fact]
        public void BatchCore_LogsARunThatThrewAsError()
        {
            var root = (StructureData)Activator.CreateInstance(ProjectAssembly.GetType("VALDEZO.Project.VALDEZOData", true), true);
            Register(Calls.Of<IDataElementService>((m, a) => m.Name == "get_Root" ? root : null));
            var core = new ThrowingBatchCore(new Model(Write("job.xml", Config("in.csv", "out.csv", ""))));
            using (var completed = new System.Threading.ManualResetEventSlim())
            {
                core.Completed += (sender, e) => completed.Set();
                core.Start();
                Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
            }

            Assert.False(core.IsBusy);
            Assert.Equal(new[] { "Es ist ein schwerwiegender Fehler aufgetreten!", "Datenträger voll" },
                core.Logs.Where(l => l.LogType == LogItemType.Error).Select(l => l.Text));
        }

        private static string TargetFile(object batchCore)
        {
            return (string)batchCore.GetType().BaseType.GetField("targetFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(batchCore);
        }

        private static readonly Assembly ProjectAssembly = typeof(VALDEZO.Project.AnchorAdjuster).Assembly;

        private static readonly FieldInfo SharedRegistry = typeof(ApplicationServices).GetField("m_singleton", BindingFlags.Static | BindingFlags.NonPublic);

        /// <summary>
        /// An interface answered by a function of the called method and its arguments; null gives
        /// the default of the return type.
        /// </summary>
        public class Calls : DispatchProxy
        {
            private Func<MethodInfo, object[], object> m_answer;

            public static T Of<T>(Func<MethodInfo, object[], object> answer)
            {
                T proxy = Create<T, Calls>();
                ((Calls)(object)proxy).m_answer = answer;
                return proxy;
            }

            /// <summary>
            /// Keeps the values set and answers them back.
            /// </summary>
            public static T Recording<T>()
            {
                var values = new Dictionary<string, object>();
                return Of<T>((m, a) =>
                {
                    if (m.Name.StartsWith("set_"))
                        values[m.Name.Substring(4)] = a[0];
                    return m.Name.StartsWith("get_") ? values.GetValueOrDefault(m.Name.Substring(4)) : null;
                });
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                return m_answer(targetMethod, args) ?? (targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null);
            }
        }

        /// <summary>
        /// A position of 008's parts (geometry, material, reinforcement, loads, rail, bolt), read
        /// and written as Position reads and writes them; its common data keeps what is set.
        /// </summary>
        public class JobPosition : StructurePosition, IPosition
        {
            private static T part<T>(string name) => (T)Activator.CreateInstance(ProjectAssembly.GetType("VALDEZO.Project." + name, true), true);

            public ICommon Common { get; } = Calls.Recording<ICommon>();
            public IGeometry Geometry { get; } = part<IGeometry>("Geometry");
            public IMaterial Material { get; } = part<IMaterial>("Material");
            public IReinforcement Reinforcement { get; } = part<IReinforcement>("Reinforcement");
            public ILoads Loads { get; } = part<ILoads>("PointLoads");
            public IPositionRail Rail { get; } = part<IPositionRail>("PositionRail");
            public IPositionBolt Bolt { get; } = part<IPositionBolt>("PositionBolt");
            public IFireProtection FireProtection { get; } = Fake.Of<IFireProtection>();
            public IOptions Options { get; } = Fake.Of<IOptions>();
            public IResults Results { get; } = Fake.Of<IResults>();
            public IBracketCollection Brackets { get; } = Fake.Of<IBracketCollection>();
            public IDesignCodeOptions DesignCodeOptions { get; } = Fake.Of<IDesignCodeOptions>();
            private EPositionStatus m_status;
            EPositionStatus IPosition.Status { get => m_status; set => m_status = value; }
            public string Name { get => Text; set => Text = value; }

            public event PropertyChangingEventHandler PropertyChanging;
            public event PropertyChangedEventHandler PropertyChanged;

            private IEnumerable<IDataXMLValues> parts => new object[] { Geometry, Material, Reinforcement, Loads, Rail, Bolt }.Cast<IDataXMLValues>();

            public override string GetXMLValues() => string.Concat(parts.Select(p => p.GetXMLValues()));

            public override void SetXMLValues(XmlNode xmlNode)
            {
                foreach (var p in parts)
                    p.SetXMLValues(xmlNode);
            }

            public bool Equals(IPosition position) => ReferenceEquals(this, position);

            public new IPosition Clone() => (IPosition)MemberwiseClone();

            public void GetObjectData(SerializationInfo info, StreamingContext context) { }
        }

        /// <summary>
        /// The shared registry (ApplicationServices.getService) holding the given services, as the
        /// program fills it from App.config.
        /// </summary>
        private static void Register(params VALDEZO.Contracts.IService[] services)
        {
            var registry = (ApplicationServices)Activator.CreateInstance(typeof(ApplicationServices), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 0 }, null);
            foreach (var service in services)
                ((MB.IApplicationServices)registry).AddService(service);
            SharedRegistry.SetValue(null, registry);
        }

        [Fact]
        public void CsvJob_StartsOnAnEmptyProject_LoadsEachRowWithOnlyItsLoads_AndRefusesTheFaultyRowWithItsLine()
        {
            // The project as a former job left it, in the view controller's data.
            var root = (StructureData)Activator.CreateInstance(ProjectAssembly.GetType("VALDEZO.Project.VALDEZOData", true), true);
            root.AddElement(new JobPosition { Name = "former job" });
            var model = new JobPosition();
            Register(Calls.Of<IViewController>((m, a) => m.Name == "get_Model" ? model : null),
                     Calls.Of<IDataElementService>((m, a) => m.Name == "get_Root" ? root : m.Name == "Add" ? root.AddElement((StructureElement)a[0]) : null),
                     (VALDEZO.Contracts.IService)new VALDEZO.Project.FactoryServiceFactory().CreateService());

            // The job's input: decimal separator ",", one row with design loads, one with two
            // characteristic loads (s counts from the load before), one with a design-code typo.
            const string fixedColumns = ";{0};{1};1;C20/25;Cracked;normal;CrackedConcreteWithoutReinforcement;Smooth;Cold;fv;VALDEZO;28/15;150,0;10,0;30,0;FV;BSC4_6;200,0;;;;;Auto;-;-;PrecisePositioning;0,0;0,0;";
            string source = Write("Positions.csv", string.Join("\r\n",
                "Position;DesignCode;Remark;Count;Concrete",
                "A" + string.Format(fixedColumns, "ETAD", "midway") + "design;75,0;5,0;0,0",
                "B" + string.Format(fixedColumns, "EOTA", "two loads") + "characteristic;100,0;2,5;1,5;0,0;0,0;50,0;1,0;0,0;0,0;0,0",
                "C" + string.Format(fixedColumns, "ETDA", "typo") + "design;75,0;5,0;0,0"));
            var core = new CSVFileBatchCore(new Model(Write("job.xml", Config("Positions.csv", "Results.csv", "<Options><DecimalSeparator Csv=','/></Options>"))));

            // Start resets the core first, then its run loads the source through the CSV loader.
            core.GetType().GetMethod("Clear", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(core, null);
            Assert.Empty(root.RootComponent.List);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            var ex = Assert.Throws<Exception>(() => new LoadSaveCSVFormat(",").Load(source));
            // The loader leaves its number culture in place when a row fails.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            Assert.StartsWith("Fehler in Zeile 4: ", ex.Message);

            var positions = root.RootComponent.List.Cast<IPosition>().ToList();
            Assert.Equal(new[] { "A", "B" }, positions.Select(p => p.Name));
            var load = Assert.Single(positions[0].Loads.Pointloads);
            Assert.Equal((75.0, 5.0), (load.s[Linear.mm], load.Nd[Pointload.kN]));
            var characteristic = positions[1].Loads.Pointloads.Cast<ICharacteristicLoad>().ToList();
            Assert.Equal(new[] { (100.0, 2.5, 1.5), (50.0, 1.0, 0.0) }, characteristic.Select(l => (l.s[Linear.mm], l.Nkg[Pointload.kN], l.Nkq[Pointload.kN])));

            // Hand check: rail 28/15 of 150 mm has 2 anchors, at 25 and 125 mm; the 5 kN load at
            // x = s = 75 mm lies midway, 2.5 kN each (with the default load left at 40 mm, the load
            // would stand at 115 mm).
            var distribution = new LoadDistribution(false);
            distribution.Init(4060, 150, 2, 25);
            distribution.Calculation(load.Nd[Pointload.N], load.s[Linear.mm]);
            Assert.Equal(new[] { 2500.0, 2500.0 }, distribution.AnchorReaction.Select(r => Math.Round(r, 6)));
        }

        [Fact]
        public void ValdeVikJob_FromTheTemplateWithoutAProject_HasARailOfTheDatabase_AndWritesStatusAndMessages()
        {
            var connection = (DataBaseReader)Activator.CreateInstance(typeof(VALDEZO.Data.VarNameWrapper).Assembly.GetType("VALDEZO.Data.DataBaseConnection", true),
                Path.Combine(AppContext.BaseDirectory, "VALDEZO.DB.mdb"), DataBaseTypes.ACCESS, DataBaseSecurityLevel.TRUST, new UserInfo("Admin", string.Empty), (Func<bool>)(() => false));
            var database = (IDataBaseConnection)connection;
            var messages = new List<IValidationMessage>
            {
                Fake.Of<IValidationMessage>(new Dictionary<string, object> { { "Type", EValidationMessageType.Warning }, { "Message", "edge distance small" } }),
                Fake.Of<IValidationMessage>(new Dictionary<string, object> { { "Type", EValidationMessageType.Error }, { "Message", "load off the rail" } }),
            };

            // The template the view controller starts from (by the position's design code, EOTA
            // without a stored one) and the norm of the exchange file.
            foreach (var (template, norm, code) in new[] { ("Template.CEN", "VALDEZO-CE, ETA Zulassung", EDesignCode.ETAD), ("Template.EOTA", "VALDEZO-CE, EOTA Zulassung", EDesignCode.EOTA) })
            {
                var document = new XmlDocument();
                document.Load(Path.Combine(AppContext.BaseDirectory, template));
                MB.IModel model = new JobPosition();
                ((IPosition)model).SetXMLValues(document.DocumentElement.SelectSingleNode("CALCULATION_LIST/VALDEZO_CALCULATION"));
                int calculations = 0;
                var viewController = Calls.Of<IViewController>((m, a) =>
                {
                    if (m.Name == "set_Model")
                        model = (MB.IModel)a[0];
                    calculations += m.Name == "StartCalculation" ? 1 : 0;
                    return m.Name == "get_Model" ? model : null;
                });
                VALDEZO.Contracts.IService[] services = { viewController, (VALDEZO.Contracts.IService)new VALDEZO.Project.FactoryServiceFactory().CreateService(),
                    Fake.Of<IPrintingService>(), Fake.Of<ICalculationService>(), Fake.Of<IValidationService>(new Dictionary<string, object> { { "MessageList", messages } }) };

                // Two design loads, 150 mm from the rail's start and 200 mm further on.
                string exchange = Write("exchange.xml", "<mbAEC><Allgemein><m_strNorm>" + norm + "</m_strNorm></Allgemein><Eingabe>" +
                    "<DefSystem><Bauteildicke>200</Bauteildicke></DefSystem><DefBelastung><Lastart>aiLastartBemessung</Lastart>" +
                    "<qBelastungBemessung><Delta_s>150,200</Delta_s><Nd>6,4</Nd><Vd>2,0</Vd><Anzahln>1,1</Anzahln></qBelastungBemessung></DefBelastung>" +
                    "<DefMatQS><C_Normalbeton>aiC25_30</C_Normalbeton></DefMatQS></Eingabe></mbAEC>");

                // Init reads ProgramProperties first; what it reads from the exchange file is set
                // here: the file and its document. No project of the given name exists.
                var valdeVik = (ImbAECService)new VALDEZO.valdeVik.Services.valdeVikServiceFactory().CreateService();
                valdeVik.GetType().GetProperty("TmpFileName").SetValue(valdeVik, exchange);
                valdeVik.GetType().GetField("xDoc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(valdeVik, XDocument.Load(exchange));
                valdeVik.OnApplicationServiceLoadFinished(Calls.Of<IApplicationService>((m, a) => services.FirstOrDefault(m.ReturnType.IsInstanceOfType)));
                valdeVik.Load();
                valdeVik.Calculation();
                valdeVik.Save();

                var position = (IPosition)model;
                Assert.Equal(1, calculations);
                Assert.Equal(new[] { (150.0, 6.0, 2.0), (200.0, 4.0, 0.0) }, position.Loads.Pointloads.Select(l => (l.s[Linear.mm], l.Nd[Pointload.kN], l.Vd[Pointload.kN])));
                // The rail the calculation asks the database for, as RailFactory.createRails does.
                Assert.Equal(code, position.Common.DesignCode);
                var rails = connection.readDataTable(database.getFullRailQuery(code, position.Rail.Profil, ERolledType.None, position.Rail.RailProfileType,
                    position.Rail.Length[Linear.mm], false, position.Rail.Material), "FullRails");
                Assert.Equal("VALDEZO 38/17", Assert.Single(rails.Rows.Cast<DataRow>())["Name"]);

                var results = XDocument.Load(exchange).Root.Element("Ergebnisse");
                Assert.Equal("0", (string)results.Element("Status"));
                Assert.Equal(new[] { "Fehlermeldungen", "Warnungen" }, results.Elements().Skip(2).Select(e => e.Name.LocalName));
                Assert.Equal("load off the rail", (string)results.Element("Fehlermeldungen").Element("Fehler"));
                Assert.Equal("edge distance small", (string)results.Element("Warnungen").Element("Warnung"));
            }
        }
    }

    /// <summary>
    /// Tests that fill the shared service registry run alone.
    /// </summary>
    [CollectionDefinition("Shared application services", DisableParallelization = true)]
    public class SharedApplicationServices { }
}
