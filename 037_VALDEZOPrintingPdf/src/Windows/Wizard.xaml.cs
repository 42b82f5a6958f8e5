using System.Windows;

namespace VALDEZO.Printing.Pdf.Windows
{
    /// <summary>
    /// The PDF printing wizard; its DataContext is the WizardViewModel, whose Ok button closes it
    /// with a positive result.
    /// </summary>
    public partial class Wizard : Window
    {
        public Wizard()
        {
            InitializeComponent();
        }
    }
}
