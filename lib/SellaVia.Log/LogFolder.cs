using System;
using System.IO;
using System.Reflection;

namespace SellaVia.Log
{
    /// <summary>
    /// Folder of the log files: Log in the program's folder of the user's local application data.
    /// </summary>
    public static class LogFolder
    {
        /// <summary>Name of the running program.</summary>
        internal static string ProgramName
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name; }
        }

        /// <summary>Full path of a file in the log folder; the folder is created.</summary>
        public static string GetFile(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProgramName, "Log");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }
    }
}
