/*
 * Hosts the 3D view supplied by the application's IControlService, fetched when the control is
 * built and placed into Graphic3D once the control has loaded.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System.Windows;
using System.Windows.Controls;


namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for GraphicControl.xaml
    /// </summary>
    public partial class GraphicControl : UserControl
    {
        public GraphicControl()
        {
            InitializeComponent();
            ControlService = ApplicationServices.getService<IControlService>();
        }

        public IControlService ControlService { get; set; }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Without a service, Graphic3D keeps whatever content the XAML gives it; a service
            // assigned before Loaded fires is the one used.
            if (ControlService != null)
            {
                Graphic3D.Content = ControlService.View3D;
            }
        }
    }
}
