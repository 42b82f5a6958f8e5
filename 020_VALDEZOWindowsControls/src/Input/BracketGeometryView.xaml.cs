namespace VALDEZO.Windows.Controls.Input
{
    using System.Windows.Controls;
    /// <summary>
    /// Interaktionslogik für BracketGeometryView.xaml
    /// </summary>
    public partial class BracketGeometryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BracketGeometryView"/> class.
        /// </summary>
        public BracketGeometryView()
        {
            // Builds the element tree declared in BracketGeometryView.xaml.
            InitializeComponent();
        }
    }
}
