using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Xunit;

namespace VALDEZO.Tests.Database
{
    /// <summary>
    /// The database the build ships (VALDEZO.DB.mdb) answers the saved queries as 030's
    /// DataBaseReader.readDataTable runs them: a StoredProcedure command filled into a DataTable.
    /// </summary>
    public class ShippedDatabaseTests
    {
        private static DataTable readDataTable(string query, params object[] values)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "VALDEZO.DB.mdb");
            using (var connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.16.0;Data Source=" + path + ";Jet OLEDB:Database Password=;"))
            {
                var command = new OleDbCommand(query) { CommandType = CommandType.StoredProcedure, Connection = connection };
                foreach (var value in values)
                    command.Parameters.AddWithValue("@p", value);
                var set = new DataSet();
                connection.Open();
                new OleDbDataAdapter(command).Fill(set, "table");
                return set.Tables["table"];
            }
        }

        [Fact]
        public void DesignCodesAndRailProfilesOfOneCode()
        {
            var codes = readDataTable("qryDesignCodes").Rows.Cast<DataRow>().ToList();
            // ETA-D, DIBt, ICC, EOTA, EOTA-AUS, read with the casts of the design code factory.
            Assert.Equal(new[] { 1, 2, 3, 5, 7 }, codes.Select(row => (int)row["ID"]));
            Assert.All(codes, row => Assert.True((bool)row["Enabled"]));

            // EOTA, smooth profiles, internal ones hidden.
            var profiles = readDataTable("qryRailProfilesByProfileTypeAndDesignCode", 5, 1, false);
            Assert.Equal(new[] { "28/15" }, profiles.Rows.Cast<DataRow>().Select(row => (string)row["ProfileName"]));
            var withInternal = readDataTable("qryRailProfilesByProfileTypeAndDesignCode", 5, 2, true);
            Assert.Equal(new[] { "38/17", "38/17 INT" }, withInternal.Rows.Cast<DataRow>().Select(row => (string)row["ProfileName"]));
        }

        [Fact]
        public void UnknownProfileGivesNoRow()
        {
            Assert.Empty(readDataTable("qryRailProfileByProfileNameAndDesignCode", "99/99", 5, true).Rows);
            Assert.Single(readDataTable("qryRailProfileByProfileNameAndDesignCode", "28/15", 5, true).Rows);
        }
    }
}
