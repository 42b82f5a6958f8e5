using System;
using System.IO;

namespace SellaVia
{
    /// <summary>
    /// Runtime environment of the program: a local install or a terminal server session.
    /// </summary>
    public static class Environments
    {
        /// <summary>File patterns of the databases shipped next to the program.</summary>
        private static readonly string[] m_DatabasePatterns = { "*.mdb", "*.accdb" };

        /// <summary>
        /// Returns "Local" for a console session and "TerminalServer" for a remote session
        /// (Citrix, RDP).
        /// </summary>
        public static string GetTypeOfRuntimeEnvironment()
        {
            string session = Environment.GetEnvironmentVariable("SESSIONNAME");
            if (string.IsNullOrEmpty(session) || session.Equals("Console", StringComparison.OrdinalIgnoreCase))
            {
                return "Local";
            }
            return "TerminalServer";
        }

        /// <summary>
        /// Copies the databases next to the program into path; a copy already there is only
        /// replaced by a newer one.
        /// </summary>
        public static void CopyDatabases(string path)
        {
            Directory.CreateDirectory(path);
            foreach (string pattern in m_DatabasePatterns)
            {
                foreach (string source in Directory.GetFiles(AppContext.BaseDirectory, pattern))
                {
                    string target = Path.Combine(path, Path.GetFileName(source));
                    if (!File.Exists(target) || File.GetLastWriteTimeUtc(source) > File.GetLastWriteTimeUtc(target))
                    {
                        File.Copy(source, target, true);
                    }
                }
            }
        }
    }
}
