/*
 * Builds a column chart from a point collection in the designer's chart and snapshots it into a
 * bitmap during construction. The constructor stores its arguments and then calls Init. Init fills
 * one series, colours points above the load range with the warning colour, sizes the axes and
 * tries DrawToBitmap. ChartImage turns that stored bitmap into a WPF ImageSource on each read, or
 * returns null when Init could not draw.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.Windows.Forms.DataVisualization.Charting;

namespace VALDEZO.ChartControll
{
    public partial class WinFormsChartControl : System.Windows.Forms.UserControl
    {
        private PointCollection _points;
        private double _loadRange;
        private double _railLength;
        /// <summary>
        /// Snapshot taken in Init, which is null when drawing was skipped or failed.
        /// </summary>
        private Bitmap _bmp;

        /// <summary>
        /// Passes red as the warning colour.
        /// </summary>
        public WinFormsChartControl(PointCollection points, double loadRange, double railLength, string xAxis, string yAxis) : this(points, loadRange, railLength, xAxis, yAxis, System.Drawing.Color.Red)
        {
            
        }

        private System.Drawing.Color _warningColor = System.Drawing.Color.Red;
        public WinFormsChartControl(PointCollection points, double loadRange, double railLength, string xAxis, string yAxis, System.Drawing.Color warningColor)
        {
            InitializeComponent();
            _warningColor = warningColor;
            _loadRange = loadRange;
            _railLength = railLength;
            _points = points;
            _xAxisDescription = xAxis;
            _yAxisDescription = yAxis;
            // Init reads every field set above, so it has to run last.
            Init();
        }

        /// <summary>
        /// Frees the GDI bitmap handle that ToImageSource obtains from GetHbitmap.
        /// </summary>
        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr hObject);

        private string _xAxisDescription;
        private string _yAxisDescription;

        private void Init()
        {
            _bmp = null;


            // Clears earlier series so only the one built here remains.
            this.chart.Series.Clear();

            Series series1 = new Series();
            series1.BorderColor = System.Drawing.Color.Khaki;
            series1.Color = System.Drawing.Color.YellowGreen;
            series1.ChartType = SeriesChartType.Column;
            series1.CustomProperties = "PointWidth=0.3, PixelPointDepth=20";
            series1.ChartArea = "chartArea";

            // The X axis ends at the rail length. The Y axis starts out ending at 2 in steps of
            // 0.1, and the points below may widen it.
            chart.ChartAreas["chartArea"].AxisX.Maximum = _railLength;
            chart.ChartAreas["chartArea"].AxisY.Maximum = 2;
            chart.ChartAreas["chartArea"].AxisX.Title = _xAxisDescription;
            chart.ChartAreas["chartArea"].AxisY.Title = _yAxisDescription;

            chart.ChartAreas["chartArea"].AxisY.Interval = 0.1;
            foreach (var p in _points)
            {
                DataPoint pd = new DataPoint(p.X, p.Y);

                // A Y equal to the load range keeps the series colour.
                if (p.Y > _loadRange)
                {
                    pd.Color = _warningColor;
                    pd.BorderColor = System.Drawing.Color.DarkOrange;
                }

                // Values between 2 and 10 raise the Y maximum to their ceiling, so 3.2 gives 4,
                // with a coarser 0.5 interval. Math.Max keeps the largest such maximum across all
                // points.
                if (p.Y > 2 && p.Y < 10)
                {
                    chart.ChartAreas["chartArea"].AxisY.Maximum = Math.Max(chart.ChartAreas["chartArea"].AxisY.Maximum, Math.Ceiling(p.Y));
                    chart.ChartAreas["chartArea"].AxisY.Interval = 0.5;
                }

                // Anything above 10 caps the maximum at 10, and later smaller points cannot lower
                // it because of the Math.Max above. A Y of exactly 2 or exactly 10 matches neither
                // branch.
                if (p.Y > 10)
                {
                    chart.ChartAreas["chartArea"].AxisY.Maximum = 10;
                    chart.ChartAreas["chartArea"].AxisY.Interval = 0.5;
                }

                series1.Points.Add(pd);
            }

            this.chart.Series.Add(series1);
            // Sized to the control's current bounds, which DrawToBitmap fills below.
            _bmp = new Bitmap(Bounds.Width, Bounds.Height);
            
            try
            {
                // Draws only while no window handle exists and the control is not disposed;
                // otherwise the bitmap is released and stays null.
                if (!IsHandleCreated && !IsDisposed)
                {
                    // True when every point's Y values are finite, so a single NaN or infinite
                    // value skips drawing.
                    if (!series1.Points.Where(n => n.YValues.Where(m => double.IsInfinity(m) || double.IsNaN(m)).Any()).Any(n => n.YValues.Any(m => double.IsInfinity(m) || double.IsNaN(m))))
                    {
                        this.DrawToBitmap(_bmp, Bounds);
                    }
                    else
                    {
                        _bmp.Dispose();
                        _bmp = null;
                    }
                }
                else
                {
                    _bmp.Dispose();
                    _bmp = null;
                }
            }
            catch (ArgumentException)
            {
                // An ArgumentException while drawing also leaves no snapshot, so ChartImage
                // returns null.
                _bmp.Dispose();
                _bmp = null;
            }
            
        }

        private ImageSource ToImageSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a GDI handle that must be released with DeleteObject.
            IntPtr ptr = bitmap.GetHbitmap(); //obtain the Hbitmap
            try
            {
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
               ptr,
               IntPtr.Zero,
               Int32Rect.Empty,
              System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(bitmap.Width, bitmap.Height));
            }
            finally
            {
                // Placed in finally so the handle is released even when the conversion throws.
                DeleteObject(ptr);
            }
        }
        
        public ImageSource ChartImage
        {
            get
            {
                // Converts on every read, so each call returns a new ImageSource built from the
                // same snapshot.
                if(_bmp != null)
                    return ToImageSource(_bmp);                

                return null;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
