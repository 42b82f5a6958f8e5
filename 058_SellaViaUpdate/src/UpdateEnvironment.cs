/*
 * Holds the FTP address of the update info XML file plus the user name and password sent when
 * downloading it.
 */
using System.Diagnostics.CodeAnalysis;

namespace SellaVia.Update
{
    internal static class UpdateEnvironment
    {
        #region Constants

        internal const string ftpPath = "ftp://www.updates.example/ftp/product-updates/InfoFiles/UpdateInfo.xml";

        internal const string ftpUser = "updates.example";

        internal const string ftpPass = "<FTP_PASSWORD>";
        #endregion
    }
}
