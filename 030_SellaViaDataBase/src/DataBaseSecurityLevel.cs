namespace SellaVia.DataBase
{
    /// <summary>
    /// Definiert wie die Datenbank geöffnet werden soll...
    /// </summary>
    public enum DataBaseSecurityLevel
    {
        /// <summary>Als Shared Datei</summary>
        STANDARD,
        /// <summary>Als geschützte Datei</summary>
        TRUST
    }    
}
