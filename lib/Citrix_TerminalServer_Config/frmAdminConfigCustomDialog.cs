using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SellaVia.SoftReg;
using SellaVia.SoftRegAuto;

namespace Citrix_TerminalServer_Config
{
    /// <summary>
    /// Administrator dialog of a terminal server install: shows the registration of the program,
    /// sets the folder of the users' settings and writes the configuration file next to the
    /// program, only for a registered copy. DialogResult is OK once written.
    /// </summary>
    public class frmAdminConfigCustomDialog : Form
    {
        /// <summary>Name of the configuration file next to the program.</summary>
        public const string ConfigFileName = "Dalnono_config.cfg";

        private readonly TextBox m_Path;

        private readonly Label m_Registration;

        /// <summary>Registration of the program with its generation key.</summary>
        private readonly IHDSoftReg m_SoftReg;

        /// <param name="programID">Id of the program configured, shown in the title.</param>
        /// <param name="genKey">Generation key of the program's registration.</param>
        /// <param name="editExisting">Starts with the values of an existing configuration file.</param>
        public frmAdminConfigCustomDialog(string programID, string genKey, bool editExisting)
        {
            Text = "Terminal server configuration - " + programID;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(520, 140);
            m_SoftReg = SRFactory.SoftReg(programID, genKey);

            Label label = new Label { Text = "Folder for user settings and databases (environment variables allowed, e.g. %APPDATA%\\Program):", Location = new Point(10, 10), Size = new Size(500, 20) };
            m_Path = new TextBox { Location = new Point(10, 35), Size = new Size(410, 23) };
            Button browse = new Button { Text = "...", Location = new Point(430, 34), Size = new Size(80, 25) };
            m_Registration = new Label { Location = new Point(10, 70), Size = new Size(500, 20) };
            Button ok = new Button { Text = "OK", Location = new Point(340, 105), Size = new Size(80, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(430, 105), Size = new Size(80, 25) };
            Controls.AddRange(new Control[] { label, m_Path, browse, m_Registration, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            browse.Click += (s, e) => Browse();
            ok.Click += (s, e) => Save();
            Shown += (s, e) => ShowRegistration();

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

        /// <summary>
        /// As the splash screen does: an unregistered copy, or one with less than 30 days left,
        /// gets the registration panel first; the state is then shown in the dialog.
        /// </summary>
        private void ShowRegistration()
        {
            if (m_SoftReg.CheckFromSettings() == false | m_SoftReg.RemainingTerm < 30)
            {
                using (frmRegistration registration = new frmRegistration(m_SoftReg, true, false, true, false, ""))
                {
                    registration.ShowDialog(this);
                }
            }
            m_Registration.Text = m_SoftReg.Check()
                ? string.Format("Registered until {0:d}.", m_SoftReg.ExpirationDate)
                : string.Format("Not registered (request code {0}).", m_SoftReg.Requestkey);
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
            if (!m_SoftReg.Check())
            {
                MessageBox.Show(this, "This copy of the program is not registered. The configuration is written only for a registered copy.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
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
