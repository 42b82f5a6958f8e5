using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SellaVia.Measurement;
using VALDEZO.Calculation;
using VALDEZO.Calculation.EOTA;
using VALDEZO.Contracts;
using VALDEZO.Contracts.Enum;
using Xunit;
using EotaTensionCore = VALDEZO.Calculation.EOTA.TensionAnchorProofCore;
using EtadTensionCore = VALDEZO.Calculation.TensionAnchorProofCore;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// The deepest WPF-free calculation of each family (024 and 028, one assembly VALDEZO.Calculation)
    /// fed with the shipped database's sample rows: EOTA and ETA-D anchor tension proofs, the EOTA-AUS
    /// supplementary reinforcement, the DIBt bolt proof and its selection over load cases. Shared
    /// sample: channel 28/15 (hef 79 mm, bch 28, hch 15), 300 mm with 3 anchors at 25, 150, 275 mm.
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

        private static IApplicationService services(params object[] services) =>
            Stub.Of<IApplicationService>(("GetService", (Func<MethodInfo, object>)(m => services.FirstOrDefault(m.ReturnType.IsInstanceOfType))));

        private static MeasurementProperty<Linear> mm(double value) { var p = new MeasurementProperty<Linear>("mm"); p[Linear.mm] = value; return p; }

        private static MeasurementProperty<Pointload> kN(double value) { var p = new MeasurementProperty<Pointload>("kN"); p[Pointload.kN] = value; return p; }

        /// <summary>
        /// Shipped rail row 28/15 of a design code (hef 79 mm) with its three anchors.
        /// </summary>
        private static IRail rail28_15(string profileName = "28/15", IRailValidationProof validation = null)
        {
            var railProof = Stub.Of<IRailProofEOTA>(("ValidationProof", validation));
            var railProofEtad = Stub.Of<IRailProofETAD>(("ValidationProof", validation));
            return Stub.Of<IRail>(
                ("Profile", Stub.Of<IRailProfile>(("Name", profileName))),
                ("Properties", Stub.Of<IRailProperties>(("hef", mm(79)), ("Material", ERailMaterial.fv), ("Bch", Linear.Create(28, Linear.mm)), ("Hch", Linear.Create(15, Linear.mm)))),
                ("Proof", Stub.Of<IRailProof>(("getAs", (Func<MethodInfo, object>)(m => m.ReturnType == typeof(IRailProofETAD) ? railProofEtad : railProof)))),
                ("Anchors", new List<IAnchor> { anchorAt(25), anchorAt(150), anchorAt(275) }));
        }

        private static IAnchor anchorAt(double x, IAnchorProof proof = null) => Stub.Of<IAnchor>(("x", Linear.Create(x, Linear.mm)), ("Proof", proof));

        private static readonly List<double> s_positions = new List<double> { 25, 150, 275 };
        private static readonly List<double> s_loads = new List<double> { 4000, 8000, 4000 };

        [Fact]
        public void Eota_TensionProofOfMiddleAnchor()
        {
            // EOTA 28/15, C20/25 (fck,cyl 20, fck,cube 25), non-cracked, normal edge reinforcement,
            // no edges (-1), NaEd = 4, 8, 4 kN, gammaM,c 1.5, static:
            // alpha_ch = round((79/180)^0.15, 3) = round(0.883798, 3) = 0.884; k1 = round(12.7·0.884, 1) = 11.2
            // N0Rk,c = 11.2·√20·79^1.5 = 11.2·4.472136·702.16736 = 35170.10 N
            // s_cr,N = max(2·(2.8 - 1.3·79/180)·79, 3·79) = 352.2522 mm, c_cr,N = 176.1261 mm
            // psi_ch,s,N = 1 / (1 + 2·(1 - 125/352.2522)^1.5·4/8) = 1 / 1.518181 = 0.658683
            // psi_re,N = 0.5 + 79/200 = 0.895; NRk,c = 35170.10·0.658683·0.895 = 20733.52 N,
            // NRd,c = 13822.35 N, Beta = 8000/13822.35 = 0.578773
            // NRk,p = 10.6 kN (C12/15, non-cracked)·20/12 = 17666.67 N; NRd,p = /1.5 = 11777.78 N
            // NRk,s,a = NRk,s,c = 9 kN (galvanized), gammaM,s = 1.8: NRd = 5000 N, Beta = 1.6
            var core = new EotaTensionCore(services(Stub.Of<IValueService>(("GetKernel", Stub.Of<VALDEZO.Contracts.ValueKernels.IValueKernelEOTA>()))));
            ITensionAnchorProofEOTA proof(IRail rail, ELoading loading = ELoading.Static) => core.Proof(rail, 1.5, ECrackedConcreteType.NonCracked, EEdgeReinforcementType.normal,
                25, -1, -1, -1, -1, s_positions, s_loads, 1, 300, 20, loading, EPerformanceCategory.C1, EIntendedUse.ETA);

            var result = proof(rail28_15());
            Assert.Equal((0.884, 11.2), (result.Alfa_ch, result.k1));
            Assert.Equal(35170.10, result.N0Rk_c[Pointload.N], 2);
            Assert.Equal(352.2522, result.S_cr_N[Linear.mm], 4);
            Assert.Equal(176.1261, result.C_cr_N[Linear.mm], 4);
            Assert.Equal(0.658683, result.Psi_ch_sN, 6);
            Assert.Equal((1.0, 1.0, 0.895), (result.Psi_ch_eN, result.Psi_ch_cN, result.Psi_reN));
            Assert.Equal(20733.52, result.NRk_c[Pointload.N], 2);
            Assert.Equal(0.578773, result.Beta_N_c, 6);
            Assert.Equal(11777.78, result.NRd_p[Pointload.N], 2);
            Assert.Equal((5000.0, 5000.0, 1.6), (Math.Round(result.NRd_sa[Pointload.N], 9), Math.Round(result.NRd_sc[Pointload.N], 9), Math.Round(result.Beta_N_sa, 9)));
            Assert.Null(result.Nsp);
            Assert.Null(result.Ncb);

            // A profile outside the tables and dynamic loading of a non-PS profile have no steel
            // resistance: the utilisation is infinite.
            Assert.Equal(double.PositiveInfinity, proof(rail28_15("99/99")).Beta_N_sa);
            Assert.Equal(0, proof(rail28_15(), ELoading.Accidential).NRk_sa[Pointload.N]);
        }

        [Fact]
        public void EtaD_TensionProofOfMiddleAnchor()
        {
            // ETA-D 28/15, C20/25 (fck,cube 25), same anchors and loads:
            // alpha_ch = round((79/180)^0.15, 2) = 0.88; N0Rk,c = 0.88·8.5·√25·79^1.5 = 26261.06 N
            // alpha_s,N = 1/1.518181 = 0.658683 (s_cr,N 352.2522 mm), alpha_e,N = alpha_c,N = 1,
            // psi_re,N = 0.895; NRk,s,c = 9 kN, gammaM,s,c 1.8: NRd = 5000 N, Beta = 1.6;
            // NRk,p(C12/15) = 7600 N.
            // psi_ucr,N: 1.4 for non-cracked concrete only (as EN 1992-4 and the EOTA sibling give it).
            var core = new EtadTensionCore(services(Stub.Of<IValueService>()));
            ITensionAnchorProofETAD proof(IRail rail) => core.Proof(rail, 1.5, ECrackedConcreteType.Cracked, EEdgeReinforcementType.normal,
                25, -1, -1, -1, -1, s_positions, s_loads, 1);

            var result = proof(rail28_15());
            Assert.Equal(0.88, result.Alfa_ch);
            Assert.Equal(26261.06, result.N0Rk_c[Pointload.N], 2);
            Assert.Equal(0.658683, result.Alfa_sN, 6);
            Assert.Equal(352.2522, result.S_cr_N[Linear.mm], 4);
            Assert.Equal((1.0, 1.0, 0.895), (result.Alfa_eN, result.Alfa_cN, result.Psi_reN));
            Assert.Equal(7600, result.NRk_pC12_15[Pointload.N]);
            Assert.Equal((1.0, 1.4), (core.Psi_ucr_N(ECrackedConcreteType.Cracked), core.Psi_ucr_N(ECrackedConcreteType.NonCracked)));
            Assert.Equal((5000.0, 1.6), (Math.Round(result.NRd_sc[Pointload.N], 9), Math.Round(result.Beta_N_sc, 9)));

            // Validation without message 4 (anchor checked in this concrete): no concrete resistance.
            var otherMessage = Stub.Of<IValidationMessage>(("ID", 3));
            var validation = Stub.Of<IRailValidationProof>(("MessageList", new List<IValidationMessage> { otherMessage }));
            Assert.Equal((0.0, 0.0), (proof(rail28_15(validation: validation)).NRk_c[Pointload.N], proof(rail28_15(validation: validation)).NRk_cp[Pointload.N]));
            // A profile outside the table has no steel resistance.
            Assert.Equal(double.PositiveInfinity, proof(rail28_15("99/99")).Beta_N_sc);
        }

        [Fact]
        public void EotaAus_SupplementaryReinforcementOfMiddleAnchor()
        {
            // EOTA-AUS 28/15 (bch 28, hch 15, hef 79), concrete N25 (fc 25), FOS fixture tfix 10,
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
                ("Common", Stub.Of<ICommon>(("BracketType", EFixture.FOS), ("DesignCode", EDesignCode.EOTAAUS))),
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

        [Fact]
        public void DIBt_BoltProofAndGoverningLoadCase()
        {
            // Shipped DIBt bolt HS 38/17 M16x60 (class 4.6, no FV/GV in its name): its profile 38/17 lies
            // outside the DIBt tables (29/20, 38/23, 41/22, 53/34, 64/44), so FRd = MRd = 0.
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
