namespace VALDEZO.Windows.Controls
{
    using FentaVan.WPF.Controls;
    using SellaVia.Design;
    using VALDEZO.Contracts;
    using VALDEZO.Services;
    using VALDEZO.Windows.Commands;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Icons = SellaVia.Design.Images.Media.Images_16x16;


    /// <summary>
    /// Codebehind Class of ProjectExplorerPage
    /// </summary>
    public partial class ProjectExplorerPage : UserControl
    {
        /// <summary>
        /// The project explorer itself.
        /// </summary>
        private SellaVia.Data.WPF.ProjectExplorer m_projectExplorer;

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectExplorerPage"/> class.
        /// </summary>
        public ProjectExplorerPage()
        {
            // MainGrid must exist before the explorer is added to it.
            InitializeComponent();
            tryCreateProjectExplorer();
        }
        #endregion


        /// <summary>
        /// Tries to create the project explorer.
        /// </summary>
        private void tryCreateProjectExplorer()
        {
            // Removes an earlier explorer so that a rebuild never leaves two explorers in the
            // grid.
            if (m_projectExplorer != null && this.MainGrid.Children.Contains(m_projectExplorer))
            {
                this.MainGrid.Children.Remove(m_projectExplorer);
            }
            IDataElementService dataElementService = ApplicationServices.getService<IDataElementService>();
            if (dataElementService != null)
            {
                SellaVia.Data.StructureData root = dataElementService.Root;

                if (root != null)
                {
                    // The explorer is created only when the data element service and its Root both
                    // exist.
                    m_projectExplorer = new SellaVia.Data.WPF.ProjectExplorer(root);
                    this.MainGrid.Children.Add(m_projectExplorer);
                }
            }

            if (m_projectExplorer != null)
            {
                m_projectExplorer.LanguageChangeCommand = CommandProvider.cmdCultureChange;
            }

            // AddButtonsToToolBar and the lines after it use m_projectExplorer without a null
            // check, so construction requires a service with a non-null Root.
            AddButtonsToToolBar();

            m_projectExplorer.IsImportAllowed = true;
            m_projectExplorer.FilterForFileDialog = "VALDEZO (*.htace)|*.htace|VALDEZO (*.valdezo)|*.valdezo";
            // Subscribes so that the tooltips added here are relocalized whenever the culture
            // changes.
            m_projectExplorer.LanguageChangeCommand.Executed += LanguageChangeCommand_Executed;
        }

        /// <summary>
        /// Maintains the Project in the ProjectExplorer in WPF-Framework.
        /// </summary>
        public void SetSelectedNode_Project()
        {
            m_projectExplorer.SetSelectedNode_Project();
        }

        /// <summary>
        /// Maintains the Position in the ProjectExplorer in WPF-Framework.
        /// </summary>
        public void SetSelectedNode_Position()
        {
            m_projectExplorer.SetSelectedNode_Position();
        }

        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // TryFindResource returns null when MenuBrush is missing, which leaves the explorer
            // with no background.
            m_projectExplorer.Background = (System.Windows.Media.Brush)this.TryFindResource("MenuBrush");
            DoUpdate();
        }

        /// <summary>
        /// Handles the LanguageChangeCommand event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="newCulture">The new culture.</param>
        /// <param name="oldCulture">The old culture.</param>
        private void LanguageChangeCommand_Executed(object sender, System.Globalization.CultureInfo newCulture, System.Globalization.CultureInfo oldCulture)
        {
            DoUpdate();
        }

        /// <summary>
        /// Updates the texts of the tooltips.
        /// </summary>
        private void DoUpdate()
        {
            // The three merge and parts-list buttons are found by their position as the last three
            // buttons, so any button appended after them breaks this mapping.
            var buttons = (this.m_projectExplorer.FindName("TopToolBar") as ToolBar).Items.OfType<Button>().ToList();
            // For example, with 8 buttons the tooltips go to indices 5, 6 and 7.
            buttons[buttons.Count - 3].ToolTip = Text.MergePreview;
            buttons[buttons.Count - 2].ToolTip = Text.MergePrint;
            buttons[buttons.Count - 1].ToolTip = Text.PartsList;
        }

        /// <summary>
        /// Adds the buttons to tool bar.
        /// </summary>
        private void AddButtonsToToolBar()
        {
            // Each icon is forced to 16x16 pixels whatever the size of its source image.
            System.Func<string, Button> createButton = (url) =>
            {
                var btn = new Button();
                Image icon = new Image() { Stretch = System.Windows.Media.Stretch.Fill, Width = 16, Height = 16 };
                BitmapImage bmpi = new BitmapImage();
                bmpi.BeginInit();
                bmpi.UriSource = new System.Uri(url, System.UriKind.RelativeOrAbsolute);
                bmpi.EndInit();
                icon.Source = bmpi;
                btn.Content = icon;
                return btn;
            };
            // TopToolBar
            var toolbar = this.m_projectExplorer.FindName("TopToolBar") as ToolBar;
            // The separator comes before the custom buttons; because DoUpdate counts only Button
            // items, it does not shift the indices.
            toolbar.Items.Add(new Separator());
            // Preview:DelegateCommand<IDataElement[]>
            var BtnMergePreview = createButton(Icons.Preview);
            BtnMergePreview.ToolTip = Text.MergePreview;
            // The checked elements are read when the button is clicked, not when it is created.
            BtnMergePreview.Command = new DelegateCommand(p => CommandProvider.cmdMergePreview.Execute(this.m_projectExplorer.CheckedDataElements));
            toolbar.Items.Add(BtnMergePreview);
            var BtnMergePrint = createButton(Icons.Print);
            BtnMergePrint.Command = new DelegateCommand(p => CommandProvider.cmdMergePrint.Execute(this.m_projectExplorer.CheckedDataElements));
            BtnMergePrint.ToolTip = Text.MergePrint;
            toolbar.Items.Add(BtnMergePrint);
            //partsList
            var BtnPartsList = createButton(Icons.Page);
            BtnPartsList.ToolTip = Text.PartsList;
            // Parts list passes null as the second argument to Execute.
            BtnPartsList.Command = new DelegateCommand(p => CommandProvider.cmdPartsList.Execute(this.m_projectExplorer.CheckedDataElements, null));
            toolbar.Items.Add(BtnPartsList);
        }
    }
}
