using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace VALDEZO.Windows
{
    /// <summary>
    /// Interaction logic for WaitWindow.xaml
    /// </summary>
    public partial class WaitWindow : Window
    {
        public WaitWindow()
        {
            InitializeComponent();

            // start wait curser animation
            var sbdRotate = (Storyboard)FindResource("sbdLabelRotation");
            // The storyboard repeats forever, one full turn per second, until the window closes.
            sbdRotate.Begin(this);

            UpdateLayout();

            // escape key close the window
            this.KeyDown += (sender, e) => { if (e.Key == Key.Escape) Close(); };

            // close the window at any mouse click down
            this.MouseLeftButtonDown += (sender, e) => Close();
        }
    }
}
