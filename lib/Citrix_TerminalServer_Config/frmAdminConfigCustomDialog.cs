using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Citrix_TerminalServer_Config
{
    /// <summary>
    /// Administrator dialog of a terminal server install: sets the folder of the users' settings
    /// and writes the configuration file next to the program. DialogResult is OK once written.
    /// </summary>
    public class frmAdminConfigCustomDialog : Form
    {
        /// <summary>Name of the configuration file next to the program.</summary>
        public const string ConfigFileName = "Dalnono_config.cfg";

        private readonly TextBox m_Path;

        /// <param name="programID">Id of the program configured, shown in the title.</param>
        /// <param name="genKey">Generation key of the program's registration; not used by the configuration.</param>
        /// <param name="editExisting">Starts with the values of an existing configuration file.</param>
        public frmAdminConfigCustomDialog(string programID, string genKey, bool editExisting)
        {
            Text = "Terminal server configuration - " + programID;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(520, 110);

            Label label = new Label { Text = "Folder for user settings and databases (environment variables allowed, e.g. %APPDATA%\\Program):", Location = new Point(10, 10), Size = new Size(500, 20) };
            m_Path = new TextBox { Location = new Point(10, 35), Size = new Size(410, 23) };
            Button browse = new Button { Text = "...", Location = new Point(430, 34), Size = new Size(80, 25) };
            Button ok = new Button { Text = "OK", Location = new Point(340, 75), Size = new Size(80, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(430, 75), Size = new Size(80, 25) };
            Controls.AddRange(new Control[] { label, m_Path, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            browse.Click += (s, e) => Browse();
            ok.Click += (s, e) => Save();

            if (editExisting)
            {
                cConfigData data = cXML_Serializer.XMLDeSerialize<cConfigData>(ConfigFilePath) as cConfigData;
                if (data != null)
                {
                    m_Path.Text = data.Path_ConfigFileUser;
                }
            }
        }

        /// <summary>The configuration file next to the program.</summary>
        private static string ConfigFilePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, ConfigFileName); }
        }

        private void Browse()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = Environment.ExpandEnvironmentVariables(m_Path.Text) })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_Path.Text = dialog.SelectedPath;
                }
            }
        }

        private void Save()
        {
            if (m_Path.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please enter a folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                cXML_Serializer.XMLSerialize(new cConfigData { Path_ConfigFileUser = m_Path.Text.Trim() }, ConfigFilePath);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
