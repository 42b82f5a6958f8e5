using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace SellaVia.WPF
{
    /// <summary>
    /// The recent files shown in the file menu below the print entry, newest first, numbered
    /// 1..MaxFiles. Clicking one raises FileSelected with its path.
    /// </summary>
    public class WPFRecentFileList
    {
        /// <summary>
        /// Number of files kept.
        /// </summary>
        public const int MaxFiles = 9;

        private readonly MenuItem m_fileMenu;
        private readonly MenuItem m_printMenu;
        private readonly List<string> m_files = new List<string>();
        private readonly List<Control> m_entries = new List<Control>();

        public WPFRecentFileList(MenuItem fileMenu, MenuItem printMenu)
        {
            m_fileMenu = fileMenu;
            m_printMenu = printMenu;
        }

        public event EventHandler<string> FileSelected;

        /// <summary>
        /// The paths, newest first.
        /// </summary>
        public IList<string> Files
        {
            get { return m_files.AsReadOnly(); }
        }

        /// <summary>
        /// Puts the file at the top; a file already listed moves up (paths compare case-insensitively).
        /// </summary>
        public void Add(string fileName)
        {
            m_files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            m_files.Insert(0, fileName);
            if (m_files.Count > MaxFiles)
                m_files.RemoveRange(MaxFiles, m_files.Count - MaxFiles);
            refreshMenu();
        }

        public void Remove(string fileName)
        {
            m_files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            refreshMenu();
        }

        private void refreshMenu()
        {
            foreach (Control entry in m_entries)
                m_fileMenu.Items.Remove(entry);
            m_entries.Clear();

            if (m_files.Count == 0)
                return;

            int index = m_fileMenu.Items.IndexOf(m_printMenu) + 1;
            Separator separator = new Separator();
            m_fileMenu.Items.Insert(index++, separator);
            m_entries.Add(separator);

            for (int i = 0; i < m_files.Count; i++)
            {
                string file = m_files[i];
                // The underscore makes the number the access key.
                MenuItem item = new MenuItem { Header = string.Format("_{0} {1}", i + 1, Path.GetFileName(file)), ToolTip = file };
                item.Click += (s, e) => FileSelected?.Invoke(this, file);
                m_fileMenu.Items.Insert(index++, item);
                m_entries.Add(item);
            }
        }
    }
}
