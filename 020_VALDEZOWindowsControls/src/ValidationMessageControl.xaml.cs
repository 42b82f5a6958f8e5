namespace VALDEZO.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für ValidationMessageControl.xaml
    /// </summary>
    public partial class ValidationMessageControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationMessageControl"/> class.
        /// </summary>
        public ValidationMessageControl()
        {
            // Only loads the XAML; this control has no view model and no logic of its own.
            InitializeComponent();
        }
    }
}
