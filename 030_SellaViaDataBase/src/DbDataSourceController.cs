using System;
using System.Data;

namespace SellaVia.DataBase
{

    /// <summary>
    /// Class provides unification of IDbConnection and IDbCommand to allow for simple and adaptable usage.
    /// </summary>
    /// <remarks>This class is disposable. Users are expected to dispose of this instance and not
    /// the underlying components.</remarks>
    public class DbDataSourceController
        : IDataSource
        , IDataSourceReader
        , IDataSourceWriter
    {
        /// <summary>
        /// The provided source
        /// </summary>
        private readonly DbDataSource m_source;

        /// <summary>
        /// Creates a new DbDataSourceController utilizing the provided source.
        /// </summary>
        /// <param name="source">IDbConnection to enclose.</param>
        /// <exception cref="ArgumentNullException">source is null.</exception>
        public DbDataSourceController(DbDataSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            m_source = source;
        }

        /// <summary>
        /// Both switches live on the DbDataSource, so every controller over the same source shares
        /// them.
        /// </summary>
        public bool KeepOpen { get => m_source.KeepOpen; set => m_source.KeepOpen = value; }

        public bool ThrowException { get => m_source.ThrowException; set => m_source.ThrowException = value; }

        /// <summary>
        /// Creates an IDataReader by calling the 'CreateCommand()' method on the
        /// connection and setting the SQL-Command property to the specified query string.
        /// </summary>
        /// <param name="query">SQL-Command for the IDataReader</param>
        /// <returns>A new IDataReader object</returns>
        public IDataReader Query(string query)
        {
            return Query(delegate (IDbCommand cmd)
            {
                cmd.CommandText = query;
            });
        }

        /// <summary>
        /// Creates an IDataReader by calling the 'CreateCommand()' method on the
        /// connection and invoking the specified delegate.
        /// </summary>
        /// <param name = "commandSetupCallback">Delegate for command setup.</param>
        /// <returns>A new IDataReader object.</returns>
        public IDataReader Query(Action<IDbCommand> commandSetupCallback)
        {
            if (commandSetupCallback == null)
            {
                throw new ArgumentNullException(nameof(commandSetupCallback));
            }

            IDataReader ret = null;

            try
            {
                // Open swallows its own failure when ThrowException is false. The command then
                // fails on the closed connection and is handled by this catch.
                m_source.Open();
                var command = m_source.CreateCommand();
                commandSetupCallback(command);
                // With KeepOpen off, closing the returned reader closes the connection, so the
                // caller must close the reader.
                ret = command.ExecuteReader(KeepOpen ? CommandBehavior.Default : CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                // Unlike DataBaseReader, errors are not logged. With ThrowException false the
                // caller only sees a null reader.
                if(ThrowException)
                {
                    throw;
                }
            }
            finally
            {
                // Closing here only when no reader was handed out keeps a returned reader usable.
                if (!KeepOpen && ret == null)
                {
                    m_source.Close();
                }
            }

            return ret;
        }

        public DataSet readDataSet(string sql)
        {
            // Only Query and Execute are supported. The DataSet members always throw
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public DataSet readDataSet(string sql, string table)
        {
            throw new NotSupportedException();
        }

        public DataSet readDataSet(System.Data.OleDb.OleDbCommand cmd, string table)
        {
            throw new NotSupportedException();
        }

        public DataTable readDataTable(string sql, string tableName)
        {
            throw new NotSupportedException();
        }

        public DataTable readDataTable(System.Data.OleDb.OleDbCommand command, string tableName)
        {
            throw new NotSupportedException();
        }

        public int execute(string sql)
        {
            throw new NotSupportedException();
        }

        public int Execute(string command)
        {
            return Execute(delegate (IDbCommand cmd) {
                cmd.CommandText = command;
            });
        }

        public int Execute(Action<IDbCommand> commandSetupCallback)
        {
            // -1 is returned for a swallowed error.
            int ret = -1;
            try
            {
                m_source.Open();
                var command = m_source.CreateCommand();
                // A null callback is not rejected up front. It fails inside the try and is
                // swallowed unless ThrowException is set.
                commandSetupCallback(command);
                ret = command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                if (ThrowException)
                {
                    throw;
                }
            }
            finally
            {
                if (!KeepOpen)
                {
                    m_source.Close();
                }
            }
            return ret;
        }
    }

}
