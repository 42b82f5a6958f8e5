/*
 * Plain UserControl for the partial safety factor view, with no logic beyond loading its XAML
 * content.
 */
using VALDEZO.ViewModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for PartialSafetyFactorControl.xaml
    /// </summary>
    public partial class PartialSafetyFactorControl : UserControl
    {
        public PartialSafetyFactorControl()
        {
            InitializeComponent();
        }
    }
}
