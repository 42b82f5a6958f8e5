/*
 * Code-behind for the load corridor view; it only builds the XAML content, with its view model
 * type fixed by the InputControlBase argument.
 */
using System.Windows;

using VALDEZO.ViewModel.Loads;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for LoadCorridorControl.xaml
    /// </summary>
    public partial class LoadCorridorControl : InputControlBase<LoadCorridorControlViewModel>
    {
        #region - ctors and disposable -

        public LoadCorridorControl()
        {
            InitializeComponent();
        }

        #endregion - ctors and disposable -
    }
}
