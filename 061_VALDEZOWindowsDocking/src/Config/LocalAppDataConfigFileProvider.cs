using System;
using System.IO;

namespace VALDEZO.Windows.Docking.Config
{
    internal class LocalAppDataConfigFileProvider : IConfigFilePathProvider
    {
        public LocalAppDataConfigFileProvider()
        {
        }

        public string ConfigFilePath
        {
            // The VALDEZO folder may not exist yet; this only builds the path.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"VALDEZO", "Layout.xml"); }
        }
    }
}
