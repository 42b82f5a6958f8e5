/*
 * Creates its own PrintOptionControlViewModel and sets it as DataContext, so the XAML bindings
 * read and write the print options held by the shared printing service.
 */
using SellaVia.WPF.Controlls;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.MergedPrinting
{
    /// <summary>
    /// Interaction logic for PrintOptionControl.xaml
    /// </summary>
    public partial class PrintOptionControl : UserControl
    {
        private PrintOptionControlViewModel viewModel;
        public PrintOptionControl()
        {
            this.InitializeComponent();
            viewModel = new PrintOptionControlViewModel();
            this.DataContext = viewModel;
        }
    }
}
