using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace VALDEZO.Database
{
    /// <summary>
    /// Build tool: runs an SQL script into a new SQLite database file.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Arguments: the script, the database file to write (replaced if it exists).
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: VALDEZO.Database <script.sql> <database file>");
                return 1;
            }
            if (File.Exists(args[1]))
            {
                File.Delete(args[1]);
            }
            var builder = new SqliteConnectionStringBuilder { DataSource = args[1], Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false };
            using (var connection = new SqliteConnection(builder.ToString()))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = File.ReadAllText(args[0]);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            return 0;
        }
    }
}
