/*
 * Reads the Windows name and version once, in the constructor, from the first result of a WMI
 * query; the searcher is kept open until Dispose.
 */
using System;
using System.Management;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Name and version of the Windows installation, read from WMI (Win32_OperatingSystem).
    /// </summary>
    public class OSVersionInfo : IDisposable
    {
        private readonly ManagementObjectSearcher m_searcher = new ManagementObjectSearcher("SELECT Caption, Version, CSDVersion FROM Win32_OperatingSystem");

        public OSVersionInfo()
        {
            foreach (ManagementObject os in m_searcher.Get())
            {
                // A null CSDVersion concatenates as empty, and Trim drops the trailing space, e.g.
                // "Microsoft Windows 10 Pro ".
                WindowsOS = ((string)os["Caption"] + " " + (string)os["CSDVersion"]).Trim();
                System_Version = (string)os["Version"];
                // Only the first result is read; with no results both properties stay empty.
                break;
            }
        }

        /// <summary>E.g. "Microsoft Windows 10 Pro".</summary>
        public string WindowsOS { get; } = string.Empty;

        /// <summary>E.g. "10.0.19045".</summary>
        public string System_Version { get; } = string.Empty;

        public void Dispose()
        {
            m_searcher.Dispose();
        }
    }
}
