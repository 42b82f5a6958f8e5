using System;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Looks in HKEY_CLASSES_ROOT for a mailto handler. ClientFound is only true when both the
    /// mailto key default value and the shell\open\command value exist.
    /// </summary>
    public sealed class DetectEmailClient
    {
        /// <summary>
        /// The constructor. Just call the
        /// GetEmailClientNameFromRegistry() function
        /// which detects the email client and its file path!
        /// </summary>
        public DetectEmailClient()
        {
            GetEmailClientNameFromRegistry();
        }

        /// <summary>
        /// Returns true if an email client
        /// was found, else false!
        /// </summary>
        public bool ClientFound
        {
            get { return _clientFound; }
        }

        /// <summary>
        /// Returns the name of the email client
        /// </summary>
        public string EmailClient
        {
            get { return _emailClient; }
        }

        // manager variables
        private bool _clientFound = false;
        private string _emailClient = string.Empty;

        /// <summary>
        /// Reads the email client name and its file path
        /// from the Windows registry!
        /// </summary>
        private void GetEmailClientNameFromRegistry()
        {
            string s = string.Empty;
            string sFilepath = string.Empty;
            Microsoft.Win32.RegistryKey foundKey;

            try
            {
                Microsoft.Win32.RegistryKey mailToKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"mailto");
                if (mailToKey == null)
                {
                    return;
                }

                // if no value is inside the key
                // leave this function, because
                // it is not valid!
                if (mailToKey.GetValue("") == null)
                {
                    return;
                }

                try
                {
                    s = mailToKey.GetValue("").ToString();
                    foundKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command");

                    if (foundKey != null)
                    {
                        // get the path for the email client
                        s = foundKey.GetValue("").ToString();

                        // remove all quote characters
                        s = s.Replace("\"", "");

                        // set the manager variables
                        _clientFound = true;
                        _emailClient = s;
                    }
                }
                catch
                {
                    DebugBreak();
                }
            }
            catch
            {
                DebugBreak();
            }
        }

        /// <summary>
        /// Breaks into the debugger only while a Visual Studio process is running on the machine;
        /// otherwise errors are ignored.
        /// </summary>
        private void DebugBreak()
        {
            if (System.Diagnostics.Process.GetProcessesByName("devenv").Length != 0)
            {
                System.Diagnostics.Debugger.Break();
            }
        }
    }
}
