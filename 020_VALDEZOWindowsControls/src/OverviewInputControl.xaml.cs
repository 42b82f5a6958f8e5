/*
 * Plain UserControl for the overview input view; its constructor only loads the content declared
 * in the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using VALDEZO.ViewModel;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for OverviewInputControl.xaml
    /// </summary>
    public partial class OverviewInputControl : UserControl
    {

        public OverviewInputControl()
        {
            InitializeComponent();
        }
    }
}
