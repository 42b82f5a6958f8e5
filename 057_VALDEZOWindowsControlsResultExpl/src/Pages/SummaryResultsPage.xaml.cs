namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// The Summary Results Page
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    public partial class SummaryResultsPage : UserControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryResultsPage"/> class.
        /// </summary>
        public SummaryResultsPage()
            : base()
        {
            // Has no behaviour of its own; the markup holds only an empty grid.
            this.InitializeComponent();
        }
    }
}
