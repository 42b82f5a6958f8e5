using System.Diagnostics;

namespace SellaVia
{
    /// <summary>
    /// Opens the user's mail program.
    /// </summary>
    public static class EMail
    {
        /// <summary>
        /// Starts a new mail to address in the default mail program.
        /// </summary>
        public static void Start(string address)
        {
            Process.Start(new ProcessStartInfo("mailto:" + address) { UseShellExecute = true });
        }
    }
}
