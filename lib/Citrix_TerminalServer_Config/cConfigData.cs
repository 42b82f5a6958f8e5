using System;

namespace Citrix_TerminalServer_Config
{
    /// <summary>
    /// Configuration of a terminal server install, stored as XML next to the program: where each
    /// user's settings and databases are kept.
    /// </summary>
    [Serializable]
    public class cConfigData
    {
        /// <summary>Folder of the user's settings file and databases; may hold environment variables.</summary>
        public string Path_ConfigFileUser { get; set; } = string.Empty;
    }
}
