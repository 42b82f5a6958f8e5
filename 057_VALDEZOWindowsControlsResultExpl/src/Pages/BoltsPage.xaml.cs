/*
 * Code-behind that loads the page's XAML in the constructor and contains no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer;
using VALDEZO.Services;
using SellaVia;
using SellaVia.WPF.Controlls;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for BoltsPage.xaml
    /// </summary>
    public partial class BoltsPage : UserControl
    {
        public BoltsPage()
        {
            InitializeComponent();
        }
    }
}
