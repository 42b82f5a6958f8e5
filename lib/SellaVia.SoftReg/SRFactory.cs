using System;
using System.IO;

namespace SellaVia.SoftReg
{
    /// <summary>
    /// Starts the registration of the program once and hands the same registration to every caller.
    /// </summary>
    public static class SRFactory
    {
        private static HDSoftReg m_softReg;

        private static string m_dataDirectory;

        /// <summary>
        /// Folder of the licence and registration files; "Dalnono" in the common application data
        /// folder unless set.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(m_dataDirectory))
                    m_dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dalnono");
                return m_dataDirectory;
            }
            set { m_dataDirectory = value; }
        }

        /// <summary>
        /// Starts the registration of the program with its generation key and reads the stored
        /// answer key; a second call for another program replaces the first.
        /// </summary>
        public static IHDSoftReg SoftReg(string programID, string genKey)
        {
            m_softReg = new HDSoftReg(programID, genKey);
            m_softReg.CheckFromSettings();
            return m_softReg;
        }

        /// <summary>
        /// The registration started by SoftReg(programID, genKey); null when the program started
        /// without registration.
        /// </summary>
        public static IHDSoftReg SoftReg()
        {
            return m_softReg;
        }

        /// <summary>Generation key of the started registration; null while none is started.</summary>
        internal static string GenerationKey
        {
            get { return m_softReg == null ? null : m_softReg.GenerationKey; }
        }
    }
}
