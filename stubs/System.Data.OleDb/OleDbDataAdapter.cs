// Stands in for the OleDb/Jet engine (System.Data.OleDb): fills DataSets through the System.Data.Common adapter.
using System.ComponentModel;
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Fills a DataSet or DataTable from an OleDbCommand.
    /// </summary>
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        [DefaultValue(null)]
        public new OleDbCommand SelectCommand
        {
            get => (OleDbCommand)base.SelectCommand;
            set => base.SelectCommand = value;
        }
    }
}
