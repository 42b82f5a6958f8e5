using System;
using System.Data;

namespace SellaVia.DataBase
{
    /// <summary>
    /// Wraps around an IDbConnection to create a data source.
    /// </summary>
    /// <remarks>This class is disposable. Users are expected to dispose of this instance and not
    /// the underlying connection.</remarks>
    public class DbDataSource : IDbConnection, IDataSource
    {
        /// <summary>
        /// The provided connection
        /// </summary>
        private readonly IDbConnection m_connection;

        /// <summary>
        /// Creates a new DbDataSource by enclosing the specified connection.
        /// </summary>
        /// <param name="connection">IDbConnection to enclose.</param>
        /// <exception cref="ArgumentNullException">connection is null.</exception>
        public DbDataSource(IDbConnection connection)
        {
            if(connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            m_connection = connection;
        }

        public string ConnectionString { get => m_connection.ConnectionString; set => m_connection.ConnectionString = value; }

        public ConnectionState State => m_connection.State;

        public int ConnectionTimeout => m_connection.ConnectionTimeout;

        public string Database => m_connection.Database;

        /// <summary>
        /// KeepOpen is only stored here. DbDataSourceController reads it to decide when to close.
        /// </summary>
        public bool KeepOpen { get; set; }

        public bool ThrowException { get; set; }

        /// <summary>
        /// Dispose passes through to the wrapped connection. Callers should dispose this wrapper,
        /// not the connection.
        /// </summary>
        public void Dispose()
        {
            m_connection.Dispose();
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return m_connection.BeginTransaction(il);    
        }

        public IDbTransaction BeginTransaction() 
        {
            return m_connection.BeginTransaction();
        }

        public void ChangeDatabase(string databaseName)
        {
            // cross platform unsupported
            m_connection.CreateCommand();
        }

        public void Close()
        {
            if (IsOpen())
            {
                m_connection.Close();
            }
        }

        public IDbCommand CreateCommand()
        {
            return m_connection.CreateCommand();
        }

        public void Open()
        {
            // With ThrowException false a failed open is silent. The connection stays closed and
            // the error surfaces when a command runs.
            try
            {
                if (!IsOpen())
                {
                    m_connection.Open();
                }
            }
            catch(Exception)
            {
                if(ThrowException)
                {
                    throw;
                }
            }
        }

        public bool IsOpen()
        {
            // The whole state is compared, so only exactly Open counts. Close and Open skip work
            // based on this.
            return Equals(State, ConnectionState.Open);
        }
    }
}
