/*
 * Builds its own layout in code: a wrapping status line above a progress bar. ShowDialog
 * subscribes to an UpdateManager's progress and completion events, starts the search, then opens
 * modally. Both events are queued onto the window's dispatcher, so the controls are touched on the
 * UI thread whatever thread raises them. ShowResult replaces the status text with the state name
 * and, for a newer version, the version and a clickable link; BackgroundUpdateCheck calls it
 * directly on a fresh window. Closing the window cancels a running search.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SellaVia.Update.Contracts;

namespace SellaVia.Update.WpfDialog
{
    /// <summary>
    /// Window that searches for a newer program version and shows the result: the state, and the
    /// download link when a newer version exists.
    /// </summary>
    public class UpdateWindow : Window
    {
        private readonly TextBlock m_status = new TextBlock { Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap };
        private readonly ProgressBar m_progress = new ProgressBar { Height = 16, Margin = new Thickness(10, 0, 10, 10) };
        private UpdateManager m_manager;

        public UpdateWindow()
        {
            Width = 420;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            StackPanel panel = new StackPanel();
            panel.Children.Add(m_status);
            panel.Children.Add(m_progress);
            Content = panel;
            // Cancels only when a search was started; a window used only through ShowResult has no
            // manager.
            Closed += (s, e) => { if (m_manager != null) m_manager.CancelUpdateSearch(); };
        }

        /// <summary>
        /// Searches for an update of the entry assembly's program.
        /// </summary>
        public bool? ShowDialog(Version version)
        {
            return ShowDialog(Assembly.GetEntryAssembly().GetName().Name, version);
        }

        public bool? ShowDialog(string programName, Version version)
        {
            Title = programName;
            m_status.Text = UpdateState.Downloading.ToString();
            m_manager = new UpdateManager();
            // Handlers are attached before SearchUpdate so a completion raised at once is not
            // lost; the queued calls run once ShowDialog's modal loop is pumping.
            m_manager.ProgressChanged += percent => Dispatcher.BeginInvoke(new Action(() => m_progress.Value = percent));
            m_manager.SearchCompleted += result => Dispatcher.BeginInvoke(new Action(() => ShowResult(result)));
            m_manager.SearchUpdate(CreateProgramData(programName, version));
            return ShowDialog();
        }

        /// <summary>
        /// Shows the search result; a newer version comes with its link.
        /// </summary>
        internal void ShowResult(IUpdateResult result)
        {
            // The bar is filled whatever the state, and Clear drops the "Downloading" text set by
            // ShowDialog.
            m_progress.Value = m_progress.Maximum;
            m_status.Inlines.Clear();
            m_status.Inlines.Add(new Run(result.Status.ToString()));
            if (result.Status == UpdateState.NewVersionAvailable)
            {
                m_status.Inlines.Add(new Run(" " + result.Version));
                m_status.Inlines.Add(new LineBreak());
                Hyperlink link = new Hyperlink(new Run(result.UpdateLink)) { NavigateUri = new Uri(result.UpdateLink) };
                // Opens the link through the shell, so the system's default handler for the
                // address opens it.
                link.RequestNavigate += (s, e) => Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                m_status.Inlines.Add(link);
            }
        }

        /// <summary>
        /// Copies the parts of version as decimal strings; e.g. new Version(2, 1) gives "2" and
        /// "1", and "-1" for each part it leaves unset.
        /// </summary>
        internal static IProgramData CreateProgramData(string programName, Version version)
        {
            return new ProgramData
            {
                Name = programName,
                MajorRelease = version.Major.ToString(),
                MinorRelease = version.Minor.ToString(),
                Revision = version.Revision.ToString(),
                Build = version.Build.ToString()
            };
        }
    }
}
