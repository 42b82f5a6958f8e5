// Stands in for the OleDb/Jet engine (System.Data.OleDb): the parameter types, with OLE DB's values.
namespace System.Data.OleDb
{
    /// <summary>
    /// Data type of an OleDbParameter.
    /// </summary>
    public enum OleDbType
    {
        Integer = 3,
        VarChar = 200,
        VarWChar = 202,
    }
}
