/*
 * Builds the path of Docking.xml directly inside the roaming application data folder, recomputed
 * on every ConfigFilePath read.
 */
using System;
using System.IO;

namespace VALDEZO.Windows.Docking.Config
{
    internal class AppDataConfigFileProvider : IConfigFilePathProvider
    {
        public AppDataConfigFileProvider()
        {
        }

        public string ConfigFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Docking.xml"); }
        }
    }
}
