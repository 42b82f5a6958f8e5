using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using SellaVia.DataBase;
using SellaVia.Measurement;
using VALDEZO.Calculation.ICC.Factories;
using VALDEZO.Contracts;
using VALDEZO.Data;
using VALDEZO.Data.Elements.Bolts.Values;
using VALDEZO.Validation;
using VALDEZO.Validation.Rail.Rules;
using Xunit;

namespace VALDEZO.Tests.Calculation
{
    /// <summary>
    /// ICC jobs fed with the shipped database's ICC sample rows: 041's bolt proof (the ICC
    /// calculation core that runs without WPF; the anchor cores need an ICC value kernel, which
    /// lives in 008) and 054's edge distance rule.
    /// </summary>
    public class IccBoltAndEdgeDistanceTests
    {
        private static readonly string s_path = Path.Combine(AppContext.BaseDirectory, "VALDEZO.DB.mdb");

        /// <summary>
        /// An interface whose members answer from a table by name (getters without "get_");
        /// anything else gives the default value.
        /// </summary>
        public class Fake : DispatchProxy
        {
            private Dictionary<string, object> m_members;

            public static T Of<T>(params (string name, object value)[] members)
            {
                T proxy = Create<T, Fake>();
                ((Fake)(object)proxy).m_members = members.ToDictionary(m => m.name, m => m.value);
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                string name = targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name;
                if (m_members.TryGetValue(name, out object value))
                    return value;
                return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        private static IDataBaseConnection openConnection()
        {
            var connection = (DataBaseReader)Activator.CreateInstance(typeof(VarNameWrapper).Assembly.GetType("VALDEZO.Data.DataBaseConnection", true),
                s_path, DataBaseTypes.ACCESS, DataBaseSecurityLevel.TRUST, new UserInfo("Admin", string.Empty), (Func<bool>)(() => false));
            connection.ThrowException = true;
            return (IDataBaseConnection)connection;
        }

        private static DataRow row(IDataBaseConnection connection, System.Data.OleDb.OleDbCommand command)
        {
            return Assert.Single(connection.readDataTable(command, "table").Rows.Cast<DataRow>());
        }

        private static MeasurementProperty<Linear> mm(string name, double value)
        {
            var property = new MeasurementProperty<Linear>(name);
            property[Linear.mm] = value;
            return property;
        }

        private static IBoltProofICC boltProof(BoltValuesIcc values, EFixture bracketType, IPositionBolt positionBolt)
        {
            var position = Fake.Of<IPosition>(("Common", Fake.Of<ICommon>(("BracketType", bracketType))), ("Bolt", positionBolt));
            var bolt = Fake.Of<IBolt>(("ValuesAs", values));
            var model = Fake.Of<ICalculationModel>(("Pointloads", new List<IDesignLoad>()));
            return (IBoltProofICC)Activator.CreateInstance(typeof(CalculationICCFactory).Assembly.GetType("VALDEZO.Calculation.ICC.BoltProofICC", true),
                Fake.Of<IApplicationService>(), position, bolt,
                Pointload.Create(5, Pointload.kN), Pointload.Create(4, Pointload.kN), Pointload.Create(3, Pointload.kN), Linear.Create(100, Linear.mm), model);
        }

        [Fact]
        public void BoltProof_UtilisationsFromShippedIccBoltValues()
        {
            // Shipped row HS 28/15, class 4.6, M10: Nss 23200 N, Vss 11600 N, M0ss 29900 Nmm,
            // phi Nss 0.75, phi Vss 0.65. Loads Nua 5 kN, Vua,x 4 kN, Vua,y 3 kN:
            // Vbua = sqrt(3² + 4²) = 5 kN; BetaN = 5000 / (0.75·23200 = 17400) = 0.287356;
            // BetaV = 5000 / (0.65·11600 = 7540) = 0.663130; BetaN² + BetaV² = 0.082573 + 0.439741 = 0.522315;
            // Mss = 29900·(1 - 0.287356) = 21308.05 Nmm.
            // Stand-off, lever arm 50 mm, restraint 0.5: VssM = 0.5·21308.05 / 50 = 213.0805 N,
            // phi (tension factor) 0.75 gives 159.8103 N; a TOS bracket checks the resultant:
            // 5000 / 159.8103 = 31.2871, a FOS bracket the y shear: 3000 / 159.8103 = 18.7723.
            var data = row(openConnection(), openConnection().getBoltValuesICCQuery("HS 28/15", EBoltStrengthClass.BSC4_6, 10));
            var values = new BoltValuesIcc
            {
                Nss = Pointload.Create((double)data["Nss"], Pointload.N), PhiNss = (double)data["PhiNss"],
                Vss = Pointload.Create((double)data["Vss"], Pointload.N), PhiVss = (double)data["PhiVss"],
                M0ss = PointMoment.Create((double)data["M0ss"], PointMoment.Nmm), PhiM0ss = (double)data["PhiM0ss"],
            };

            var proof = boltProof(values, EFixture.None, Fake.Of<IPositionBolt>());
            Assert.Equal(0.287356, proof.BetaN_ss, 6);
            Assert.Equal(0.663130, proof.BetaV_ss, 6);
            Assert.Equal(0.522315, proof.BetaNss2_BetaVss2, 6);
            Assert.Equal(21308.05, proof.Mss[PointMoment.Nmm], 2);
            Assert.Equal(0, proof.BetaV_ssM);
            Assert.True(proof.ValidationProof.IsSuccessful);

            var standOff = Fake.Of<IPositionBolt>(("IsStandOffFixing", true), ("LeverArm", mm("LeverArm", 50)), ("DegreeOfRestraint", 0.5));
            Assert.Equal(213.0805, boltProof(values, EFixture.TOS, standOff).VssM[Pointload.N], 4);
            Assert.Equal(31.2871, boltProof(values, EFixture.TOS, standOff).BetaV_ssM, 4);
            Assert.Equal(18.7723, boltProof(values, EFixture.FOS, standOff).BetaV_ssM, 4);
        }

        [Fact]
        public void EdgeDistanceRule_RefusesC12BelowTheShippedIccCMin()
        {
            // Shipped ICC profile 28/15: cmin 50 mm. c12 = 40 mm lies below it on the only rail,
            // so every rail is too close: an error. c12 = 50 mm passes.
            var cmin = (double)row(openConnection(), openConnection().getRailProfileQuery(EDesignCode.ICC, "28/15"))["RailProfileCMin"];
            var rail = Fake.Of<IRail>(("Properties", Fake.Of<IRailProperties>(("CMin", Linear.Create(cmin, Linear.mm)))));
            var provider = Fake.Of<IRailProvider>(("Rails", new[] { rail }));
            var services = Fake.Of<IServiceProvider>(("GetService", Fake.Of<IMeasurementService>(("MainLinearUnit", Linear.mm))));
            var rule = (IRailProviderValidationRule)Activator.CreateInstance(typeof(IRailProviderValidationRule).Assembly.GetType("VALDEZO.Validation.Rail.Rules.EdgeDistanceInLoadDirectionBottomRule", true), services);
            IPosition position(double c12) => Fake.Of<IPosition>(
                ("Common", Fake.Of<ICommon>(("DesignCode", EDesignCode.ICC))),
                ("Geometry", Fake.Of<IGeometry>(("EdgeC12", true), ("c12", mm("c12", c12)))));

            var message = rule.Validate(provider, position(40));
            Assert.Equal((int)EValidationMessageID.C12FloorBreak, message.ID);
            Assert.Equal(EValidationMessageType.Error, message.Type);
            Assert.Null(rule.Validate(provider, position(50)));
        }
    }
}
