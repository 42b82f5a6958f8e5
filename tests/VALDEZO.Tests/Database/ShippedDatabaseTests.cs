using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SellaVia.DataBase;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Data;
using VALDEZO.Data.Elements.Anchors.Geometrie;
using VALDEZO.Data.Elements.Bolts.Geometrie;
using VALDEZO.Data.Elements.Bolts.Values;
using Xunit;
using AnchorProfile = VALDEZO.Data.Elements.Anchors.Profile;

namespace VALDEZO.Tests.Database
{
    /// <summary>
    /// The database the build ships (VALDEZO.DB.mdb) read as 027's DataBaseService reads it: its
    /// DataBaseConnection (030's DataBaseReader with 027's saved-query commands) and its repositories,
    /// which map the rows through 035's mappers into 014's elements. DataBaseService itself reads
    /// ProgramProperties, whose static constructor needs WPF (Keyboard), so the connection is built
    /// here the way the service builds it, on the database file in the output folder.
    /// </summary>
    public class ShippedDatabaseTests
    {
        private static readonly string s_path = Path.Combine(AppContext.BaseDirectory, "VALDEZO.DB.mdb");

        private bool m_showInternal;

        /// <summary>
        /// 027's classes are internal; their public interfaces are used once they are built.
        /// </summary>
        private static T create<T>(string typeName, params object[] args)
        {
            return (T)Activator.CreateInstance(typeof(VarNameWrapper).Assembly.GetType(typeName, true), args);
        }

        private IDataBaseConnection openConnection()
        {
            var connection = create<DataBaseReader>("VALDEZO.Data.DataBaseConnection", s_path, DataBaseTypes.ACCESS,
                DataBaseSecurityLevel.TRUST, new UserInfo("Admin", string.Empty), (Func<bool>)(() => m_showInternal));
            connection.KeepOpen = true;
            connection.ThrowException = true;
            return (IDataBaseConnection)connection;
        }

        private static List<DataRow> rows(IDataBaseConnection connection, System.Data.OleDb.OleDbCommand command)
        {
            return connection.readDataTable(command, "table").Rows.Cast<DataRow>().ToList();
        }

        [Fact]
        public void DesignCodesRailProfilesAndOneFullRailMapToElements()
        {
            var connection = openConnection();

            // The design codes, read with the casts of the design code factory.
            var codes = rows(connection, connection.getDesignCodeQuery()).Select(row => (EDesignCode)(int)row["ID"]);
            Assert.Equal(new[] { EDesignCode.ETAD, EDesignCode.DiBt, EDesignCode.ICC, EDesignCode.EOTA, EDesignCode.EOTAAUS }, codes);

            // The toothed profiles of EOTA; the internal one only while the service shows internal rails.
            Assert.Equal(new[] { "38/17" }, rows(connection, connection.getRailProfileQuery(EDesignCode.EOTA, ERailProfileType.Toothed))
                                                .Select(row => (string)row["ProfileName"]));
            m_showInternal = true;
            Assert.Equal(new[] { "38/17", "38/17 INT" }, rows(connection, connection.getRailProfileQuery(EDesignCode.EOTA, ERailProfileType.Toothed))
                                                            .Select(row => (string)row["ProfileName"]));

            // One full rail: EOTA 28/15, cold rolled, smooth, 300 mm, galvanized.
            var rail = Assert.Single(rows(connection, connection.getFullRailQuery(EDesignCode.EOTA, "28/15", ERolledType.Cold,
                                                                                 ERailProfileType.Smooth, 300, false, ERailMaterial.fv)));
            Assert.Equal(3, (int)rail["RailProfileNa"]);

            // Its anchor, found as the rail factory finds it, mapped into 014's elements.
            var anchors = create<IDataElementFilter<IAnchorProperties>>("VALDEZO.Data.Repositories.Anchors.LazyProperties", connection);
            var anchor = anchors.FindById((int)rail["AnchorProfileId"]);
            Assert.Equal(50, anchor.Smin[Linear.mm], 9);
            Assert.Equal(200, anchor.Smax[Linear.mm], 9);
            Assert.Equal(113.1, anchor.Aa[Surface.mm2], 6);
            Assert.Equal(400, anchor.Fuk[Distributedload.N_mm2], 6);
            var profile = Assert.IsType<AnchorProfile>(anchor.Profile);
            Assert.Equal(("A 28/15", EDesignCode.EOTA, EAnchorType.B6), (profile.Name, profile.DesignCode, profile.AnchorType));
            var geometry = Assert.IsType<GeometryB6>(anchor.Geometry);
            Assert.Equal(new[] { 4.0, 12.0, 60.0, 6.0, 2.0, 64.0 },
                         new[] { geometry.HeadHeight, geometry.HeadWidth, geometry.ShaftHeight, geometry.ShaftDiameter, geometry.HeadJunctionHeight, geometry.AnchorHeight }
                             .Select(length => Math.Round(length[Linear.mm], 9)));
            Assert.IsType<GeometryI>(anchors.FindById(52).Geometry);

            // The bolts of the rail's profile: ETA-D bolts carry their resistances, EOTA's only class and material.
            var bolts = create<IBoltFilter>("VALDEZO.Data.Repositories.Bolts.LazyBolts", connection);
            var bolt = Assert.Single(bolts.Filter(EDesignCode.ETAD, "28/15", EBoltStrengthClass.BSC4_6), b => b.Name == "HS 28/15 M10 x 30");
            Assert.Equal(10, Assert.IsType<Geometry1>(bolt.Geometry).Diameter[Linear.mm], 9);
            var values = Assert.IsType<BoltValuesEta>(bolt.Values);
            Assert.Equal((EBoltMaterial.GV, 23.2, 11.6, 2.0), (values.Material, Math.Round(values.NRkss[Pointload.kN], 9), Math.Round(values.VRkss[Pointload.kN], 9), values.GammaNMss));
            Assert.All(bolts.Filter(EDesignCode.EOTA, "28/15"), b => Assert.IsType<BoltValues>(b.Values));
        }

        [Fact]
        public void BoltsOfAProfile_KeepEveryDiameter()
        {
            // 008's bolt factory cuts the length from a name at " x" ("HS 38/17 M16 x 60" gives
            // "HS 38/17 M16"), then adds coating and class; bolts of the same name count once.
            var factory = (IBoltFactory)Activator.CreateInstance(typeof(VALDEZO.Project.FactoryServiceFactory).Assembly.GetType("VALDEZO.Project.BoltFactory", true),
                                                                 Services.Fake.Of<IApplicationService>());
            var rail = Services.Fake.Of<IRail>(new Dictionary<string, object> { { "Profile", Services.Fake.Of<IRailProfile>(new Dictionary<string, object> { { "Name", "38/17" } }) } });
            Assert.Equal(new[] { "HS 38/17 M12 FV/GV-S 4.6", "HS 38/17 M12 FV/GV-S 8.8", "HS 38/17 M16 FV/GV-S 4.6", "HS 38/17 M16 FV/GV-S 8.8" },
                         factory.createBolts(openConnection(), EDesignCode.EOTA, rail, EBoltMaterial.GV, null).Select(bolt => bolt.Name));
        }

        [Fact]
        public void UnknownProfileGivesNoRow()
        {
            var connection = openConnection();
            Assert.Empty(rows(connection, connection.getRailProfileQuery(EDesignCode.EOTA, "99/99")));
            Assert.Empty(rows(connection, connection.getFullRailQuery(EDesignCode.EOTA, "99/99", 300, ERailMaterial.fv)));
            Assert.Single(rows(connection, connection.getRailProfileQuery(EDesignCode.EOTA, "28/15")));
        }
    }
}
