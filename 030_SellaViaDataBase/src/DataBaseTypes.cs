namespace SellaVia.DataBase
{
    /// <summary>
    /// All available Database types. 
    /// ACCESS2007 means the older format which is completely different than the new format.
    /// ACCESS means the new format which is atually the .accdb file.
    /// </summary>
    public enum DataBaseTypes
    {
        /// <summary>
        /// MS Access 2007
        /// </summary>
        ACCESS2007,
        /// <summary>
        /// MS Access
        /// </summary>
        ACCESS,
        /// <summary>
        /// MS Excel
        /// </summary>
        EXCEL
    }    
}
