namespace VALDEZO.Windows.Controls.Host
{
    using System.Windows.Controls;
    /// <summary>
    /// Interaktionslogik für LegacyConcreteView.xaml
    /// </summary>
    public partial class LegacyConcreteView : UserControl
    {
        /// <summary>
        /// Initialisiert a new instance of the <see cref="LegacyConcreteView"/> class.
        /// </summary>
        public LegacyConcreteView()
        {
            // Builds the element tree declared in LegacyConcreteView.xaml.
            InitializeComponent();
        }

    }
}
