namespace VALDEZO.Windows.Controls.Input
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für BracketView.xaml
    /// </summary>
    public partial class BracketView : UserControl
    {
        /// <summary>
        /// Initialisiert a new instance of the <see cref="BracketView" /> class.
        /// </summary>
        public BracketView()
        {
            // Builds the element tree declared in BracketView.xaml.
            InitializeComponent();
        }
    }
}
