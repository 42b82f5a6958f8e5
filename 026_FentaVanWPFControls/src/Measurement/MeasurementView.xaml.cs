namespace FentaVan.WPF.Controls.Measurement
{
	using System.Windows.Controls;
    using System.Windows;
	
	/// <summary>
	/// Interaction logic for MeasurementView.xaml
	/// </summary>
	public partial class MeasurementView
    {
        /// <summary>
        /// Code-behind of a resource dictionary; it only loads the XAML.
        /// </summary>
        public MeasurementView()
        {
			this.InitializeComponent();
		}
	}
}
