/*
 * Code-behind for an InputControlBase bound to SimpleLoadInputControlViewModel. It only loads its
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// SimpleLoadInputControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SimpleLoadInputControl : InputControlBase<SimpleLoadInputControlViewModel>
    {
        public SimpleLoadInputControl()
        {
            InitializeComponent();
        }
    }
}
