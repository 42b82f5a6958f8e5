/*
 * WPF user control that hosts a WinForms chart through a WindowsFormsHost placed in layoutGrid,
 * and exposes that chart's image. The Obsolete attribute has its error flag set to true, so any
 * code that references this type fails to compile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VALDEZO.ChartControll;

namespace VALDEZO.ChartControll
{
    /// <summary>
    /// Interaction logic for MSChartControl.xaml
    /// </summary>
    [Obsolete("Wegen WinForms-Hosting bitte nicht weiter verwenden!", true)]
    public partial class MSChartControl : UserControl
    {
        private WinFormsChartControl wfChartControl;

        public MSChartControl(PointCollection points, double loadRange, double railLength, string xAxis, string yAxis,
            System.Drawing.Color warningColor)
        {
            InitializeComponent();
            // Any exception while building or attaching the host is caught, so the control is
            // still constructed, but layoutGrid may then lack the chart.
            try
            {
                var host = new System.Windows.Forms.Integration.WindowsFormsHost();

                wfChartControl = new WinFormsChartControl(points, loadRange, railLength, xAxis, yAxis, warningColor);

                wfChartControl.Show();

                host.Child = this.wfChartControl;

                this.layoutGrid.Children.Add(host);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Overload that uses red as the warning colour.
        /// </summary>
        public MSChartControl(PointCollection points, double loadRange, double railLength, string xAxis, string yAxis)
            : this(points, loadRange, railLength, xAxis, yAxis, System.Drawing.Color.Red)
        {
        }

        public ImageSource ChartImage
        {
            get
            {
                // Yields null when the chart was never created or when reading its image throws.
                try
                {
                    return wfChartControl != null ? wfChartControl.ChartImage : null;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
