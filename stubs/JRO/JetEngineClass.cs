// Stand-in for JRO (Microsoft Jet and Replication Objects, a COM library, not served): the
// JetEngine's CompactDatabase as 030's AccessDataBaseCompress calls it. The program's database is
// an SQLite file here, so compacting writes a vacuumed copy of the source file to the destination.
namespace JRO
{
    using System.Data.Common;
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// The Jet engine object.
    /// </summary>
    public class JetEngineClass
    {
        /// <summary>
        /// Writes a compacted copy of the database named by <paramref name="sourceConnection"/>'s
        /// "Data Source" to the file named by <paramref name="destConnection"/>'s "Data Source".
        /// The destination must not exist; the source is left as it is.
        /// </summary>
        public void CompactDatabase(string sourceConnection, string destConnection)
        {
            var source = new SqliteConnectionStringBuilder
            {
                DataSource = DataSource(sourceConnection),
                Mode = SqliteOpenMode.ReadOnly,
                Pooling = false
            };

            using (var connection = new SqliteConnection(source.ToString()))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "VACUUM INTO $destination";
                command.Parameters.AddWithValue("$destination", DataSource(destConnection));
                command.ExecuteNonQuery();
            }
        }

        private static string DataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return (string)builder["Data Source"];
        }
    }
}
