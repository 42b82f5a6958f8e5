/*
 * Checks the text the test writer produces. The first test builds a DIBt position and its
 * calculated results with StandIn.Of, passes them to the writer service through an
 * IApplicationService and searches the returned C# test for expected lines. The second test runs
 * RequestConverter and ResponseConverter on an EOTAAUS position and compares the whole method that
 * TestMethodGenerator writes. The third passes a plain object to TestMethodGenerator to check how
 * single values become literals. Writer calls run under de-DE, so the asserted '.' separators show
 * that the output does not follow the thread culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.TestWriter;
using VALDEZO.Web.Calculation.As5216.Converters;
using Xunit;

namespace VALDEZO.Tests.TestWriter
{
    /// <summary>
    /// The test writer: a test case written for a calculated position whose results come
    /// from stand-ins (the calculation needs the program around it).
    /// </summary>
    public class TestWriterTests
    {
        /// <summary>
        /// Stores the measurement under "Measurement", so StandIn answers the property's indexer or
        /// Value call with the measurement's Value overload for the unit passed in. For example,
        /// M(200.0, Linear.mm) is later written as "ComponentThickness[Linear.mm] = 200".
        /// </summary>
        private static IMeasurementProperty<T> M<T>(double value, MeasurementUnit<T> unit) where T : MeasurementBase<T, MeasurementUnit<T>>, new()
        {
            return StandIn.Of<IMeasurementProperty<T>>(("Measurement", MeasurementBase<T, MeasurementUnit<T>>.Create(value, unit)));
        }

        /// <summary>
        /// Each call returns a new proxy, so the position's load and the loads in the results are
        /// separate objects with equal values.
        /// </summary>
        private static IDesignLoad Load()
        {
            return StandIn.Of<IDesignLoad>(("s", M(100.0, Linear.mm)), ("Nd", M(12.5, Pointload.kN)), ("Vd", M(4.0, Pointload.kN)), ("Delta_N", M(0.0, Pointload.kN)));
        }

        /// <summary>A DIBt position "Pos 1.5 (A)" with one design load, 200 mm thick, c11 150.5 mm.</summary>
        private static IPosition Position(EDesignCode designCode)
        {
            // Pointloads holds a "List" entry, so each member whose declaring type the real List
            // implements (Count, indexer, enumerator) is forwarded to that one-element list.
            var loads = StandIn.Of<ILoads>(
                ("LoadType", ELoadType.design),
                ("LoadInputType", ELoadInputType.Complex),
                ("Pointloads", StandIn.Of<INotifyPropertyChangedList<IDesignLoad>>(("List", new List<IDesignLoad> { Load() }))));
            // Members not set here answer with defaults. An unset measurement property gives a
            // nested StandIn whose indexer returns the default double 0, which is how C12, E1 and
            // E2 come out as 0 in the expected request.
            return StandIn.Of<IPosition>(
                ("Name", "Pos 1.5 (A)"),
                ("Common", StandIn.Of<ICommon>(("DesignCode", designCode))),
                ("Geometry", StandIn.Of<IGeometry>(("ComponentThickness", M(200.0, Linear.mm)), ("EdgeC11", true), ("c11", M(150.5, Linear.mm)))),
                ("Material", StandIn.Of<IMaterial>(("Concrete", "C20/25"), ("CrackedConcrete", ECrackedConcreteType.Cracked))),
                ("Rail", StandIn.Of<IPositionRail>(("Profil", "HTA 40/22"), ("Material", ERailMaterial.fv), ("Length", M(300.0, Linear.mm)))),
                ("Bolt", StandIn.Of<IPositionBolt>(("Diameter", M(12.0, Linear.mm)), ("StrengthClass", EBoltStrengthClass.BSC8_8))),
                ("Loads", loads));
        }

        /// <summary>The calculated results: one rail proof point and the selected bolt proof.</summary>
        private static ICalculationService Calculation()
        {
            // FRd is a plain Pointload rather than an M property. Its 16.7 kN and BetaFRd 0.75
            // reappear as expected values in the written test.
            var point = StandIn.Of<IRailProofPointDIBtSingleLoad>(("IsSuccessful", true), ("BetaFRd", 0.75), ("FRd", Pointload.Create(16.7, Pointload.kN)), ("Load", Load()));
            // The same bolt is the calculation's SelectedBolt and the bolt proof's Bolt, so
            // "M12x40" reaches both boltProof.Bolt.Name and response.SelectedBolt.
            var bolt = StandIn.Of<IBolt>(("Name", "M12x40"), ("Profile", StandIn.Of<IBoltProfile>(("Name", "HS 40/22"))));
            var boltProof = StandIn.Of<IBoltProofDIBt>(("IsSuccessful", true), ("Bolt", bolt), ("Beta", 0.62), ("Load", Load()));
            // A single proof point gives the expected count of 1. The bolt proof's Beta 0.62 is
            // reached through BoltProofTotal.SelectedProof.
            var proof = StandIn.Of<IRailProofDIBt>(
                ("IsSuccessful", true),
                ("ProofPoints", new List<IRailProofPoint> { point }),
                ("BoltProofTotal", StandIn.Of<IBoltProofTotalDIBt>(("SelectedProof", boltProof))));
            var rail = StandIn.Of<IRail>(("Name", "HTA 40/22"), ("Proof", proof));
            return StandIn.Of<ICalculationService>(("IsSuccessful", true), ("SelectedRail", rail), ("SelectedBolt", bolt));
        }

        /// <summary>
        /// StandIn answers GetService&lt;T&gt; by looking up T's name, which is why the keys are
        /// the interface names.
        /// </summary>
        private static IApplicationService Services(IPosition position, ICalculationService calculation)
        {
            // The view controller's Model is the position the writer reads its inputs from.
            var viewController = StandIn.Of<VALDEZO.Contracts.IViewController>(("Model", position));
            return StandIn.Of<IApplicationService>(("IViewController", viewController), ("ICalculationService", calculation));
        }

        [Fact]
        public void WritesTestCaseOfCalculatedPosition()
        {
            // The services are handed over before GetTest, so the test can be written from the
            // position and results they hold.
            var service = (ITestWriterService)new TestWriterServiceFactory().CreateService();
            service.OnApplicationServiceLoadFinished(Services(Position(EDesignCode.DiBt), Calculation()));

            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a decimal comma, so writing 150.5 and 12.5 with '.' shows that formatting
            // is culture-independent. The finally block restores the thread's culture for later
            // tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string test;
            try
            {
                test = service.GetTest();
                // GetTest must leave the caller's culture as it found it.
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // Method name from test and position name; the design code first, then the inputs.
            Assert.StartsWith("[TestMethod]\r\npublic void DIBt_Test_Pos_1_5__A_()\r\n{".Replace("\r\n", System.Environment.NewLine), test);
            Assert.Contains("position.Common.DesignCode = EDesignCode.DiBt;", test);
            Assert.Contains("position.Geometry.ComponentThickness[Linear.mm] = 200;", test);
            Assert.Contains("position.Geometry.EdgeC11 = true;", test);
            Assert.Contains("position.Geometry.c11[Linear.mm] = 150.5;", test);
            Assert.Contains("position.Material.Concrete = \"C20/25\";", test);
            // A design load is written as one: the design values are set on a design load.
            Assert.Contains("IDesignLoad load = factoryService.createDesignLoad();", test);
            Assert.Contains("load.Nd[Pointload.kN] = 12.5;", test);
            // The calculation is run before the expected results.
            Assert.True(test.IndexOf("calculation.Start();") < test.IndexOf("Assert.AreEqual(1,proof.ProofPoints.Count);"));
            Assert.Contains("Assert.AreEqual(0.75,proofPointSingleLoad.BetaFRd,0.001);", test);
            Assert.Contains("Assert.AreEqual(16.7,proofPointSingleLoad.FRd[Pointload.kN],0.001);", test);
            Assert.Contains("Assert.AreEqual(\"M12x40\",boltProof.Bolt.Name);", test);
            Assert.Contains("Assert.AreEqual(0.62,boltProof.Beta,0.001);", test);
            // The written method must end with its closing brace followed by a newline.
            Assert.EndsWith("}" + System.Environment.NewLine, test);
        }

        /// <summary>
        /// The web strategies' chain (EOTAAUS_Web_TestWriterStrategy without its read of
        /// ProgramProperties, which needs WPF here): request and expected response of the position
        /// written as one test method.
        /// </summary>
        [Fact]
        public void WritesWebTestMethodFromRequestAndResponse()
        {
            IPosition position = Position(EDesignCode.EOTAAUS);
            // StandIn answers both kernel methods by name whatever their arguments. The values 110
            // and 160 come out as Hef and Hmin in the expected response.
            var kernel = StandIn.Of<IValueKernelEOTA>(("getH_nom", 110.0), ("getH_min", 160.0));
            // Any indexer call looks up "Item" regardless of its argument, so every design code
            // index gives "EOTA-AUS".
            var designCodes = StandIn.Of<IDesignCodeService>(("Item", StandIn.Of<IDesignCode>(("Name", "EOTA-AUS"))));

            // The 1.005 passed here is written as MaxStressUtilization.
            var request = RequestConverter.ToRequest(position, 1.005);
            var response = ResponseConverter.ToResponse(Calculation(), position, kernel, designCodes);
            // The regex replaces a leading digit, or any run of non-word characters, with '_'.
            // Traced: "Pos 1.5 (A)Test" becomes Pos_1_5_A_Test. The 2 indents the method two
            // levels, eight spaces in the expected text.
            string test = TestMethodGenerator.CreateTestMethod(Regex.Replace(position.Name + "Test", @"^\d|[^\w]+", "_"), request, response, 2);

            // Members are listed by name in both the request and the assertions. Doubles carry a
            // 0.0001 tolerance, while strings and bools are compared exactly; Vd 4.0 is written as
            // 4.
            string expected = @"        [TestMethod]
        public void Pos_1_5_A_Test()
        {
            var request = new Request
            {
                BoltDiameter = 12,
                BoltStrengthClass = ""BSC8_8"",
                C11 = 150.5,
                C12 = 0,
                ComponentThickness = 200,
                Concrete = ""C20/25"",
                CrackedConcrete = ""Cracked"",
                DesignCode = ""EOTAAUS"",
                E1 = 0,
                E2 = 0,
                Loads = new List<Load>
                {
                    new Load
                    {
                        DeltaN = 0,
                        Nd = 12.5,
                        S = 100,
                        Vd = 4,
                    },
                },
                LoadType = ""design"",
                MaxStressUtilization = 1.005,
                Name = ""Pos 1.5 (A)"",
                RailLength = 300,
                RailMaterial = ""fv"",
                RailProfile = ""HTA 40/22"",
            };

            var response = Calculate(request);

            Assert.AreEqual(""EOTA-AUS"", response.DesignCode);
            Assert.AreEqual(110, response.Hef, 0.0001);
            Assert.AreEqual(160, response.Hmin, 0.0001);
            Assert.AreEqual(true, response.IsSuccessful);
            Assert.AreEqual(""M12x40"", response.SelectedBolt);
            Assert.AreEqual(""HTA 40/22"", response.SelectedRail);
        }
";
            // Both sides are normalised to "\n", so the comparison holds whichever line endings
            // the verbatim string or the generator uses.
            Assert.Equal(expected.Replace("\r\n", "\n"), test.Replace("\r\n", "\n"));
        }
        /// <summary>
        /// Each property covers one literal case. 0.1 + 0.2 is 0.30000000000000004 as a double, so
        /// only a round-trip format writes it in full.
        /// </summary>
        public class Sample
        {
            public double Sum { get; set; } = 0.1 + 0.2;
            public double Missing { get; set; } = double.NaN;
            public double Unbounded { get; set; } = double.NegativeInfinity;
            public string Text { get; set; } = "Rail \"HTA\" C:\\";
            public string None { get; set; }
            /// <summary>
            /// A flag combination has no single member name, so it must be written as the members
            /// joined by " | ".
            /// </summary>
            public ERolledType Rolled { get; set; } = ERolledType.Hot | ERolledType.Cold;
            public int Count { get; set; } = 3;
        }

        /// <summary>
        /// Values become C# literals under any culture: round-trip numbers with '.', NaN and
        /// infinity by name, escaped strings, flag combinations joined by '|'.
        /// </summary>
        [Fact]
        public void WritesValuesAsCSharpLiterals()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string test;
            try
            {
                // The same kind of object is passed as both request and response, so each value
                // appears once as an initializer member and once as an assertion.
                test = TestMethodGenerator.CreateTestMethod("T", new Sample(), new Sample(), 0);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Contains("    Count = 3,", test);
            Assert.Contains("    Missing = double.NaN,", test);
            Assert.Contains("    None = null,", test);
            Assert.Contains("    Rolled = ERolledType.Hot | ERolledType.Cold,", test);
            Assert.Contains("    Sum = 0.30000000000000004,", test);
            Assert.Contains("    Text = \"Rail \\\"HTA\\\" C:\\\\\",", test);
            Assert.Contains("    Unbounded = double.NegativeInfinity,", test);
            Assert.Contains("    Assert.AreEqual(3, response.Count);", test);
            // NaN never equals itself, so it is asserted with double.IsNaN. Null is checked with
            // IsNull, and infinity is compared without the tolerance that finite doubles get.
            Assert.Contains("    Assert.IsTrue(double.IsNaN(response.Missing));", test);
            Assert.Contains("    Assert.IsNull(response.None);", test);
            Assert.Contains("    Assert.AreEqual(ERolledType.Hot | ERolledType.Cold, response.Rolled);", test);
            Assert.Contains("    Assert.AreEqual(0.30000000000000004, response.Sum, 0.0001);", test);
            Assert.Contains("    Assert.AreEqual(double.NegativeInfinity, response.Unbounded);", test);
        }
    }
}
