/*
 * Plain UserControl for a load list view; its constructor only builds the content declared in the
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.ViewModel.Loads;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for LoadListView.xaml
    /// </summary>
    public partial class LoadListView : UserControl
    {
        #region - ctors and disposable -

        public LoadListView()
        {
            InitializeComponent();
        }

        #endregion - ctors and disposable -
    }

}
