// Stands in for the OleDb/Jet engine (System.Data.OleDb): reads SQLite rows with the .NET types Jet gives for Access columns.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Forward-only reader. Values come as Jet gives them for the column's declared Access type:
    /// Yes/No as bool, Long Integer as int, Double as double, Text and Memo as string; a computed
    /// column keeps its SQLite type, whole numbers as int.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader m_reader;
        private readonly Type[] m_fieldTypes;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            m_reader = reader;
            m_fieldTypes = new Type[reader.FieldCount];
            for (int i = 0; i < m_fieldTypes.Length; i++)
            {
                m_fieldTypes[i] = fieldType(reader.GetDataTypeName(i), reader.GetFieldType(i));
            }
        }

        /// <summary>
        /// The .NET type of a column from its declared type, or from its SQLite type.
        /// </summary>
        private static Type fieldType(string declaredType, Type sqliteType)
        {
            var name = (declaredType ?? string.Empty).ToUpperInvariant();
            if (name.Contains("BOOL") || name.Contains("BIT") || name.Contains("YESNO"))
                return typeof(bool);
            if (name.Contains("INT") || name.Contains("LONG") || name.Contains("COUNTER"))
                return typeof(int);
            if (name.Contains("DOUB") || name.Contains("REAL") || name.Contains("FLOA") || name.Contains("NUMERIC") || name.Contains("DECIMAL") || name.Contains("CURRENCY"))
                return typeof(double);
            if (name.Contains("CHAR") || name.Contains("TEXT") || name.Contains("MEMO") || name.Contains("CLOB"))
                return typeof(string);
            if (name.Contains("DATE") || name.Contains("TIME"))
                return typeof(DateTime);
            if (sqliteType == typeof(long))
                return typeof(int);
            return sqliteType;
        }

        public override int FieldCount => m_reader.FieldCount;

        public override bool HasRows => m_reader.HasRows;

        public override bool IsClosed => m_reader.IsClosed;

        public override int RecordsAffected => m_reader.RecordsAffected;

        public override int Depth => 0;

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read() => m_reader.Read();

        public override bool NextResult() => m_reader.NextResult();

        public override void Close() => m_reader.Close();

        public override string GetName(int ordinal) => m_reader.GetName(ordinal);

        /// <summary>
        /// Column names match regardless of case, as with Jet.
        /// </summary>
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
            {
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        public override Type GetFieldType(int ordinal) => m_fieldTypes[ordinal];

        /// <summary>
        /// Gives the .NET type name, such as Int32 or String, where the OleDb reader gives the OLE
        /// DB type name, such as DBTYPE_I4.
        /// </summary>
        public override string GetDataTypeName(int ordinal) => m_fieldTypes[ordinal].Name;

        public override object GetValue(int ordinal)
        {
            var value = m_reader.GetValue(ordinal);
            if (value == DBNull.Value || value.GetType() == m_fieldTypes[ordinal])
            {
                return value;
            }
            return Convert.ChangeType(value, m_fieldTypes[ordinal], CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override bool IsDBNull(int ordinal) => m_reader.IsDBNull(ordinal);

        /// <summary>
        /// The typed getters convert whatever GetValue gives, so GetDouble on an int column returns
        /// a double here, where the OleDb reader throws InvalidCastException when the column holds
        /// another type.
        /// </summary>
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => m_reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => m_reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override Guid GetGuid(int ordinal) => m_reader.GetGuid(ordinal);

        public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);

        /// <summary>
        /// A null column gives an empty string here, since Convert.ToString turns DBNull into one,
        /// where the OleDb reader throws InvalidCastException.
        /// </summary>
        public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, closeReader: false);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_reader.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
