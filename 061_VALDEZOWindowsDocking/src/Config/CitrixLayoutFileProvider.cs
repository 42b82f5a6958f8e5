/*
 * Chooses the folder for the layout file once, in the constructor. When Dalnono_config.cfg sits
 * beside the assembly holding this code, the file is deserialized, and its Path_ConfigFileUser
 * value, with environment variables expanded, becomes the folder. A missing file or a null
 * deserialization result falls back to local application data.
 */
using Citrix_TerminalServer_Config;
using System;
using System.IO;
using System.Reflection;

namespace VALDEZO.Windows.Docking.Config
{
    internal class CitrixLayoutFileProvider : IConfigFilePathProvider
    {
        private string citrixPath;

        public CitrixLayoutFileProvider()
        {
            string configFile = "Dalnono_config.cfg";

            string DLLFolder = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
            if (File.Exists(Path.Combine(DLLFolder, configFile)))
            {
                string CitrixConfigFile = Path.Combine(DLLFolder, configFile);
                var result = (cConfigData)cXML_Serializer.XMLDeSerialize<cConfigData>(CitrixConfigFile);

                if (result == null)
                {
                    citrixPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
                else
                {
                    // ExpandEnvironmentVariables turns, for example, %LOCALAPPDATA%\Layouts into
                    // the current user's local data path followed by \Layouts.
                    citrixPath = Environment.ExpandEnvironmentVariables(result.Path_ConfigFileUser);
                }
            }
            else
            {
                citrixPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }

        }

        public string ConfigFilePath
        {
            get
            {
                // Unlike LocalAppDataConfigFileProvider, no VALDEZO subfolder is added.
                return Path.Combine(citrixPath, "Layout.xml");
            }
        }
    }
}
