/*
 * Plain UserControl for the load input view; its constructor only loads the content declared in
 * the XAML and adds no other logic.
 */
using System.Windows.Controls;
using VALDEZO.ViewModel.Loads;
using Microsoft.Win32;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for LoadInputControl.xaml
    /// </summary>
    public partial class LoadInputControl : UserControl
    {
        #region - ctors and disposable -

        public LoadInputControl()
        {
            InitializeComponent();
        }

        #endregion - ctors and disposable -
    }
}
