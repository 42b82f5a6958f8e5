/*
 * Adds execution to IDataBaseCommandProvider: raw SQL text, or a command built by that provider,
 * is read into a DataTable named by tableName.
 */
using System.Data;
using System.Data.OleDb;

namespace VALDEZO.Contracts
{
    public interface IDataBaseConnection : IDataBaseCommandProvider
    {
        DataTable readDataTable(string sql, string tableName);
        DataTable  readDataTable(OleDbCommand command, string tableName);
        
    }
}
