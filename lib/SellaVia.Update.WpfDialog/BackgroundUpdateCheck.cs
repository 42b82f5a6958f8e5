using System;
using System.Reflection;
using System.Windows;
using SellaVia.Update.Contracts;

namespace SellaVia.Update.WpfDialog
{
    /// <summary>
    /// Searches for an update without a window and shows the update window only when a newer
    /// version exists.
    /// </summary>
    public class BackgroundUpdateCheck
    {
        private UpdateManager m_manager;

        /// <summary>
        /// Checks for the entry assembly's program.
        /// </summary>
        public void Start()
        {
            Start(Assembly.GetEntryAssembly().GetName().Name);
        }

        public void Start(string programName)
        {
            Version version = Assembly.GetEntryAssembly().GetName().Version;
            m_manager = new UpdateManager();
            m_manager.SearchCompleted += result => Application.Current.Dispatcher.BeginInvoke(new Action(() => OnSearchCompleted(programName, result)));
            m_manager.SearchUpdate(UpdateWindow.CreateProgramData(programName, version));
        }

        private static void OnSearchCompleted(string programName, IUpdateResult result)
        {
            if (result.Status != UpdateState.NewVersionAvailable)
                return;

            UpdateWindow window = new UpdateWindow { Title = programName, Owner = Application.Current.MainWindow };
            window.ShowResult(result);
            window.ShowDialog();
        }
    }
}
