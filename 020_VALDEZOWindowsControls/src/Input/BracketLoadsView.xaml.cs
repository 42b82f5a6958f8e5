namespace VALDEZO.Windows.Controls.Input
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für BracketLoadsView.xaml
    /// </summary>
    public partial class BracketLoadsView : UserControl
    {
        /// <summary>
        /// Initialisiert a new instance of the <see cref="BracketLoadsView"/> class.
        /// </summary>
        public BracketLoadsView()
        {
            // Builds the element tree declared in BracketLoadsView.xaml.
            InitializeComponent();
        }
    }
}
