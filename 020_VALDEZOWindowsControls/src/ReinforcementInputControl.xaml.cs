/*
 * Code-behind for a plain UserControl. It only loads its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

using SellaVia.WPF.Controlls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// ReinforcementInputControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ReinforcementInputControl : UserControl
    {
        public ReinforcementInputControl()
        {
            InitializeComponent();
        }

    }
}
