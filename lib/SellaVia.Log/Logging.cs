using System;
using System.IO;
using System.Text;
using SellaVia.Log;

namespace SellaVia.Logging
{
    /// <summary>
    /// Log of the software registration (SoftReg.log in the log folder). Entries are written while
    /// the file is open, from CreateOrOpenLogFile until StopLogging.
    /// </summary>
    public class Logging
    {
        /// <summary>Type of a log entry.</summary>
        public enum LogEntryType
        {
            Info_,
            Error_,
            Exception_,
        }

        private static readonly Logging m_Instance = new Logging();

        private readonly object m_Lock = new object();

        private StreamWriter m_Writer;

        private Logging()
        {
        }

        /// <summary>Returns the one log.</summary>
        public static Logging GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Opens the log file for appending, creating it if needed.
        /// </summary>
        public void CreateOrOpenLogFile()
        {
            lock (m_Lock)
            {
                if (m_Writer == null)
                {
                    m_Writer = new StreamWriter(LogFolder.GetFile("SoftReg.log"), true, Encoding.UTF8) { AutoFlush = true };
                }
            }
        }

        /// <summary>
        /// Writes a line with time, type, text and, if given, the source. Ignored while the file is
        /// not open.
        /// </summary>
        public void WriteLogEntry(string text, LogEntryType type, string source = "")
        {
            lock (m_Lock)
            {
                if (m_Writer == null)
                {
                    return;
                }
                m_Writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}", DateTime.Now, type, text,
                    string.IsNullOrEmpty(source) ? string.Empty : " (" + source + ")");
            }
        }

        /// <summary>
        /// Closes the log file; later entries are ignored until it is opened again.
        /// </summary>
        public void StopLogging()
        {
            lock (m_Lock)
            {
                if (m_Writer != null)
                {
                    m_Writer.Dispose();
                    m_Writer = null;
                }
            }
        }
    }
}
