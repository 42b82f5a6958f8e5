using System;
using System.Data;

namespace SellaVia.DataBase
{

    /// <summary>
    /// These switches are shared by readers and writers. KeepOpen false means each call closes the
    /// connection when done. ThrowException false means errors are swallowed and a default result
    /// is returned.
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Offene Connections immer nach erfolgreicher Verbindung oder Execution schließen? (false) nicht schließen? (true)
        /// </summary>
        bool KeepOpen { get; set; }
        /// <summary>
        /// Enables whether or not exceptions should be thrown or consumed.
        /// </summary>
        bool ThrowException { get; set; }
    }

    /// <summary>
    /// In the implementations here, Execute returns -1 for a swallowed error.
    /// </summary>
    public interface IDataSourceWriter : IDataSource
    {
        /// <summary>
        /// Method executes an update, insert, or delete SQL-Command.
        /// </summary>
        /// <param name="command">SQL-Command</param>
        /// <returns>positive integer for number of rows affected, error code otherwise</returns>
        int Execute(string command);
        /// <summary>
        /// Method executes an update, insert, or delete SQL-Command.
        /// </summary>
        /// <param name="commandSetupCallback">Delegate for command setup</param>
        /// <returns>a positive integer for the number of rows affected, error code otherwise</returns>
        int Execute(Action<IDbCommand> commandSetupCallback);

        /// <summary>
        /// DbDataSourceController throws NotSupportedException here. Only DataBaseReader implements
        /// it.
        /// </summary>
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceWriter abgeschlossen ist")]
        int execute(string sql);
    }

    /// <summary>
    /// Query returns null for a swallowed error, so callers must check the result.
    /// </summary>
    public interface IDataSourceReader : IDataSource
    {
        /// <summary>
        /// Creates an IDataReader by calling the 'CreateCommand()' method on the
        /// connection and setting the SQL-Command property to the specified query string.
        /// </summary>
        /// <param name="query">SQL-Command for the IDataReader</param>
        /// <returns>A new IDataReader object</returns>
        IDataReader Query(string query);
        /// <summary>
        /// Creates an IDataReader by calling the 'CreateCommand()' method on the
        /// connection and invoking the specified delegate.
        /// </summary>
        /// <param name = "commandSetupCallback">Delegate for command setup.</param>
        /// <returns>A new IDataReader object.</returns>
        IDataReader Query(Action<IDbCommand> commandSetupCallback);

        /// <summary>
        /// These DataSet members are implemented only by DataBaseReader. DbDataSourceController
        /// throws NotSupportedException for all of them.
        /// </summary>
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataSet readDataSet(string sql);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataSet readDataSet(string sql, string table);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataSet readDataSet(System.Data.OleDb.OleDbCommand cmd, string table);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataTable readDataTable(string sql, string tableName);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataTable readDataTable(System.Data.OleDb.OleDbCommand command, string tableName);
    }
}
