using System;
using System.IO;
using System.Text;

namespace SellaVia.Log
{
    /// <summary>
    /// Appends exceptions to the program's log file (&lt;program&gt;.log in the log folder).
    /// </summary>
    public static class LogWriter
    {
        private static readonly object m_Lock = new object();

        /// <summary>
        /// Writes one entry: time, type, the exception with its stack and, if given, the data
        /// (e.g. the position XML) that was processed.
        /// </summary>
        public static void Write(ELogType type, Exception exception, string data = null)
        {
            StringBuilder entry = new StringBuilder();
            entry.AppendFormat("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, type, exception);
            entry.AppendLine();
            if (!string.IsNullOrEmpty(data))
            {
                entry.AppendLine(data);
            }

            lock (m_Lock)
            {
                File.AppendAllText(LogFolder.GetFile(LogFolder.ProgramName + ".log"), entry.ToString(), Encoding.UTF8);
            }
        }
    }
}
