// Stands in for the OleDb/Jet engine (System.Data.OleDb): a parameter, bound by position.
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Parameter of an OleDbCommand. OLE DB binds by position: the name is kept, not used.
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        private string m_parameterName = string.Empty;
        private string m_sourceColumn = string.Empty;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        /// <summary>
        /// Setting OleDbType leaves DbType as it was, and the reverse, where the OleDb parameter
        /// keeps the two matched.
        /// </summary>
        public OleDbType OleDbType { get; set; } = OleDbType.VarWChar;

        public override DbType DbType { get; set; } = DbType.String;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get => m_parameterName;
            set => m_parameterName = value ?? string.Empty;
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get => m_sourceColumn;
            set => m_sourceColumn = value ?? string.Empty;
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }
}
