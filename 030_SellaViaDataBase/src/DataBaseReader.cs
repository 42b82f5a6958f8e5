using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace SellaVia.DataBase
{
    
    /// <summary>
    /// Every call opens the connection if needed and closes it afterwards unless KeepOpen is set.
    /// Errors are written to the console and, unless ThrowException is set, swallowed so that a
    /// default result is returned.
    /// </summary>
    [Obsolete("IDataSourceReader verwenden")]
    public class DataBaseReader : IDataSourceReader, IDataSourceWriter, IDisposable
    {

        
        /// <summary>
        /// The provider is fixed by process bitness when the instance is created, by the same rule
        /// DataBaseProperties uses for ACCESS.
        /// </summary>
        private string connectionString0 = "Provider=" + 
            (Environment.Is64BitProcess ? "Microsoft.ACE.OLEDB.16.0;":"Microsoft.Jet.OLEDB.4.0;") +
            "Data Source=";
        private const string connectionString1 = ";";

        private bool keepOpen;
        private bool throwExceptions;
        private string path = "";
        private string exProperties = "";

        private DataBaseProperties properties;

        private OleDbConnection conn;

        /// <summary>
        /// Queriert Datenbankzugriff
        /// </summary>
        /// <param name="path">Dateipfad</param>
        /// <param name="exProperties">Optionale Properties</param>
        /// <param name="throwExceptions">Schalter ob ausgelöste Exeptions ausgenommen werden sollen</param>
        [Obsolete]
        public DataBaseReader(string path, string exProperties, bool throwExceptions)
        {
            // Only these obsolete constructors check the path themselves. The others leave that to
            // DataBaseProperties.
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }
            this.throwExceptions = throwExceptions;
            this.path = path;
            this.exProperties = exProperties;

            // The connection is only created here. The first read or write opens it.
            init();
        }

        [Obsolete]
        ///<summary>Queriert Datenbankzugriff</summary>
        ///<param name="path">Dateipfad</param>
        ///<param name="exProperties">Optionale Properties</param>
        public DataBaseReader(string path, string exProperties) : this(path, exProperties, false)
        {

        }
        ///<summary>Initialisiert den DatenbankReader für das 
        ///angegebene Datenbankformat</summary>
        /// <param name="dataSource">Path of the database file</param>
        /// <param name="type">Database type</param>
        public DataBaseReader(string dataSource, DataBaseTypes type)
        {
            init(dataSource, type);
        }
        ///<summary>Initialisiert den DatenbankReader für das 
        ///angegebene Datenbankformat mit Sicherheitseigenschaften</summary>
        /// <param name="dataSource">Path of the database file</param>
        /// <param name="type">Database type</param>
        /// <param name="securityInfo">security information for the database file</param>
        public DataBaseReader(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo)
        {
            init(dataSource, type, securityInfo);
        }
        ///<summary>Initialisiert den DatenbankReader für das 
        ///angegebene Datenbankformat mit Sicherheits- und Benutzereigenschaften</summary>
        /// <param name="dataSource">Path of the database file</param>
        /// <param name="type">Database type</param>
        /// <param name="securityInfo">security information for the database file</param>
        /// <param name="userinfo">user information for the database file</param>
        public DataBaseReader(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            init(dataSource, type, securityInfo, userinfo);
        }
        ///<summary>Initialisiert den DatenbankReader mit den angegebenen Datenbankeigenschaften</summary>
        /// <param name="properties">Database properties</param>
        public DataBaseReader(DataBaseProperties properties)
        {
            init(properties);
        }
        /// <summary>
        /// Offene Connections immer nach erfolgreicher Verbindung oder Execution schließen? (false) nicht schließen? (true)
        /// </summary>
        public bool KeepOpen { set => keepOpen = value; get => keepOpen; }
        /// <summary>
        /// Enables whether or not exceptions should be thrown or consumed.
        /// </summary>
        public bool ThrowException { set => throwExceptions = value; get => throwExceptions; }
        /// <summary>
        /// Liefert den Verbindungsstring aus Pfad und optionalen Properties.
        /// </summary>
        /// <returns>Verbindungsstring</returns>
        [Obsolete]
        public string getConnectionString()
        {
            // exProperties is appended verbatim. For example, path "db.mdb" and exProperties
            // "Mode=Read;" give "Provider=…;Data Source=db.mdb;Mode=Read;". A null or empty value
            // leaves the string ending after the source.
            return connectionString0 + path + connectionString1 + exProperties;
        }
        [Obsolete]
        private void init()
        {
            conn = new OleDbConnection(getConnectionString());
        }
        
        private void init(string dataSource, DataBaseTypes type)
        {
            properties = new DataBaseProperties(dataSource, type);
            conn = new OleDbConnection(properties.getConnectionString());
        }
        private void init(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo)
        {            
            properties = new DataBaseProperties(dataSource, type, securityInfo);
            conn = new OleDbConnection(properties.getConnectionString());
        }
        private void init(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            properties = new DataBaseProperties(dataSource, type, securityInfo, userinfo);
            conn = new OleDbConnection(properties.getConnectionString());
        }
        private void init(DataBaseProperties properties)
        {
            // A null properties object is rejected before any connection is built.
            if(properties == null)
            {
                throw new ArgumentException("Eigenschaften sind leer", nameof(properties));
            }
            this.properties = properties;
            conn = new OleDbConnection(properties.getConnectionString());
        }
        /// <summary>
        /// Closes the connection of the given reader.
        /// </summary>
        /// <param name="obj">Datenbankreader</param>
        /// <returns>false if obj is null, otherwise the result of Close()</returns>
        public static bool Close(DataBaseReader obj)
        {
            // A null reader yields false instead of throwing.
            if (obj == null)
            {
                return false;
            }
            else
            {
                return obj.Close();
            }
        }
        /// <summary>
        /// Methode beendet die Datenbankverbindung und gibt den Reader frei...
        /// </summary>
        /// <param name="obj">DBReader</param>
        public static void Destroy(DataBaseReader obj)
        {
            Close(obj);
            obj = null;
        }
        /// <summary>
        /// Closes the connection, same as Close().
        /// </summary>
        public void Dispose()
        {
            // Dispose only closes the connection, so a later call on this instance opens it again.
            Close();
        }
        /// <summary>
        /// Fragt Daten aus der Datenbank ab und gibt ein DataSet zurück.
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns>DataSet</returns>
        public DataSet readDataSet(string sql)
        {
            DataSet ret = new DataSet();

            try
            {
                // Opening only when not already open lets KeepOpen reuse one connection across
                // calls.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand command = new OleDbCommand(sql, conn);
                OleDbDataAdapter adapter = new OleDbDataAdapter
                {
                    SelectCommand = command
                };
                adapter.Fill(ret);
            }
            catch (Exception ex)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", ex);
                // Without ThrowException the caller gets an empty DataSet and no sign of the
                // failure beyond the console output.
                if(throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                // The finally block also runs on a rethrow, so the connection is closed on every
                // exit unless KeepOpen is set.
                if (!keepOpen)
                {
                    conn.Close();
                }
            }

            return ret;
        }
        /// <summary>
        /// Fragt Daten aus der Datenbank ab und gibt ein DataSet zurück.
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <param name="table">Datentabelle</param>
        /// <returns>DataSet</returns>
        public DataSet readDataSet(string sql, string table)
        {
            DataSet ret = new DataSet();

            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand command = new OleDbCommand(sql, conn);
                OleDbDataAdapter adapter = new OleDbDataAdapter
                {
                    SelectCommand = command
                };
                // Naming the table lets readDataTable find it by that name.
                adapter.Fill(ret, table);
            }
            catch (Exception ex)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", ex);
                if (throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                if (!keepOpen)
                {
                    conn.Close();
                }
            }

            return ret;
        }
        /// <summary>
        /// Fragt Datensatz-ID aus der Datenbank ab und gibt diese zurück. 
        /// Tabelle und Bedingung sind im allgemeinen sprachiche SQL-Stil anzugeben.
        /// Das gelieferte Ergebnis ist 0, falls der Datensatz nicht gefunden wurde.
        /// </summary>
        /// <param name="table">Tabelle</param>
        /// <param name="where">Bedingung</param>
        /// <returns>ID</returns>
        public int readID(string table, string where)
        {
            // Table and condition are inserted into the SQL text as given. The selected column is
            // always ID.
            string sql = "SELECT ID FROM " + table + " WHERE " + where;

            // 0 stays the result when no row matches or an error is swallowed.
            int ret = 0;

            OleDbDataReader reader = null;

            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                OleDbCommand command = new OleDbCommand(sql, conn);

                reader = command.ExecuteReader();

                // Only the first column of the first row is read. Further rows are ignored.
                if (reader.Read() && reader[0] != null)
                {
                    ret = Convert.ToInt32(reader[0]);
                }
            }
            catch (Exception ex)
            {
                Console.Write("DataBaseReader:readID:\t{0}\n", ex);
                if (throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                // The reader is closed before the connection. It is still null if opening or
                // executing failed.
                if(reader != null)
                {
                    reader.Close();
                }

                if (!keepOpen)
                {
                    conn.Close();
                }
            }

            return ret;
        }
        /// <summary>
        /// Fragt die Datenbank ab. Iterativ.
        /// </summary>
        /// <param name="cmd">OleDb-Command</param>
        /// <param name="table">Tabelle</param>
        /// <returns>DataSet</returns>
        public DataSet readDataSet(OleDbCommand cmd, string table)
        {
            DataSet ret = new DataSet();

            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // The caller's command is rebound to this connection, replacing whatever
                // connection it had.
                cmd.Connection = conn;

                OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
                adapter.Fill(ret, table);
            }
            catch (Exception ex)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", ex);
                if (throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                if (!keepOpen)
                {
                    conn.Close();
                }
            }

            return ret;
        }
        /// <summary>
        /// Fragt die Datanbank ab
        /// </summary>
        /// <param name="sql">SQL-String</param>
        /// <param name="tableName">Name der zurückgelieferten Tabelle</param>
        /// <returns>DataTable</returns>
        public DataTable readDataTable(string sql, string tableName)
        {
            DataSet ds = readDataSet(sql, tableName);

            // The table is missing when the query failed and the error was swallowed, so null is
            // returned then.
            if(ds != null && ds.Tables.Contains(tableName))
            {
                return ds.Tables[tableName];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fragt die Datenbank ab. Iterativ.
        /// </summary>
        /// <param name="command">OleDB-SQL-Command</param>
        /// <param name="tableName">Resultat-Tabellenname</param>
        /// <returns>DataTable</returns>
        public DataTable readDataTable(OleDbCommand command, string tableName)
        {
            DataSet ds = readDataSet(command, tableName);

            if (ds != null && ds.Tables.Contains(tableName))
            {
                return ds.Tables[tableName];
            }
            else
            {
                return null;
            }
        }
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
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                OleDbCommand command = conn.CreateCommand();
                commandSetupCallback(command);
                // With KeepOpen off, closing the returned reader also closes the connection, so
                // the caller must close the reader.
                ret = command.ExecuteReader(keepOpen ? CommandBehavior.Default : CommandBehavior.CloseConnection);
            }
            catch(Exception ex)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", ex);
                if (throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                // The connection is closed here only if no reader was handed out. Otherwise
                // closing would cut off the reader.
                if (!keepOpen && ret == null)
                {
                    conn.Close();
                }
            }

            // This is null when an error was swallowed, so callers must check it before reading.
            return ret;
        }
        /// <summary>
        /// Method executes an update, insert, or delete SQL-Command.
        /// </summary>
        /// <param name="sql">SQL-Command</param>
        /// <returns>positive integer for number of rows affected</returns>
        public int execute(string sql)
        {
            // -1 marks a swallowed error. ExecuteNonQuery also returns -1 for statements that are
            // not UPDATE, INSERT or DELETE.
            int ret = -1;
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                ret = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.Write("DataBaseReader:execute:\t{0}\n", ex);
                if (throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                if (!keepOpen)
                {
                    conn.Close();
                }
            }
            return ret;
        }
        /// <summary>
        /// Method executes an update, insert, or delete SQL-Command.
        /// </summary>
        /// <param name="command">SQL-Command</param>
        /// <returns>positive integer for number of rows affected, error code otherwise</returns>
        public int Execute(string command)
        {
            return Execute(delegate(IDbCommand cmd) {
                cmd.CommandText = command;
            });
        }
        /// <summary>
        /// Method executes an update, insert, or delete SQL-Command.
        /// </summary>
        /// <param name="commandSetupCallback">Delegate for command setup</param>
        /// <returns>a positive integer for the number of rows affected, error code otherwise</returns>
        public int Execute(Action<IDbCommand> commandSetupCallback)
        {
            int ret = -1;
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                OleDbCommand command = conn.CreateCommand();
                // There is no null check on the callback. A null callback fails inside the try and
                // is swallowed like any other error unless ThrowException is set.
                commandSetupCallback(command);
                ret = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.Write("DataBaseReader:execute:\t{0}\n", ex);
                if (throwExceptions)
                {
                    throw;
                }
            }
            finally
            {
                if (!keepOpen)
                {
                    conn.Close();
                }
            }
            return ret;
        }
        /// <summary>
        /// With this Method a established database connection will be closed.
        /// Don't call it and call Destroy(DataBaseReader obj) instead...
        /// </summary>
        /// <returns>TRUE if the connection was open and has been closed</returns>
        public bool Close()
        {
            // This is true only when the state is exactly Open. An already closed connection
            // returns false and is left alone.
            bool ret = conn.State == ConnectionState.Open;

            if (ret)
            {
                conn.Close();
            }
            return ret;
        }
    }
}
