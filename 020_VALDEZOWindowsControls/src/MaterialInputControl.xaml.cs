/*
 * Code-behind for the material input view, typed to MaterialInputControlViewModel through
 * InputControlBase; it does nothing beyond building the XAML content.
 */
using VALDEZO.ViewModel.Loads;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for MaterialInputControl.xaml
    /// </summary>
    public partial class MaterialInputControl : InputControlBase<MaterialInputControlViewModel>
    {
        #region - ctors and disposable -
        public MaterialInputControl()
        {
            InitializeComponent();
        }
        #endregion - ctors and disposable -
    }
}
