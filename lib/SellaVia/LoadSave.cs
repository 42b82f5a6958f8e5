using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SellaVia.WPF;

namespace SellaVia
{
    /// <summary>
    /// Open, save and save-as of the program's data file for a window: asks before unsaved data is
    /// replaced, chooses the file and keeps the recent file list (stored in the settings).
    /// Data files carry the program name as extension, e.g. "*.VALDEZO".
    /// </summary>
    public class LoadSave
    {
        private const string RecentSection = "RecentFileList";

        private readonly ILoadSave m_Owner;
        private readonly WPFRecentFileList m_RecentFiles;
        private string m_FileName = string.Empty;

        public LoadSave(ILoadSave owner, WPFRecentFileList recentFiles)
        {
            m_Owner = owner;
            m_RecentFiles = recentFiles;

            string program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            Filter = string.Format("{0} (*.{0})|*.{0}|*.*|*.*", program);

            // The list is stored newest first, so it is added oldest first.
            for (int i = WPFRecentFileList.MaxFiles; i >= 1; i--)
            {
                string file = Setting.GetValue<string>(RecentSection, "File" + i, string.Empty);
                if (file.Length > 0)
                {
                    m_RecentFiles.Add(file);
                }
            }
            m_RecentFiles.FileSelected += (s, file) => Load(file);
        }

        /// <summary>The current data file; empty for new data.</summary>
        /// <summary>
        /// The open and save dialogs' file filter.
        /// </summary>
        public string Filter { get; set; }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value ?? string.Empty; }
        }

        /// <summary>
        /// Returns true when the current data may be replaced: nothing changed, the user chose No,
        /// or chose Yes and the save went through. Cancel returns false.
        /// </summary>
        public bool SecurityQuestion()
        {
            if (!m_Owner.DataChanged())
            {
                return true;
            }
            switch (MessageBox.Show("Do you want to save the changes?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return Save();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Asks for a file and loads it, after the security question.
        /// </summary>
        public bool Load()
        {
            if (!SecurityQuestion())
            {
                return false;
            }
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Filter })
            {
                return dialog.ShowDialog() == DialogResult.OK && LoadFile(dialog.FileName);
            }
        }

        /// <summary>
        /// Saves to FileName; without one like SaveAs.
        /// </summary>
        public bool Save()
        {
            if (m_FileName.Length == 0)
            {
                return SaveAs();
            }
            if (!m_Owner.SaveFile())
            {
                return false;
            }
            m_RecentFiles.Add(m_FileName);
            return true;
        }

        /// <summary>
        /// Asks for a file name and saves to it.
        /// </summary>
        public bool SaveAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, FileName = Path.GetFileName(m_FileName) })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                m_FileName = dialog.FileName;
            }
            return Save();
        }

        /// <summary>
        /// Stores the recent file list in the settings.
        /// </summary>
        public void SaveSettings()
        {
            Setting.Delete(RecentSection, string.Empty);
            for (int i = 0; i < m_RecentFiles.Files.Count; i++)
            {
                Setting.SetValue(RecentSection, "File" + (i + 1), m_RecentFiles.Files[i]);
            }
        }

        /// <summary>
        /// Opens the named file, after the question about unsaved changes.
        /// </summary>
        public void Load(string fileName)
        {
            if (SecurityQuestion())
            {
                LoadFile(fileName);
            }
        }

        private bool LoadFile(string fileName)
        {
            string previous = m_FileName;
            m_FileName = fileName;
            if (!m_Owner.LoadFile())
            {
                m_FileName = previous;
                return false;
            }
            m_RecentFiles.Add(fileName);
            return true;
        }
    }
}
