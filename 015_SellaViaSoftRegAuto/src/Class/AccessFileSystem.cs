using System;
using System.IO;
using System.Security.Principal;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// The licence file of the registered program and who owns it: a file created by an
    /// administrator can only be rewritten with elevated rights.
    /// </summary>
    public static class AccessFileSystem
    {
        private static string m_fileName = string.Empty;

        /// <summary>Licence file found by the last Load; empty before.</summary>
        public static string FileName => m_fileName;

        /// <summary>
        /// Takes the licence file of the registration: the third-party program's file when one is
        /// registered, else the program's own.
        /// </summary>
        public static void Load()
        {
            string programName3rdParty = GlobalEnvironment.GetInstance().ProgramName3rdParty;
            if (!string.IsNullOrEmpty(programName3rdParty))
            {
                m_fileName = Path.Combine(SellaVia.SoftReg.SRFactory.DataDirectory, programName3rdParty + ".dat");
            }
            else
            {
                var softReg = SellaVia.SoftReg.SRFactory.SoftReg();
                m_fileName = softReg == null ? string.Empty : softReg.FileName;
            }
        }

        /// <summary>Account that owns the file, e.g. "BUILTIN\Administrators"; "File not found" without file.</summary>
        public static string FileOwner(string fileName, SellaVia.Logging.Logging log)
        {
            var file = new FileInfo(fileName);
            if (!file.Exists)
            {
                return "File not found";
            }
            string owner = file.GetAccessControl().GetOwner(typeof(NTAccount)).Value;
            if (log != null)
                log.WriteLogEntry("Owner of " + fileName + " is " + owner, SellaVia.Logging.Logging.LogEntryType.Info_);
            return owner;
        }

        /// <summary>True when the process runs with administrator rights.</summary>
        public static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
