using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using SellaVia.DataBase;
using SellaVia.Measurement;
using VALDEZO.Calculation;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.EOTA;
using VALDEZO.Calculation.EOTA.Factories;
using VALDEZO.Calculation.ICC.Factories;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using VALDEZO.Data;
using VALDEZO.Project;
using Xunit;
using Fake = VALDEZO.Tests.Services.Fake;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// Each family's calculation core (024, 028, 041) run on the sample position: channel 28/15 of
    /// the shipped database (DIBt: 29/20), 300 mm with 3 anchors at 25, 150, 275 mm, the design
    /// code's default concrete (C20/25, EOTA-AUS 25, ICC 2500 psi), cracked, member 200 mm, no
    /// edges, design loads N 6 kN + V 2 kN at x = 100 and N 4 kN at x = 200, precise positioning.
    /// The services are the program's own (008's FactoryService with its value kernels and design
    /// codes, 062's ValueService) on 027's connection to the shipped database. The core runs the
    /// stages of its background run: Init (rails, validation) and RailProof (load distribution and
    /// the anchor cores). Start pumps WinForms, and the bolt proofs and the rail selection read
    /// ProgramProperties (WPF): those stay out. The rail is built from its shipped row as
    /// RailFactory.createRail builds it, whose bolt cache list is a WPF weak event listener.
    /// </summary>
    public class FamilyAnchorAndBoltProofTests
    {
        /// <summary>
        /// An interface whose members answer from a table by name (getters without "get_"); a
        /// Func&lt;MethodInfo, object&gt; answers by the called method. Anything else gives the default.
        /// </summary>
        public class Stub : DispatchProxy
        {
            private Dictionary<string, object> m_members;

            public static T Of<T>(params (string name, object value)[] members)
            {
                T proxy = Create<T, Stub>();
                ((Stub)(object)proxy).m_members = members.ToDictionary(m => m.name, m => m.value);
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                string name = targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name;
                if (m_members.TryGetValue(name, out object value))
                    return value is Func<MethodInfo, object> answer ? answer(targetMethod) : value;
                return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        /// <summary>
        /// 027's DataBaseService without its constructor (it reads ProgramProperties): the
        /// connection's members go to the connection, the repositories are the service's own.
        /// </summary>
        public class DataBaseService : DispatchProxy
        {
            private object m_connection, m_anchors, m_bolts;

            public static IDataBaseService Of(IDataBaseConnection connection)
            {
                var service = Create<IDataBaseService, DataBaseService>();
                var proxy = (DataBaseService)(object)service;
                proxy.m_connection = connection;
                proxy.m_anchors = create("VALDEZO.Data.Repositories.Anchors.LazyProperties", connection);
                proxy.m_bolts = create("VALDEZO.Data.Repositories.Bolts.LazyBolts", connection);
                return service;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.DeclaringType.IsInstanceOfType(m_connection))
                    return targetMethod.Invoke(m_connection, args);
                return targetMethod.Name == "get_AnchorProperties" ? m_anchors : targetMethod.Name == "get_Bolts" ? m_bolts : null;
            }
        }

        private static object create(string typeName, params object[] args)
        {
            Assembly assembly = typeName.StartsWith("VALDEZO.Data") ? typeof(VarNameWrapper).Assembly : typeof(FactoryServiceFactory).Assembly;
            return Activator.CreateInstance(assembly.GetType(typeName, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static IApplicationService services(params object[] services) =>
            Stub.Of<IApplicationService>(("GetService", (Func<MethodInfo, object>)(m => services.FirstOrDefault(m.ReturnType.IsInstanceOfType))));

        private static MeasurementProperty<Linear> mm(double value) { var p = new MeasurementProperty<Linear>("mm"); p[Linear.mm] = value; return p; }

        private static MeasurementProperty<Pointload> kN(double value) { var p = new MeasurementProperty<Pointload>("kN"); p[Pointload.kN] = value; return p; }

        private static IAnchor anchorAt(double x, IAnchorProof proof = null) => Stub.Of<IAnchor>(("x", Linear.Create(x, Linear.mm)), ("Proof", proof));

        /// <summary>
        /// The sample position of a design code calculated by its core; returns the rail.
        /// </summary>
        private static IRail calculate(EDesignCode code, string profile, double vd = 2, double c11 = -1)
        {
            var connection = (DataBaseReader)create("VALDEZO.Data.DataBaseConnection", Path.Combine(AppContext.BaseDirectory, "VALDEZO.DB.mdb"),
                DataBaseTypes.ACCESS, DataBaseSecurityLevel.TRUST, new UserInfo("Admin", string.Empty), (Func<bool>)(() => false));
            (connection.KeepOpen, connection.ThrowException) = (true, true);
            IDataBaseService db = DataBaseService.Of((IDataBaseConnection)connection);

            var pointloads = (INotifyPropertyChangedList<IDesignLoad>)create("VALDEZO.Project.NotifyPropertyChangedList`1[[VALDEZO.Contracts.IDesignLoad, VALDEZO.Contracts]]");
            foreach (var (nd, v) in new[] { (6.0, vd), (4.0, 0.0) })
            {
                var load = (IDesignLoad)create("VALDEZO.Project.DesignLoad");
                load.s[Linear.mm] = 100;
                (load.Nd[Pointload.kN], load.Vd[Pointload.kN]) = (nd, v);
                pointloads.Add(load);
            }
            var factory = (IFactoryService)new FactoryServiceFactory().CreateService();
            IDesignCode designCode = factory.DesignCodeFactory.createDesignCodes(db).Single(d => d.ID == code);
            var rail = Fake.Of<IPositionRail>(new Dictionary<string, object> { { "Profil", profile }, { "Material", ERailMaterial.fv }, { "IsStandardLength", true } });
            rail.Length[Linear.mm] = 300;
            var geometry = Fake.Of<IGeometry>(new Dictionary<string, object> { { "EdgeC11", c11 >= 0 } });
            (geometry.ComponentThickness[Linear.mm], geometry.c11[Linear.mm]) = (200, c11);
            var position = Fake.Of<IPosition>(new Dictionary<string, object>
            {
                { "Common", Fake.Of<ICommon>(new Dictionary<string, object> { { "DesignCode", code } }) },
                { "Rail", rail }, { "Geometry", geometry },
                { "Material", Fake.Of<IMaterial>(new Dictionary<string, object> { { "Concrete", designCode.DefaultConcrete } }) },
                { "Loads", Fake.Of<ILoads>(new Dictionary<string, object> { { "LoadType", ELoadType.design }, { "LoadInputType", ELoadInputType.Complex }, { "Pointloads", pointloads },
                    { "LoadCorridor", Fake.Of<ILoadCorridor>(new Dictionary<string, object> { { "LoadCorridorType", ELoadCorridorType.PrecisePositioning } }) } }) },
            });

            var values = (IValueService)new VALDEZO.Services.ValueServiceFactory().CreateService();
            var app = Fake.Of<IApplicationService>(new Dictionary<string, object>
            {
                { "IViewController", Fake.Of<IViewController>(new Dictionary<string, object> { { "Model", position } }) },
                { "IDataBaseService", db }, { "IFactoryService", factory }, { "IValueService", values }, { "ICalculationService", Fake.Of<ICalculationService>() },
                { "IDesignCodeService", Fake.Of<IDesignCodeService>(new Dictionary<string, object> { { "Item" + code, designCode } }) },
                { "IMeasurementService", Fake.Of<IMeasurementService>(new Dictionary<string, object> { { "MainLinearUnit", Linear.mm }, { "MainPointloadUnit", Pointload.kN } }) },
                { "IPlusService", null }, { "ICSVReportingService", null }, { "IBoltProvider", null }, { "IValidationService", null },
            });
            factory.OnApplicationServiceLoadFinished(app);
            values.OnApplicationServiceLoadFinished(app);

            // The rail of the shipped row, as RailFactory.createRail builds it.
            DataRow row = db.readDataTable(db.getFullRailQuery(code, profile, 300, ERailMaterial.fv), "FullRail").Rows[0];
            object fromRow(string method) => factory.RailFactory.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DataRow) }, null)
                                                    .Invoke(factory.RailFactory, new object[] { row });
            var channel = (IRail)create("VALDEZO.Project.Rail", new DefaultRailNameProvider((string)row["Name"]), fromRow("createRailProfile"), ERailType.VALDEZO);
            channel.Properties = (IRailProperties)fromRow("getRailProperties");
            channel.GetType().GetProperty("Anchors").SetValue(channel, new LazyAnchorCollection(new LazyAnchorCollection.AnchorCollectionParameter
            {
                count = (int)row["RailProfileNa"], length = 300, startDistance = (double)row["RailProfileX"], propertyId = (int)row["AnchorProfileId"],
                propertyResolver = (IDataElementFilter<IAnchorProperties>)db.AnchorProperties, smin = (double)row["AnchorProfileSmin"], smax = (double)row["AnchorProfileSmax"],
            }));
            channel.Proof = (IRailProof)(code == EDesignCode.DiBt ? create("VALDEZO.Project.RailProofDIBt") : code == EDesignCode.ICC ? create("VALDEZO.Project.RailProofICC", channel)
                : create(code == EDesignCode.ETAD ? "VALDEZO.Project.RailProofETAD" : "VALDEZO.Project.RailProofEOTA", channel.Anchors));

            var core = (ICalculationCore)(code == EDesignCode.ETAD ? new CalculationETAD(app, 0) : code == EDesignCode.DiBt ? new CalculationDIBt(app, 0)
                : code == EDesignCode.EOTA ? CalculationEOTAFactory.CreateCalculationEOTA(app, 0) : code == EDesignCode.EOTAAUS ? CalculationEOTAFactory.CreateCalculationEOTAAUS(app, 0)
                : CalculationICCFactory.CreateCalculationICC(app, 0));
            core.CalculationModel = new CalculationModel { Rails = new List<IRail> { channel } };
            core.CalculationModel.Pointloads.AddRange(pointloads);
            (pointloads[0].x[Linear.mm], pointloads[1].x[Linear.mm]) = (100, 200);
            void stage(string name, params object[] args)
            {
                var types = new List<Type>();
                for (Type type = core.GetType(); type != null; type = type.BaseType)
                    types.Add(type);
                types.ForEach(type => type.GetField("position", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(core, position));
                types.Select(type => type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(_ => typeof(IRail)).ToArray(), null))
                     .First(method => method != null).Invoke(core, args);
            }
            // DIBt takes its rails from the factory in Init; its loads are set up in InitLoads.
            stage(code == EDesignCode.DiBt ? "InitLoads" : "Init");
            stage("RailProof", channel);
            return channel;
        }

        [Fact]
        public void EtaD_TensionProofOfMiddleAnchor()
        {
            // Anchor loads by the influence triangle (li = 220.2 mm): 2917, 4720, 2363 N.
            // N0Rk,c = 0.88·8.5·√25·79^1.5 = 26261.06 N; alpha_s,N = 1/(1 + (1 - 125/352.25)^1.5
            // ·(2917 + 2363)/4720) = 0.633; NRk,c = 26261·0.633·0.895 (psi_re,N) = 14879 N,
            // NRd,c = /1.5 = 9919.09 N, beta_N,c = 4720/9919 = 0.476.
            var proof = ((IAnchorProofETAD)calculate(EDesignCode.ETAD, "28/15").Anchors[1].Proof).MaxProofs.N_c;
            Assert.Equal(26261.06, proof.N0Rk_c[Pointload.N], 2);
            Assert.Equal(9919.09, proof.NRd_c[Pointload.N], 2);
            Assert.Equal(0.476, proof.Beta_N_c, 3);
        }

        [Fact]
        public void Eota_TensionProofOfMiddleAnchor()
        {
            // Cracked: k1 = round(8.9·0.884, 1) = 7.9; N0Rk,c = 7.9·√20·79^1.5 = 24807.48 N;
            // NRk,c = 24807·0.633 (psi_ch,s,N)·0.895 = 14055.09 N; beta_N,c = 4720/(14055/1.5) = 0.504.
            var proof = ((IAnchorProofEOTA)calculate(EDesignCode.EOTA, "28/15").Anchors[1].Proof).MaxProofs.N_c;
            Assert.Equal(24807.48, proof.N0Rk_c[Pointload.N], 2);
            Assert.Equal(14055.09, proof.NRk_c[Pointload.N], 2);
            Assert.Equal(0.504, proof.Beta_N_c, 3);
        }

        [Fact]
        public void Eota_AnchorKeepsItsSteelShearProof()
        {
            // The middle anchor's shear 943.97 N on VRd,s,a = 9000/1.8 = 5000 N: 0.188795, kept as
            // the anchor's steel shear proof.
            var proofs = ((IAnchorProofEOTA)calculate(EDesignCode.EOTA, "28/15").Anchors[1].Proof).MaxProofs;
            Assert.NotNull(proofs.V_sa);
            Assert.Equal(0.188795, proofs.V_sa.Beta_V_sa, 6);
        }

        [Fact]
        public void EotaAus_TensionProofOfMiddleAnchor()
        {
            // f'c = 25: N0Rk,c = 7.9·√25·79^1.5 = 27735.61 N; NRk,c = 15714.07 N; beta_N,c = 0.451.
            var proof = ((IAnchorProofEOTA)calculate(EDesignCode.EOTAAUS, "28/15").Anchors[1].Proof).MaxProofs.N_c;
            Assert.Equal(27735.61, proof.N0Rk_c[Pointload.N], 2);
            Assert.Equal(15714.07, proof.NRk_c[Pointload.N], 2);
            Assert.Equal(0.451, proof.Beta_N_c, 3);
        }

        [Fact]
        public void Icc_ConcreteBreakoutOfMiddleAnchor()
        {
            // The tension loads only: with shear as well, the ICC steel interaction reads
            // ProgramProperties. f'c = 2500 psi = 17.24 MPa; Nb = 10·0.88·√17.24·79^1.5 = 25654.32 N;
            // psi_s,N = 0.633: Ncb = 16240.09 N; phi 0.7: 11368.06 N; beta = 4720/11368 = 0.415.
            var proof = ((IAnchorProofICC)calculate(EDesignCode.ICC, "28/15", vd: 0).Anchors[1].Proof).MaxProofs.N_cb.Ncb;
            Assert.Equal(16240.09, proof.Ncb[Pointload.N], 2);
            Assert.Equal(0.415, proof.Beta, 3);
        }

        /// <summary>
        /// An ICC calculation core of 041 (internal there) on stubs: ICC 2500 psi, rail 28/15
        /// (hef 79, bch 28, hch 15) 300 mm with 3 anchors at 25, 150, 275 mm, side edge c11 100 mm,
        /// member 200 mm, one load Nxd -6 kN; the given cracking state and edge reinforcement.
        /// </summary>
        private static (object core, IRail rail, IPosition position, ICalculationModel model) iccCore(string core, ECrackedConcreteType cracked,
            EConcreteEdgeFailureType edge = EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement)
        {
            var position = Stub.Of<IPosition>(("Material", Stub.Of<IMaterial>(("Concrete", "2500"), ("CrackedConcrete", cracked), ("ConcreteEdgeFailureType", edge))),
                ("Geometry", Stub.Of<IGeometry>(("EdgeC11", true), ("c11", mm(100)))));
            var kernel = Stub.Of<VALDEZO.Contracts.ValueKernels.IValueKernelICC>(("getHef", Linear.Create(79, Linear.mm)), ("getKp", 2.0),
                ("getVsa", Pointload.Create(10, Pointload.kN)), ("getVsaRed", Pointload.Create(10, Pointload.kN)), ("getNsa", Pointload.Create(10, Pointload.kN)),
                ("getVsc", Pointload.Create(10, Pointload.kN)), ("getVscRed", Pointload.Create(10, Pointload.kN)), ("getNsc", Pointload.Create(10, Pointload.kN)));
            var app = services(Stub.Of<IValueService>(("GetKernel", kernel)), Stub.Of<IViewController>(("Model", position)));
            var anchors = new[] { 25.0, 150, 275 }.Select(x => anchorAt(x, Stub.Of<IAnchorProofICC>(("MaxProofs", create("VALDEZO.Project.AnchorMaxProofsICC"))))).ToList();
            var rail = Stub.Of<IRail>(("Profile", Stub.Of<IRailProfile>(("Name", "28/15"))), ("Anchors", anchors), ("Proof", Stub.Of<IRailProof>(("getAs", Stub.Of<IRailProofICC>()))),
                ("Properties", Stub.Of<IRailProperties>(("Bch", Linear.Create(28, Linear.mm)), ("Hch", Linear.Create(15, Linear.mm)), ("Length", Linear.Create(300, Linear.mm)))));
            var model = Stub.Of<ICalculationModel>(("Pointloads", new List<IDesignLoad> { Stub.Of<IDesignLoad>(("Nxd", kN(-6))) }));
            return (Activator.CreateInstance(typeof(CalculationICCFactory).Assembly.GetType("VALDEZO.Calculation.ICC." + core, true), app), rail, position, model);
        }

        [Fact]
        public void Icc_LongitudinalPryOutTakesTheUncrackedFactorsOnlyInUncrackedConcrete()
        {
            // Cracked concrete: psi_c,N = 1 and no splitting factor. Uncracked: psi_c,N = 1.25 and
            // psi_cp,N = max(c_cr,N, c11 = 100)/(3·79), here c_cr,N/237 = 176.13/237 = 0.743148.
            IVcp_xICC run(ECrackedConcreteType cracked)
            {
                var (core, rail, _, model) = iccCore("VcpX_Core", cracked);
                core.GetType().GetMethod("Proof").Invoke(core, new object[] { rail, model });
                return ((IAnchorProofICC)rail.Anchors[1].Proof).MaxProofs.Vcp_x;
            }
            double breakout(IVcp_xICC p) => p.Nb[Pointload.N] * p.Psi_sN_x * p.Psi_edN_x * p.Psi_coN_x;
            var (cracked, uncracked) = (run(ECrackedConcreteType.Cracked), run(ECrackedConcreteType.NonCracked));
            Assert.Equal((1.0, 1.25), (cracked.Psi_cN, uncracked.Psi_cN));
            Assert.Equal(breakout(cracked), cracked.Ncb_x[Pointload.N], 6);
            Assert.Equal(0.743148, uncracked.Ncb_x[Pointload.N] / breakout(uncracked) / 1.25, 6);
            // The proof keeps the splitting factor that the report prints.
            Assert.Equal(0.743148, uncracked.Psi_cpN, 6);
        }

        [Fact]
        public void Icc_EdgeBreakoutTakesTheUncrackedFactorOnlyInUncrackedConcrete()
        {
            // psi_c,V: uncracked 1.4; cracked 1.0 without and 1.2 with edge reinforcement.
            double psi(ECrackedConcreteType cracked, EConcreteEdgeFailureType edge)
            {
                var (core, rail, position, _) = iccCore("ShearAnchorProofCore", cracked, edge);
                var ncb = Stub.Of<INcbICC>(("Nb", Pointload.Create(20, Pointload.kN)), ("Ncb", Pointload.Create(15, Pointload.kN)));
                var proof = (IShearAnchorProofICC)core.GetType().GetMethod("Proof").Invoke(core, new object[] { position, rail, cracked, ncb, 17.24, 200.0, 79.0, 100.0,
                    1E305, 1E305, 0.0, 1.0, new List<double> { 25, 150, 275 }, new List<double> { 1000, 2000, 1000 }, 1, edge, 1.0 });
                return proof.Vcb.Psi_cV;
            }
            Assert.Equal(1.0, psi(ECrackedConcreteType.Cracked, EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement), 9);
            Assert.Equal(1.2, psi(ECrackedConcreteType.Cracked, EConcreteEdgeFailureType.CrackedConcreteAndReinforcement), 9);
            Assert.Equal(1.4, psi(ECrackedConcreteType.NonCracked, EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement), 9);
        }

        [Fact]
        public void EtaD_AnchorTotalFailsWhenOnlyTheNinetyDegreeInteractionAnchorFails()
        {
            // The end anchor that governs the interaction with the 90° edge proof fails its max
            // proofs; no other slot is set. (Its own max proofs read ProgramProperties: a stand-in.)
            var failing = Stub.Of<IAnchorProofETAD>(("MaxProofs", Stub.Of<IAnchorMaxProofsETAD>(("IsSuccessful", false))));
            var total = (IAnchorMaxProofsETADTotal)create("VALDEZO.Project.AnchorMaxProofsETADTotal");
            total.Nc_Vc90_Interaction = anchorAt(275, failing);
            Assert.False(total.IsSuccessful);
        }

        [Fact]
        public void EtaD_FireOccupancyKeepsEachShiftsHighestAnchorRates()
        {
            // R60, NRd,fi = VRd,fi = 10 kN. Shift 0: anchor A N 6 kN, anchor B N 2 kN: the entry
            // keeps A's 0.6, not the last anchor's 0.2. Shift 10: A N 1, V 5 kN (0.1, 0.5, 0.26 < its
            // stored 0.6), B unchanged: the entry and A's shear maximum take this shift's V rate 0.5.
            var kernel = Stub.Of<VALDEZO.Contracts.ValueKernels.IValueKernelETA>(("getNRd_fi_a", 10000.0), ("getVRd_fi_a", 10000.0));
            var position = Stub.Of<IPosition>(("Loads", Stub.Of<ILoads>(("AdditionalLoadProof", EAdditionalLoadProof.FireExposureR60))));
            var app = services(Stub.Of<IViewController>(("Model", position)), Stub.Of<IValueService>(("GetKernel", kernel)));
            IAnchorProofETAD proof(Pointload n, Pointload v)
            {
                var ap = (IAnchorProofETAD)create("VALDEZO.Project.AnchorProofETAD");
                (ap.TensionAnchorProof, ap.ShearAnchorProof) = (Stub.Of<ITensionAnchorProofETAD>(("NaEd", n)), Stub.Of<IShearAnchorProofETAD>(("VaEd", v)));
                return ap;
            }
            var (nA, vA) = (Pointload.Create(6, Pointload.kN), Pointload.Create(0, Pointload.kN));
            var a = proof(nA, vA);
            var rates = new List<IRailOccupancyRate> { new RailOccupancyRateETAD() };
            var rail = Stub.Of<IRail>(("Profile", Stub.Of<IRailProfile>(("Name", "28/15"))), ("OccupancyRate", rates),
                ("Anchors", new List<IAnchor> { anchorAt(25, a), anchorAt(275, proof(Pointload.Create(2, Pointload.kN), Pointload.Create(0, Pointload.kN))) }));
            var strategy = new VALDEZO.Calculation.Strategies.FireExposureAnchorProofStrategy(app);

            strategy.Proof(rail, 0);
            (nA[Pointload.kN], vA[Pointload.kN]) = (1, 5);
            rates.Add(new RailOccupancyRateETAD());
            strategy.Proof(rail, 10);
            Assert.Equal(0.6, ((RailOccupancyRateETAD)rates[0]).Beta_N_fi_a, 9);
            Assert.Equal(0.5, ((RailOccupancyRateETAD)rates[1]).Beta_V_fi_a, 9);
            Assert.Equal(0.5, a.MaxProofs.V_fi_a.BetaVRd_fi_a, 9);
        }

        [Fact]
        public void DIBt_DesignLoadPairOnTableProfile()
        {
            // Design loads are taken as entered. The loads 100 mm apart form a pair on 29/20:
            // FRd = round(11.2/(1 + (200 - 100)/200), 1) = 7.5 kN; FEd = √(6² + 2²) = 6.3246 kN;
            // beta = 0.843. An edge c11 = 50 mm lies below the table's 100 mm + 30 % (plain concrete).
            var proof = (IRailProofDIBt)calculate(EDesignCode.DiBt, "29/20", c11: 50).Proof;
            var pair = Assert.IsAssignableFrom<IRailProofPointDIBtLoadPair>(Assert.Single(proof.ProofPoints));
            Assert.Equal(7.5, pair.FRd[Pointload.kN], 9);
            Assert.Equal(6.3246, pair.FEdmax[Pointload.kN], 4);
            Assert.Equal(0.843, pair.BetaFRd, 3);
            Assert.Equal("The value ar1 is too small: ar1 = 50 mm < 130 mm.", Assert.Single(proof.ValidationProof.MessageList).Message);
        }

        [Fact]
        public void EotaAus_SupplementaryReinforcementOfMiddleAnchor()
        {
            // EOTA-AUS 28/15 (bch 28, hch 15, hef 79), concrete 25 (f'c 25 MPa), no bracket: tfix 10,
            // bars ds 10 fsy 500, cover 30, c11 150, member 200; one load Vd 10 kN (VaEd 5 kN);
            // standard layout 2 bars at 100. Middle anchor: ls = (275 - 25)/2 = 125.
            // as = 0.5·10 + max(15, 30) + 5 = 40; cs = 35; cs2 = min(200 - 35, 2·79, 2·150) = 158;
            // Nre = 10000·(40/(0.85·158) + 1) = 12978.41 N
            // smax = min(125, (150-30-40)/0.25 + 28, (2·150+28)/2) = 125; smaxLst = min(62.5, 188, 112.5)
            // s_re = 100, a = 90, cd = 45, k3 = max(1 - 0.15·35/10, 0.7) = 0.7; k1 = 1 (160 ≤ 300),
            // k2 = (132-10)/100 = 1.22; Lsyt = max(0.5·0.7·500·10/(1.22·5), 0.058·500·10) = max(286.89, 290) = 290
            // one bar (floor(125/100)) at s1 = 50 > bch: l = 150 - 30 - 0.5·(50-28) = 109
            // Nst = 78.5398·0.85·500·109/(0.5·290) = 25092.12 N; Beta_re = 12978.41/25092.12 = 0.517230
            // lap: max(1.25·286.89, 290) = 358.607 mm
            var shearProof = Stub.Of<IShearAnchorProofEOTA>();
            var tempProofs = Stub.Of<IAnchorTempProofsEOTA>(("VaEd", Pointload.Create(5, Pointload.kN)), ("ShearAnchorProof", shearProof));
            var anchorProof = Stub.Of<IAnchorProofEOTA>(("TempProofs", tempProofs));
            anchorProof = Stub.Of<IAnchorProofEOTA>(("TempProofs", tempProofs), ("getAs", anchorProof));
            var rail = Stub.Of<IRail>(
                ("Properties", Stub.Of<IRailProperties>(("hef", mm(79)), ("Bch", Linear.Create(28, Linear.mm)), ("Hch", Linear.Create(15, Linear.mm)))),
                ("Anchors", new List<IAnchor> { anchorAt(25), anchorAt(150, anchorProof), anchorAt(275) }));
            var fyk = new MeasurementProperty<Distributedload>("fyk");
            fyk[Distributedload.MPa] = 500;
            var position = Stub.Of<IPosition>(
                ("Reinforcement", Stub.Of<IReinforcement>(("Diameter", mm(10)), ("Fyk", fyk), ("TFix", mm(10)))),
                ("Common", Stub.Of<ICommon>(("BracketType", EFixture.None), ("DesignCode", EDesignCode.EOTAAUS))), ("Brackets", new BracketCollection()),
                ("Geometry", Stub.Of<IGeometry>(("ConcreteCoverBack", mm(30)), ("c11", mm(150)), ("ComponentThickness", mm(200)))),
                ("Material", Stub.Of<IMaterial>(("Concrete", "25"))));
            var concretes = Stub.Of<IReadOnlyConcreteCollection>(("Item", Stub.Of<IConcrete>(("GammaMc", 1.5))));
            var designCodes = Stub.Of<IDesignCodeService>(("Item", Stub.Of<IDesignCode>(("Concretes", concretes))));
            bool cancel = false;
            var calculation = Stub.Of<ICalculationService>(("CancellationPending", (Func<MethodInfo, object>)(m => cancel)));
            var app = services(calculation, designCodes, Stub.Of<IViewController>(("Model", position)), Stub.Of<IValueService>());
            var model = Stub.Of<ICalculationModel>(("Pointloads", new List<IDesignLoad> { Stub.Of<IDesignLoad>(("Vd", kN(10)), ("Nxd", kN(0))) }));
            var standard = Stub.Of<ISupplementaryReinforcementEOTAAUS>(("n_re", 2), ("s_re", Linear.Create(100, Linear.mm)));

            var strategy = new SupplementaryReinforcementStrategyEOTAAUS(app, model);
            var result = strategy.Proof(rail, 1, 0, standard);
            Assert.Equal(12978.41, result.Nre[Pointload.N], 2);
            Assert.Equal((1.0, 1.22, 0.7, 1), (result.k1, result.k2, result.k3, result.n_re));
            Assert.Equal((100.0, 90.0, 45.0, 290.0, 109.0), (result.s_re[Linear.mm], result.a[Linear.mm], result.cd[Linear.mm], result.Lsyt[Linear.mm], result.Sum_Lst[Linear.mm]));
            Assert.Equal(25092.12, result.Phi_re_Sum_Nstj[Pointload.N], 2);
            Assert.Equal(0.517230, result.Beta_re, 6);
            Assert.Equal(358.607, result.LapSplice.Lsyt_lap[Linear.mm], 3);

            // A cancelled calculation sizes nothing.
            cancel = true;
            Assert.Null(strategy.Proof(rail, 1, 0, standard));
        }

        /// <summary>
        /// The stubs of the longitudinal concrete edge cores (VcX, VcX90): EOTA C20/25 (fck 20),
        /// cracked, the given geometry, rail 28/15 (hef 79) 300 mm with 3 anchors of an 8 mm round
        /// shaft at 25, 150, 275 mm, one load Nxd -6 kN.
        /// </summary>
        private static (IRail rail, IApplicationService app, ICalculationModel model) edgeRail(IGeometry geometry, ILoading loading = null)
        {
            var concretes = Stub.Of<IReadOnlyConcreteCollection>(("Item", Stub.Of<IConcrete>(("FckCyl", Distributedload.Create(20, Distributedload.N_mm2)))));
            var position = Stub.Of<IPosition>(("Common", Stub.Of<ICommon>(("DesignCode", EDesignCode.EOTA), ("Loading", loading ?? Stub.Of<ILoading>()))),
                ("Material", Stub.Of<IMaterial>(("Concrete", "C20/25"))), ("Geometry", geometry));
            var kernel = Stub.Of<VALDEZO.Contracts.ValueKernels.IValueKernelEOTA>(("getPsi_reV", 1.0));
            var app = services(Stub.Of<IValueService>(("GetKernel", kernel)), Stub.Of<IDesignCodeService>(("Item", Stub.Of<IDesignCode>(("Concretes", concretes)))),
                Stub.Of<IViewController>(("Model", position)));
            var shaft = Stub.Of<IAnchorProperties>(("Geometry", Stub.Of<IAnchorGeometryR>(("ShaftDiameter", Linear.Create(8, Linear.mm)))));
            var anchors = new[] { 25.0, 150, 275 }.Select(x => Stub.Of<IAnchor>(("x", Linear.Create(x, Linear.mm)), ("Properties", shaft),
                ("Proof", Stub.Of<IAnchorProofEOTA>(("MaxProofs", create("VALDEZO.Project.AnchorMaxProofsEOTA")))))).ToList();
            var rail = Stub.Of<IRail>(("Name", "28/15"), ("Anchors", anchors),
                ("Properties", Stub.Of<IRailProperties>(("hef", mm(79)), ("Bch", Linear.Create(28, Linear.mm)), ("Length", Linear.Create(300, Linear.mm)))));
            var model = Stub.Of<ICalculationModel>(("Pointloads", new List<IDesignLoad> { Stub.Of<IDesignLoad>(("Nxd", kN(-6))) }));
            return (rail, app, model);
        }

        [Fact]
        public void Eota_LongitudinalEdgeBreakoutCapsEmbedmentAtEightShaftDiameters()
        {
            // d = 8: hef = min(79, 8·8) = 64, lf = min(64, 12·8) = 64. First anchor c2 = 100 + 25 = 125:
            // V0Rk,c = 1.7·8^(0.1·√(64/125))·64^(0.1·(8/125)^0.2)·√20·125^1.5 = 15674.00 N (areas and
            // psi 1); VRd = /1.5; VEd = 6000 N toward e1 on the first anchor: beta = 0.574199.
            var (rail, app, model) = edgeRail(Stub.Of<IGeometry>(("EdgeE1", true), ("e1", mm(100)), ("ComponentThickness", mm(200))));
            new VcX_Core(app).Proof(rail, model);
            var proof = ((IAnchorProofEOTA)rail.Anchors[0].Proof).MaxProofs.Vc_x;
            Assert.Equal(64, proof.lf[Linear.mm], 9);
            Assert.Equal(15674.00, proof.VRk_c_xx[Pointload.N], 2);
            Assert.Equal(0.574199, proof.Beta, 6);
        }

        [Fact]
        public void Eota_LongitudinalEdgeBreakoutParallelToEdgeClipsBothChannelEnds()
        {
            // Side edge c11 = 100 mm (c1); anchors 125 apart (< 3·c1) form one area of all three.
            // Both ends 20 + 25 = 45 mm from the outer anchors: Ac = (45 + 2·125 + 45)·min(200, 150)
            // = 51000 mm² (A0 = 4.5·100² = 45000); psi = 0.7 + 0.3·45/150 = 0.79; V0 = 1.7·8^(0.1·√0.79)
            // ·79^(0.1·0.08^0.2)·√20·100^1.5 = 11905.25 N; VRk = 2·V0·(51000/45000)·0.79/3 =
            // 7106.11 N per anchor; beta = (6000/3)/(7106.11/1.5) = 0.422172.
            var (rail, app, model) = edgeRail(Stub.Of<IGeometry>(("EdgeE1", true), ("e1", mm(20)), ("EdgeE2", true), ("e2", mm(20)),
                ("EdgeC11", true), ("c11", mm(100)), ("ComponentThickness", mm(200))));
            new VcX90_Core(app).Proof(rail, model);
            var proof = ((IAnchorProofEOTA)rail.Anchors[1].Proof).MaxProofs.Vc90_x;
            Assert.Equal(51000, proof.Acv90[Surface.mm2], 6);
            Assert.Equal(7106.11, proof.VRkc_x90[Pointload.N], 2);
            Assert.Equal(0.422172, proof.Beta, 6);
        }

        [Fact]
        public void Eota_AnnularGapHalvesLongitudinalConcreteResistancesOnlyUnderSeismicLoading()
        {
            // The gap factor 0.5 belongs to seismic loading, whose _eq values keep the resistance
            // before it; static loading keeps the full resistance whatever the gap option says.
            IAnchorMaxProofsEOTA[] run(ELoading loading, bool gap)
            {
                var (rail, app, model) = edgeRail(Stub.Of<IGeometry>(("EdgeE1", true), ("e1", mm(20)), ("EdgeE2", true), ("e2", mm(20)),
                    ("EdgeC11", true), ("c11", mm(100)), ("ComponentThickness", mm(200))), Stub.Of<ILoading>(("Loading", loading), ("ImpactOfAnnularGap", gap)));
                new VcpX_Core(app).Proof(rail, model);
                new VcX_Core(app).Proof(rail, model);
                new VcX90_Core(app).Proof(rail, model);
                return rail.Anchors.Select(a => ((IAnchorProofEOTA)a.Proof).MaxProofs).ToArray();
            }
            var (plain, staticGap, seismicGap) = (run(ELoading.Static, false), run(ELoading.Static, true), run(ELoading.Seismic, true));
            double cp(IAnchorMaxProofsEOTA[] p) => p[0].Vcp_x.VRk_cp_x[Pointload.N];
            double c(IAnchorMaxProofsEOTA[] p) => p[0].Vc_x.VRk_c_xx[Pointload.N];
            double c90(IAnchorMaxProofsEOTA[] p) => p[1].Vc90_x.VRkc_x90[Pointload.N];
            Assert.Equal((cp(plain), c(plain), c90(plain)), (cp(staticGap), c(staticGap), c90(staticGap)));
            Assert.Equal((1.0, 1.0, 1.0), (staticGap[0].Vcp_x.Alpha_gap, staticGap[0].Vc_x.Alpha_gap, staticGap[1].Vc90_x.Alpha_gap));
            Assert.Equal((0.5 * cp(plain), 0.5 * c(plain), 0.5 * c90(plain)), (cp(seismicGap), c(seismicGap), c90(seismicGap)));
            Assert.Equal((cp(plain), c(plain)), (seismicGap[0].Vcp_x.V0Rk_cp_x_eq[Pointload.N], seismicGap[0].Vc_x.V0Rk_c_x_eq[Pointload.N]));
        }

        /// <summary>
        /// The EOTA shear proof of the middle of 3 anchors (25, 150, 275 mm, shear 750, 1500, 750 N)
        /// of an fv rail without edges, its tension steel resistance NRd,s,a in kN, NRd,s,c 10 kN.
        /// </summary>
        private static IShearAnchorProofEOTA eotaShearProof(string profile, double bch, double hch, double nrdSa,
            ELoading loading, EPerformanceCategory category, EIntendedUse intendedUse, bool annularGap)
        {
            var rail = Stub.Of<IRail>(("Profile", Stub.Of<IRailProfile>(("Name", profile))), ("Proof", Stub.Of<IRailProof>(("getAs", Stub.Of<IRailProofEOTA>()))),
                ("Anchors", new List<IAnchor> { anchorAt(25), anchorAt(150), anchorAt(275) }),
                ("Properties", Stub.Of<IRailProperties>(("Material", ERailMaterial.fv), ("Bch", Linear.Create(bch, Linear.mm)), ("Hch", Linear.Create(hch, Linear.mm)))));
            var cone = Stub.Of<ITensionAnchorProofEOTA>(("NRk_c", Pointload.Create(10, Pointload.kN)), ("N0Rk_c", Pointload.Create(10, Pointload.kN)));
            var tension = Stub.Of<ITensionAnchorProofEOTA>(("NRd_sa", Pointload.Create(nrdSa, Pointload.kN)), ("NRd_sc", Pointload.Create(10, Pointload.kN)));
            return new VALDEZO.Calculation.EOTA.ShearAnchorProofCore(services(Stub.Of<IValueService>())).Proof(rail, 1.5, cone, 25, 200, 79, -1, 1E305, 1E305, 7.5, 1,
                new List<double> { 25, 150, 275 }, new List<double> { 750, 1500, 750 }, 1, tension, 20, loading, category, intendedUse, annularGap);
        }

        [Fact]
        public void Eota_ShearSteelRatiosReportTheGoverningOne()
        {
            // 28/15, no edge: VRd,s,a = VRd,s,c = 9000/1.8 = 5000 N; the tension steel NRd,s,a =
            // 3000 N makes the reduced resistance 3000 N. VaEd 1500 N: 0.3 and 0.5 for each pair,
            // and the governing 0.5 is the anchor's and the bolt's steel ratio.
            var proof = eotaShearProof("28/15", 28, 15, 3, ELoading.Static, EPerformanceCategory.C1, default, false);
            Assert.Equal((0.3, 0.5, 0.3, 0.5), (Math.Round(proof.Beta_V_sa_1, 9), Math.Round(proof.Beta_V_sa_2, 9), Math.Round(proof.Beta_V_sc_1, 9), Math.Round(proof.Beta_V_sc_2, 9)));
            Assert.Equal((0.5, 0.5), (Math.Round(proof.Beta_V_sa, 9), Math.Round(proof.Beta_V_sc, 9)));
        }

        [Fact]
        public void Eota_SeismicLoadingTakesTheSeismicSteelTablesAndAccidentalLoadingTheStaticOnes()
        {
            // 38/23 PS (fv), C2, ETA, annular gap: seismic VRk,s,a,eq = 32 kN is halved to 16 kN and
            // kept before the gap as V0Rk,s,a,eq; accidental loading takes the static 43.9 kN and no
            // gap. 28/15 has no seismic tension value, and its static 9 kN holds under accidental loading.
            IShearAnchorProofEOTA shear(ELoading loading) => eotaShearProof("38/23 PS", 38, 23, 10, loading, EPerformanceCategory.C2, EIntendedUse.ETA, true);
            var (seismic, accidental) = (shear(ELoading.Seismic), shear(ELoading.Accidential));
            Assert.Equal((16000.0, 32000.0, 0.5), (seismic.VRk_sa[Pointload.N], seismic.V0Rk_sa_eq[Pointload.N], seismic.Alpha_gap));
            Assert.Equal((43900.0, 1.0), (accidental.VRk_sa[Pointload.N], accidental.Alpha_gap));
            var tensionCore = new VALDEZO.Calculation.EOTA.TensionAnchorProofCore(services(Stub.Of<IValueService>()));
            Assert.Equal((0.0, 9000.0), (tensionCore.NRk_sa("28/15", ERailMaterial.fv, ELoading.Seismic, EPerformanceCategory.C1, EIntendedUse.ETA),
                tensionCore.NRk_sa("28/15", ERailMaterial.fv, ELoading.Accidential, EPerformanceCategory.C1, EIntendedUse.ETA)));
        }

        [Fact]
        public void Eota_SeismicLipInteractionUsesSeismicTensionResistance()
        {
            // Seismic: Nd 10 kN on NRd,s,l,eq 20 kN (0.5), Vd 4 kN on VRd,s,l,y,eq 10 kN (0.4), no lip
            // bending and no longitudinal shear: beta_x = max(0.5, 0) + 0.4 + 0 = 0.9.
            var proof = new LocalFlexureOfLipsBoltProofEOTA(true, 1.2);
            proof.Nd[Pointload.kN] = 10;
            proof.NRd_s_l_eq[Pointload.kN] = 20;
            proof.Vd[Pointload.kN] = 4;
            proof.VRdsl_y_eq[Pointload.kN] = 10;
            proof.MRd_s_flex[PointMoment.Nm] = 100;
            Assert.Equal(0.9, proof.Beta_x, 9);
        }

        [Fact]
        public void EtaD_CenReinforcement_SteelCountsOnlyTheAnchoredBars()
        {
            // ETA-D, channel bch 28, hch 15, hef 79, anchors at 0, 250, 500 (middle: 250 mm
            // available); bars ds 6, fyk 500, gammaMs 1.15, cover 20, c11 160, member 200;
            // fbd 4.35 N/mm²; standard layout 5 bars at 50. eMax = min(125, 260, 0.75·160) = 120:
            // bars at e = 25, 25, 75, 75 are anchored (li 140, 140, 116.5, 116.5), the fifth at
            // 125 is not, so neff = 4. Bond 513·π·6·4.35/0.7 = 60091.04 N; steel
            // 4·28.2743·500 = 56548.67 N, /1.15 = 49172.75 N governs.
            // NhEd = 10 kN·(23/134.3 + 1) = 11712.58 N; BetaA = 0.238193.
            var anchorProof = Stub.Of<IAnchorProofETAD>(("VaEd", Pointload.Create(5, Pointload.kN)), ("NaEd", Pointload.Create(0, Pointload.kN)),
                ("TensionAnchorProof", Stub.Of<ITensionAnchorProofETAD>()));
            anchorProof = Stub.Of<IAnchorProofETAD>(("getAs", anchorProof));
            var rail = Stub.Of<IRail>(
                ("Properties", Stub.Of<IRailProperties>(("hef", mm(79)), ("Bch", Linear.Create(28, Linear.mm)), ("Hch", Linear.Create(15, Linear.mm)))),
                ("Anchors", new List<IAnchor> { anchorAt(0), anchorAt(250, anchorProof), anchorAt(500) }));
            var fyk = new MeasurementProperty<Distributedload>("fyk");
            fyk[Distributedload.MPa] = 500;
            var position = Stub.Of<IPosition>(
                ("Reinforcement", Stub.Of<IReinforcement>(("Diameter", mm(6)), ("Fyk", fyk), ("GammaMs", 1.15))),
                ("Common", Stub.Of<ICommon>(("DesignCode", EDesignCode.ETAD))),
                ("Geometry", Stub.Of<IGeometry>(("ConcreteCoverBack", mm(20)), ("c11", mm(160)), ("ComponentThickness", mm(200)))),
                ("Material", Stub.Of<IMaterial>(("Concrete", "C50/60"))));
            var concretes = Stub.Of<IReadOnlyConcreteCollection>(("Item", Stub.Of<IConcrete>(("GammaMc", 1.5), ("Fbd", Distributedload.Create(4.35, Distributedload.N_mm2)))));
            var designCodes = Stub.Of<IDesignCodeService>(("Item", Stub.Of<IDesignCode>(("Concretes", concretes))));
            var app = services(designCodes, Stub.Of<IViewController>(("Model", position)), Stub.Of<IValueService>());
            var model = Stub.Of<ICalculationModel>(("Pointloads", new List<IDesignLoad> { Stub.Of<IDesignLoad>(("Vd", kN(10))) }));
            var standard = Stub.Of<ISupplementaryReinforcementCEN>(("n", 5), ("a", Linear.Create(50, Linear.mm)));

            var result = new VALDEZO.Calculation.SupplementaryReinforcementCENStrategy(app, model).Proof(rail, 1, 0, standard);
            Assert.Equal((5, 4), (result.n, result.neff));
            Assert.Equal(56548.67, result.NRk_re[Pointload.N], 2);
            Assert.Equal(49172.75, result.NRd_a[Pointload.N], 2);
            Assert.Equal(0.238193, result.BetaA, 6);
        }

        [Fact]
        public void DIBt_BoltProofAndGoverningLoadCase()
        {
            // A bolt M16 (class 4.6, no FV/GV in its name) of profile 38/17, outside the DIBt tables
            // (29/20, 38/23, 41/22, 53/34, 64/44), has FRd = MRd = 0.
            // In table profile 38/23 the same bolt has FRd 33 kN, MRd 116.6 Nm; M12 there has none (0).
            // Load Nd 10, Nxd 0, Vd 5 kN: FEd = √125 = 11.1803 kN, Beta_FRd = 11.1803/33 = 0.338798,
            // angle to Nxd 90°; no stand-off: NRd = 33, Beta_NEd = 10/33 = 0.303030, Beta = 0.338798.
            // Stand-off arm 20 mm, restraint 1: MEd = 0.02·5 = 0.1 kNm, Beta_MRd = 100/116.6 = 0.857633,
            // NRd = 33·(1 - 0.857633) = 4.698113 kN, Beta_NEd = 10/4.698113 = 2.128514 = Beta.
            IBolt bolt(string profile, double diameter) => Stub.Of<IBolt>(("Name", $"HS {profile} M{diameter}x60"),
                ("Profile", Stub.Of<IBoltProfile>(("Name", profile))), ("Geometry", Stub.Of<IBoltGeometry>(("Diameter", Linear.Create(diameter, Linear.mm)))));
            IPosition position(bool standOff) => Stub.Of<IPosition>(("Bolt", Stub.Of<IPositionBolt>(("IsStandOffFixing", standOff), ("LeverArm", mm(20)), ("DegreeOfRestraint", 1.0))));
            var load = Stub.Of<IDesignLoad>(("Nd", kN(10)), ("Nxd", kN(0)), ("Vd", kN(5)));
            var app = services();

            var outside = new BoltProofDIBt(app, position(false), bolt("38/17", 16), Linear.Create(150, Linear.mm), load);
            Assert.Equal((0.0, 0.0, double.PositiveInfinity), (outside.FRd[Pointload.kN], outside.MRd[PointMoment.Nm], outside.BetaFRd));
            Assert.Equal(0, new BoltProofDIBt().GetFRd(bolt("38/23", 12)));

            var plain = new BoltProofDIBt(app, position(false), bolt("38/23", 16), Linear.Create(150, Linear.mm), load);
            Assert.Equal(11.1803, plain.FEd[Pointload.kN], 4);
            Assert.Equal(90, plain.AngleBeta[Degree.DEG], 9);
            Assert.Equal((0.338798, 0.303030, 0.338798), (Math.Round(plain.BetaFRd, 6), Math.Round(plain.BetaNEd, 6), Math.Round(plain.Beta, 6)));
            var standOff = new BoltProofDIBt(app, position(true), bolt("38/23", 16), Linear.Create(150, Linear.mm), load);
            Assert.Equal(0.857633, standOff.BetaMRd, 6);
            Assert.Equal(4.698113, standOff.NRd[Pointload.kN], 6);
            Assert.Equal(2.128514, standOff.Beta, 6);

            // Two load cases with M16 proofs (plain, then stand-off): the stand-off one governs.
            IBoltProofperLoadDIBt perLoad(IBoltProofDIBt proof) => Stub.Of<IBoltProofperLoadDIBt>(("IsSuccessful", true),
                ("GetProofPerDiameter", (Func<MethodInfo, object>)(m => proof)));
            IBoltProofperLoadDIBt none = Stub.Of<IBoltProofperLoadDIBt>(("IsSuccessful", true));
            var total = new BoltProofTotalDIBt(app, 0);
            total.ProofsPerLoad.Add(perLoad(plain));
            total.ProofsPerLoad.Add(none);
            total.ProofsPerLoad.Add(perLoad(standOff));
            Assert.Equal(2, total.GetMaxBetaBoltIndex(Linear.Create(16, Linear.mm)));
            total.SetSelectedProofPerDiameter(Linear.Create(16, Linear.mm));
            Assert.Same(standOff, total.SelectedProof);
            Assert.Equal((2, 16.0), (total.SelectedProofIndex, Math.Round(total.SelectedProofDiameter[Linear.mm], 9)));

            // No diameter: nothing is selected.
            total.SetSelectedProofPerDiameter(null);
            Assert.Null(total.SelectedProof);
            Assert.Equal(-1, total.SelectedProofIndex);
            var empty = new BoltProofTotalDIBt(app, 0);
            empty.ProofsPerLoad.Add(none);
            Assert.Equal(-1, empty.GetMaxBetaBoltIndex(Linear.Create(16, Linear.mm)));
        }
    }
}
