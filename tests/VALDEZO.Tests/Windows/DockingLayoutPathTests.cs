/*
 * Checks where DockingService.CreateConfigFilePathProvider puts the current layout file for each
 * program mode and session kind. On a terminal server, a user folder set in Dalnono_config.cfg
 * next to the docking assembly, with its environment variables expanded, replaces the fallback
 * folder.
 */
using System;
using System.IO;
using Citrix_TerminalServer_Config;
using VALDEZO.Contracts;
using VALDEZO.Windows.Docking;
using Xunit;

namespace VALDEZO.Tests.Windows
{
    /// <summary>
    /// The docking service keeps the user's current layout where the program mode and the session
    /// ask for it: MB mode, local session, terminal server (configured user folder or fallback).
    /// </summary>
    public class DockingLayoutPathTests
    {
        private static readonly string LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        [Fact]
        public void CurrentLayoutPath_FollowsProgramModeAndSession()
        {
            // MB mode chooses Mb.Layout.xml in the VALDEZO subfolder, even on a terminal server.
            Assert.Equal(Path.Combine(LocalAppData, "VALDEZO", "Mb.Layout.xml"),
                DockingService.CreateConfigFilePathProvider(EProgramMode.MB, "TerminalServer").ConfigFilePath);
            Assert.Equal(Path.Combine(LocalAppData, "VALDEZO", "Layout.xml"),
                DockingService.CreateConfigFilePathProvider(EProgramMode.Default, "Local").ConfigFilePath);
            // Without a config file, a terminal server session falls back to Layout.xml directly
            // under local app data, with no VALDEZO subfolder.
            Assert.Equal(Path.Combine(LocalAppData, "Layout.xml"),
                DockingService.CreateConfigFilePathProvider(EProgramMode.Default, "TerminalServer").ConfigFilePath);
        }

        [Fact]
        public void CurrentLayoutPath_OnTerminalServer_IsTheConfiguredUserFolder()
        {
            // The config file sits beside the assembly and is deleted in finally, because its
            // presence would replace the fallback path that the other test expects.
            string config = Path.Combine(Path.GetDirectoryName(typeof(DockingService).Assembly.Location), "Dalnono_config.cfg");
            Environment.SetEnvironmentVariable("VALDEZO_TEST_USER", "users/anna");
            try
            {
                // The folder is stored as "%VALDEZO_TEST_USER%", so the expected path shows that
                // the variable is expanded from the process environment.
                cXML_Serializer.XMLSerialize(new cConfigData { Path_ConfigFileUser = "%VALDEZO_TEST_USER%" }, config);

                Assert.Equal(Path.Combine("users/anna", "Layout.xml"),
                    DockingService.CreateConfigFilePathProvider(EProgramMode.Default, "TerminalServer").ConfigFilePath);
            }
            finally
            {
                File.Delete(config);
            }
        }
    }
}
