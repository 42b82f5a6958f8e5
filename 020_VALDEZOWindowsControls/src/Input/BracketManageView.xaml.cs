namespace VALDEZO.Windows.Controls.Input
{
    using System.Windows.Controls;
    /// <summary>
    /// Interaktionslogik für BracketManageView.xaml
    /// </summary>
    public partial class BracketManageView : UserControl
    {
        /// <summary>
        /// Initialisiert a new instance of the <see cref="BracketManageView" /> class.
        /// </summary>
        public BracketManageView()
        {
            // Builds the element tree declared in BracketManageView.xaml.
            InitializeComponent();
        }
    }
}
