/*
 * The main client page, with a ClientViewModel as its data context and docking panes for the
 * project explorer and the project. While the page is loaded it listens for culture changes. After
 * a culture change, and on each load, it re-assigns its DataContext so that every binding re-reads
 * its values in the new language. Pane visibility on load depends on the view model's
 * IsMBControled flag.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel;
using VALDEZO.Windows.Commands;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ClientPage.xaml
    /// </summary>
    public partial class ClientPage : UserControl
    {
        public ClientPage()
        {
            InitializeComponent();

            DataContext = new ClientViewModel();
            // Removes the culture handler on unload so that the static command no longer holds
            // this page while it is out of the tree.
            Unloaded += (s, e) => CommandProvider.cmdCultureChange.Executed -= new SellaVia.WPF.Controlls.LanguageChangeEventHandler(OnCultureChanged);
        }

        private void OnShowProjectExplorerExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            dockingManager.Show(ProjectExplorer);
        }

        private void OnShowProjectExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The Project pane is hidden and then shown again, so the command re-runs Show on it
            // even when it is already open.
            dockingManager.Hide(Project);
            dockingManager.Show(Project);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes on every Loaded and unsubscribes on Unloaded, so the page holds one
            // handler only while loaded; the DoUpdate below catches up a change missed meanwhile.
            CommandProvider.cmdCultureChange.Executed -= new SellaVia.WPF.Controlls.LanguageChangeEventHandler(OnCultureChanged);
            CommandProvider.cmdCultureChange.Executed += new SellaVia.WPF.Controlls.LanguageChangeEventHandler(OnCultureChanged);
            // The cast assumes DataContext is still a ViewModelBase; when IsMBControled is true
            // both panes start hidden, otherwise only the explorer is shown.
            if (((ViewModelBase)DataContext).IsMBControled)
            {
                dockingManager.Hide(ProjectExplorer);
                dockingManager.Hide(Project);
            }
            else
                dockingManager.Show(ProjectExplorer);
            DoUpdate();
        }

        private void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
           DoUpdate();
        }
        /// <summary>
        /// Setting DataContext to null and back makes every binding in the page drop its source and
        /// re-evaluate, so text that depends on culture is refreshed.
        /// </summary>
        protected void DoUpdate()
        {
            var temp = DataContext;
            DataContext = null;
            DataContext= temp;
        }
    }

}
