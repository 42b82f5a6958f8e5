/*
 * Shows points in the chart element thisChart from the XAML. The constructor turns each point into
 * a TelerikChartDataViewModel, sets that list as the chart's DataContext, and gives the first
 * series a background brush that turns red above the value 1. ChartImage renders the chart off
 * screen into a 400 by 400 bitmap each time it is read. DataPoints and ChartData raise
 * PropertyChanged through FirePropertyChanged on every set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.ChartView;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Interop;

namespace VALDEZO.ChartControll
{
    /// <summary>
    /// Interaction logic for TelerikChartControl.xaml
    /// </summary>
    public partial class TelerikChartControl : UserControl, INotifyPropertyChanged
    {
        #region members

        #endregion

        #region constructors
        public TelerikChartControl(PointCollection points, double loadRange, double railLength, string xAxis, string yAxis, System.Drawing.Color warningColor)
        {
            InitializeComponent();
            _chartData = new List<TelerikChartDataViewModel>();
            // Assigns the field directly, so no PropertyChanged is raised during construction.
            _chartData = GetChartData(points);
            this.thisChart.DataContext = _chartData;
            // Layout is updated before Series[0] is read, and the chart must already hold at least
            // one series from the XAML.
            this.thisChart.UpdateLayout();
            this.thisChart.Series[0].Background = GetBrush(points);
        }

        /// <summary>
        /// Passes red as the warning colour.
        /// </summary>
        public TelerikChartControl(PointCollection points, double loadRange, double railLength, string xAxis, string yAxis) : this(points, loadRange, railLength, xAxis, yAxis, System.Drawing.Color.Red)
        {
        }
        #endregion
        #region properties

        /// <summary>
        /// Each read renders a new bitmap instead of returning a stored one.
        /// </summary>
        public ImageSource ChartImage
        {
            get
            {
                return RenderChartImage();
            }
        }

        private PointCollection _dataPoints = new PointCollection();
        public PointCollection DataPoints
        {
            get
            {
                return _dataPoints;
            }

            set
            {
                // Raises the event even when the same collection is assigned again; the ChartData
                // setter does the same.
                _dataPoints = value;
                FirePropertyChanged("DataPoints");
            }
        }

        private List<TelerikChartDataViewModel> _chartData;
        public List<TelerikChartDataViewModel> ChartData
        {
            get
            {
                return _chartData;
            }

            set
            {
                _chartData = value;
                FirePropertyChanged("ChartData");
            }
        }


        public string YAxis => "Y Acchse";
        

        #endregion

        #region methods
        /// <summary>
        /// Creates one view model per point, mapping X to Dx and Y to Value, in the collection's
        /// order.
        /// </summary>
        private List<TelerikChartDataViewModel> GetChartData(PointCollection points)
        {
            List<TelerikChartDataViewModel> viewModels = new List<TelerikChartDataViewModel>();

            foreach (var p in points)
            {
                viewModels.Add(new TelerikChartDataViewModel
                {
                    Dx = p.X,
                    Value = p.Y
                });
            }

            return viewModels;
        }

        private Brush GetBrush(PointCollection points)
        {
            if (points == null)
            {
                return Brushes.Red;
            }
            double yMax = points.Max(p => p.Y);
            // When no value reaches 1, the whole area gets the translucent colour and no red band
            // is drawn.
            if (yMax < 1d)
            {
                BrushConverter cc = new System.Windows.Media.BrushConverter();
                return (Brush)cc.ConvertFromString("#3F9ACD32"); // Almost transparent yellowgreen
            }

            // This is the relative position of the value 1 on a 0 to yMax scale: yMax 4 gives
            // 0.25.
            double relGrenzwert = 1.0 / yMax;
            // The gradient runs from bottom to top. The first two stops share one offset, so the
            // colour changes sharply there: translucent below and red from there up to the top.
            return new LinearGradientBrush()
            {
                StartPoint = new Point(0.5, 1),
                EndPoint = new Point(0.5, 0),
                GradientStops =
                {
                    new GradientStop((Color)ColorConverter.ConvertFromString("#3F9ACD32"), relGrenzwert), // Almost transparent yellowgreen
                    new GradientStop(System.Windows.Media.Colors.Red, relGrenzwert),
                    new GradientStop(System.Windows.Media.Colors.Red, 1)
                }
            };
        }

        private ImageSource RenderChartImage()
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);
            // Arranging at a fixed size gives the chart a layout even if it was never shown, so
            // Render has something to draw.
            this.thisChart.Arrange(new Rect(new Size(400, 400)));
            this.thisChart.UpdateLayout();
            bitmap.Render(thisChart);

            return bitmap;
        }

        private void SaveBitmap(RenderTargetBitmap bmp)
        {
            // Encodes the bitmap as a single PNG frame and writes it to a fixed file path,
            // replacing any existing file.
            PngBitmapEncoder pngImage = new PngBitmapEncoder();

            pngImage.Frames.Add(BitmapFrame.Create(bmp));          

            using (var stream = File.Create("C:/Tmp/Chart.png"))
                pngImage.Save(stream);
        }

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
