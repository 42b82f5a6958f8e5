// Stands in for the OleDb/Jet engine (System.Data.OleDb): runs SQL text, or an Access saved query kept in the table SavedQueries, on SQLite.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// SQL command. As a StoredProcedure its text is the name of a saved query, whose SQL is read
    /// from the table SavedQueries (QueryName, QuerySql). As with Jet, the parameters are bound by
    /// position: the n-th parameter gives its value to the n-th parameter name of the SQL, counted
    /// in order of first appearance.
    /// </summary>
    public sealed class OleDbCommand : DbCommand
    {
        /// <summary>
        /// Parameter names (@x, :x, $x), skipping string literals, quoted names and comments.
        /// </summary>
        private static readonly Regex s_parameterName = new Regex(@"'(?:[^']|'')*'|""(?:[^""]|"""")*""|--[^\n]*|[@:$][A-Za-z_]\w*");

        private string m_commandText = string.Empty;
        private OleDbConnection m_connection;
        private readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public override string CommandText
        {
            get => m_commandText;
            set => m_commandText = value ?? string.Empty;
        }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        [DefaultValue(null)]
        public new OleDbConnection Connection
        {
            get => m_connection;
            set => m_connection = value;
        }

        protected override DbConnection DbConnection
        {
            get => m_connection;
            set => m_connection = (OleDbConnection)value;
        }

        public new OleDbParameterCollection Parameters => m_parameters;

        protected override DbParameterCollection DbParameterCollection => m_parameters;

        protected override DbTransaction DbTransaction { get; set; }

        public override bool DesignTimeVisible { get; set; } = true;

        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(createCommand().ExecuteReader(behavior));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            using (var command = createCommand())
            {
                return command.ExecuteNonQuery();
            }
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        public override void Prepare()
        {
        }

        public override void Cancel()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        /// <summary>
        /// The SQLite command for this command's SQL with its parameters bound in order.
        /// </summary>
        private SqliteCommand createCommand()
        {
            if (m_connection == null || m_connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            }
            var sql = CommandType == CommandType.StoredProcedure ? savedQuery(CommandText) : CommandText;

            var command = m_connection.SqliteConnection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = DbTransaction as SqliteTransaction;

            var names = s_parameterName.Matches(sql).Select(m => m.Value)
                                       .Where(v => v[0] == '@' || v[0] == ':' || v[0] == '$')
                                       .Distinct(StringComparer.OrdinalIgnoreCase)
                                       .ToList();
            var parameters = m_parameters.Items.ToList();
            if (parameters.Count < names.Count)
            {
                throw new InvalidOperationException("No value given for one or more required parameters.");
            }
            for (int i = 0; i < names.Count; i++)
            {
                command.Parameters.AddWithValue(names[i], toDbValue(parameters[i].Value));
            }
            return command;
        }

        /// <summary>
        /// SQL of the saved query with the given name.
        /// </summary>
        private string savedQuery(string name)
        {
            using (var command = m_connection.SqliteConnection.CreateCommand())
            {
                command.CommandText = "SELECT QuerySql FROM SavedQueries WHERE QueryName = @name";
                command.Parameters.AddWithValue("@name", name);
                var sql = command.ExecuteScalar() as string;
                if (sql == null)
                {
                    throw new InvalidOperationException("The database engine cannot find the input table or query '" + name + "'.");
                }
                return sql;
            }
        }

        /// <summary>
        /// Enums are bound as their number, null as NULL.
        /// </summary>
        private static object toDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value);
            }
            return value;
        }
    }
}
