// Stands in for the OleDb/Jet engine (System.Data.OleDb): the Access file is an SQLite file opened through Microsoft.Data.Sqlite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Connection to the database file that "Data Source=" names; Provider and the Jet security
    /// keys are accepted and not used.
    /// </summary>
    public sealed class OleDbConnection : DbConnection
    {
        private string m_connectionString = string.Empty;
        private SqliteConnection m_connection;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get => m_connectionString;
            set => m_connectionString = value ?? string.Empty;
        }

        /// <summary>
        /// The file named by "Data Source=".
        /// </summary>
        public override string DataSource
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = m_connectionString };
                return builder.TryGetValue("Data Source", out object value) ? value.ToString() : string.Empty;
            }
        }

        public string Provider
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = m_connectionString };
                return builder.TryGetValue("Provider", out object value) ? value.ToString() : string.Empty;
            }
        }

        public override string Database => string.Empty;

        public override string ServerVersion => m_connection?.ServerVersion ?? string.Empty;

        public override ConnectionState State => m_connection?.State ?? ConnectionState.Closed;

        /// <summary>
        /// The open SQLite connection the commands run on.
        /// </summary>
        internal SqliteConnection SqliteConnection => m_connection;

        /// <summary>
        /// Opens the existing file; a missing file fails as it does with Jet. No pooling, so the
        /// file is free once the connection is closed.
        /// </summary>
        public override void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = DataSource,
                Mode = SqliteOpenMode.ReadWrite,
                Pooling = false,
            };
            m_connection = new SqliteConnection(builder.ToString());
            m_connection.Open();
        }

        public override void Close()
        {
            m_connection?.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return m_connection.BeginTransaction(isolationLevel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_connection?.Dispose();
                m_connection = null;
            }
            base.Dispose(disposing);
        }
    }
}
