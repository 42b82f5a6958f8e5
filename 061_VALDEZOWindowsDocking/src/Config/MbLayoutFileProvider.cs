/*
 * Builds the Mb.Layout.xml path in a VALDEZO folder under local application data; it only computes
 * the path and creates nothing.
 */
using System;
using System.IO;

namespace VALDEZO.Windows.Docking.Config
{
    internal class MbLayoutFileProvider : IConfigFilePathProvider
    {
        public MbLayoutFileProvider()
        {
        }

        public string ConfigFilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"VALDEZO", "Mb.Layout.xml");
            }
        }
    }
}
