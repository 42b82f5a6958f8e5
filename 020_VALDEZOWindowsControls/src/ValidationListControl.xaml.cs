using VALDEZO.ViewModel;




namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaktionslogik für ValidationListControl.xaml
    /// </summary>
    public partial class ValidationListControl : InputControlBase<ValidationListControlViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationListControl"/> class.
        /// </summary>
        public ValidationListControl()
        {
            // Only loads the XAML; the message list comes from ValidationListControlViewModel
            // through the base class.
            InitializeComponent();
        }

    }
}
