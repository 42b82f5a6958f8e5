/*
 * Draws a bar chart of a point collection onto the XAML canvas chartCanvas. Every public setter
 * stores its value and calls DrawChart, which clears the canvas and rebuilds everything from the
 * current fields. DrawChart first fixes the data-to-canvas scale factors. DrawRaster then lays a
 * gray grid, and DrawArrows adds axis ticks, labels, two axis arrows and one vertical bar per
 * point, coloured by comparison with LoadRange. Drawing happens in a y-up space, and a render
 * transform on the canvas flips it so data y grows upward on screen. XSize and YSize are canvas
 * lengths, and a value of 0 makes them fall back to the largest X or Y in the data.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace VALDEZO.ChartControll
{
    /// <summary>
    /// Interaction logic for ChartControl.xaml
    /// </summary>
    public partial class ChartControl : UserControl
    {
        /// <summary>
        /// Grid spacing in canvas units used by DrawRaster; any change through RasterSize redraws.
        /// </summary>
        private int _rasterSize = 5;
        private ChartViewModel _viewModel = new ChartViewModel();
        private PointCollection _points;
        /// <summary>
        /// Threshold for the bars: a point whose Y is above it uses _warningColor, all others are
        /// green.
        /// </summary>
        private double _loadRange;
        /// <summary>
        /// Canvas length of the X axis, where 0 means unset and makes XSize return the largest X
        /// instead; _ySize works the same way for Y.
        /// </summary>
        private double _xSize;
        private double _ySize;
        /// <summary>
        /// Tick spacing in data units, chosen by DrawArrows on every draw and read by DrawPolyLine.
        /// </summary>
        private double _stepWithX;
        private double _stepWithY;
        /// <summary>
        /// Size of a tick label box, which is also the minimum canvas spacing between ticks on each
        /// axis.
        /// </summary>
        private int _labelWidth = 50;
        private int _labelHeight = 20;
        /// <summary>
        /// Canvas units per data unit, recomputed by DrawChart before anything is drawn.
        /// </summary>
        private double _xFactor;
        private double _yFactor;
        private System.Windows.Media.Color _warningColor = System.Windows.Media.Colors.Red;
        #region constructor
        public ChartControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Draws right away, while _xSize and _ySize are still 0, so the scale factors use the
        /// fallback sizes from XSize and YSize. Setting XSize and YSize later redraws.
        /// </summary>
        public ChartControl(PointCollection points) : this()
        {
            _points = points;
            DrawChart();
        }
        #endregion

        #region drawing
        private void DrawChart()
        {
            chartCanvas.Children.Clear();

            if (_points == null || _points.Count == 0)
            {
                return;
            }

            // Example: XSize 400 and largest X 200 give _xFactor 2, so a point at X 50 sits 100
            // units right. With _xSize unset, both sides equal the data maximum and the factor is
            // 1.
            _xFactor = XSize / GetMaxX();
            _yFactor = YSize / GetMaxY();

            // The raster goes in first so the ticks, arrows and bars added afterwards are drawn on
            // top of it.
            DrawRaster();
            DrawArrows();

            var transformGroup = new TransformGroup();

            // The group applies the translate before the flip, mapping y to YSize − y: data y 0
            // lands on the bottom edge and y YSize on the top.
            transformGroup.Children.Add(new TranslateTransform(0, -YSize));
            transformGroup.Children.Add(new ScaleTransform(1, -1));

            chartCanvas.RenderTransform = transformGroup;
        }

        public double XSize
        {
            get
            {
                if (_xSize != 0)
                    return _xSize;
                else
                    return GetMaxX();
            }
            // Unlike the other setters, this one redraws even when the value is unchanged.
            set
            {
                _xSize = value;
                DrawChart();
            }
        }

        public double YSize
        {
            get
            {
                if (_ySize != 0)
                    return _ySize;
                else
                    return GetMaxY();
            }
            set
            {
                _ySize = value;
                DrawChart();
            }
        }

        public double LoadRange
        {
            get
            {
                return _loadRange;
            }
            set
            {
                if (_loadRange != value)
                {
                    _loadRange = value;
                    DrawChart();
                }
            }
        }

        public PointCollection Points
        {
            get
            {
                return _points;
            }
            set
            {
                // The comparison is by reference, so editing points inside the same collection
                // does not redraw.
                if (_points != value)
                {
                    _points = value;
                    DrawChart();
                }
            }
        }

        public int RasterSize
        {
            get
            {
                return _rasterSize;
            }
            set
            {
                if (_rasterSize != value)
                {
                    _rasterSize = value;
                    DrawChart();
                }
            }
        }

        public System.Windows.Media.Color WarningColor
        {
            get
            {
                return _warningColor;
            }
            set
            {
                if (_warningColor != value)
                {
                    _warningColor = value;
                    DrawChart();
                }
            }
        }

        /// <summary>
        /// Null gives 0; DrawChart reaches this only with a non-empty collection.
        /// </summary>
        private double GetMaxX()
        {
            if (_points == null)
            {
                return 0;
            }

            var wrappedPoints = _points.Select(p => new { p });
            return wrappedPoints.Max(p2 => p2.p.X);
        }

        private double GetMaxY()
        {
            if (_points == null)
            {
                return 0;
            }

            var wrappedPoints = _points.Select(p => new { p });
            var val = wrappedPoints.Max(p2 => p2.p.Y);            
            // The result is never below 1.6: a largest Y of 0.8 returns 1.6, and 3.2 returns 3.2.
            return val < 1.6 ? 1.6 : val;
        }

        private void DrawArrows()
        {
            // Counts how many label widths fit along the axis: XSize 400 gives 8. Under 50 this is
            // 0, the division below gives infinity, and the step becomes 1000.
            int steps = (int)(XSize / _labelWidth);
            
            // A largest X of 200 over 8 slots is 25, which GetViableStepWidth rounds up to 50.
            _stepWithX = GetViableStepWidth(GetMaxX() / steps);

            // 200 / 50 gives 4 ticks labelled 0, 50, 100 and 150; the loop stops before the
            // maximum itself.
            steps = (int)(GetMaxX() / _stepWithX);

            for (int i = 0; i < steps; i++)
            {
                var line = new System.Windows.Shapes.Line();
                line.Stroke = new SolidColorBrush(Colors.Black);
                // Tick positions are data values times the scale factor, so they line up with the
                // bars.
                line.X1 = i * _stepWithX * _xFactor;
                line.X2 = line.X1;
                line.Y1 = -5;
                line.Y2 = 5;

                chartCanvas.Children.Add(line);


                var label = new TextBlock();
                // Flips the text back so it reads upright after the whole canvas is flipped.
                label.RenderTransform = new ScaleTransform(1, -1);
                label.Width = _labelWidth;
                label.Height = _labelHeight;
                label.TextAlignment = TextAlignment.Center;
                label.Text = (i * _stepWithX).ToString();
                // Centres the label box on the tick.
                label.SetValue(Canvas.LeftProperty, line.X1 - label.Width / 2);
                label.SetValue(Canvas.TopProperty, (double)-5);
                chartCanvas.Children.Add(label);
            }

            // The same scheme runs on the Y axis with the label height. YSize 200 gives 10 slots,
            // and a largest Y of 1.6 gives 0.16, rounded up to 0.5. That yields 3 ticks labelled
            // 0, 0.5 and 1.
            steps = (int)(YSize / _labelHeight);
            
            _stepWithY = GetViableStepWidth(GetMaxY() / steps);

            steps = (int)(GetMaxY() / _stepWithY);

            for (int i = 0; i < steps; i++)
            {
                var line = new System.Windows.Shapes.Line();
                line.Stroke = new SolidColorBrush(Colors.Black);
                line.X1 = -5;
                line.X2 = 5;
                line.Y1 = i * _stepWithY * _yFactor;
                line.Y2 = line.Y1;

                chartCanvas.Children.Add(line);

                var label = new TextBlock();
                label.RenderTransform = new ScaleTransform(1, -1);
                label.Width = _labelWidth;
                label.Height = _labelHeight;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = (i * _stepWithY).ToString();
                label.SetValue(Canvas.LeftProperty, (double)-30);
                // _labelHeight / 2 is integer division, here 10.
                label.SetValue(Canvas.TopProperty, line.Y1 + _labelHeight / 2);
                chartCanvas.Children.Add(label);
            }


            var horArrow = new Arrow();
            horArrow.Stroke = new SolidColorBrush(Colors.Black);
            horArrow.StrokeThickness = 2;

            horArrow.X1 = 0;
            horArrow.Y1 = 0;
            // The axis arrows use XSize and YSize directly, since those are already canvas lengths
            // rather than data values.
            horArrow.X2 = XSize;
            horArrow.Y2 = 0;

            horArrow.HeadHeight = 5;
            horArrow.HeadWidth = 5;

            chartCanvas.Children.Add(horArrow);

            var vertArrow = new Arrow();
            vertArrow.Stroke = new SolidColorBrush(Colors.Black);
            vertArrow.StrokeThickness = 2;

            vertArrow.X1 = 0;
            vertArrow.Y1 = 0;
            vertArrow.X2 = 0;
            vertArrow.Y2 = YSize;

            vertArrow.HeadHeight = 5;
            vertArrow.HeadWidth = 5;

            chartCanvas.Children.Add(vertArrow);

            if (_points != null)
            {
                foreach (var p in _points)
                {
                    // With more than two points, the first and last are left out. The position
                    // comes from IndexOf, which returns the first equal point's index, so for
                    // repeated coordinates the test sees the first occurrence.
                    if (_points.Count > 2 && (_points.IndexOf(p) == 0 || _points.IndexOf(p) == _points.Count - 1))
                    {
                        continue;
                    }

                    var arrow = new Arrow();
                    // A Y exactly equal to _loadRange is still drawn green.
                    arrow.Stroke = new SolidColorBrush(p.Y > _loadRange ? _warningColor : Colors.Green);
                    // A thick stroke and a zero-size head turn the arrow into a plain bar from the
                    // axis up to the scaled Y.
                    arrow.StrokeThickness = 10;

                    arrow.X1 = p.X * _xFactor;
                    arrow.Y1 = 0;
                    arrow.X2 = p.X * _xFactor;
                    arrow.Y2 = p.Y * _yFactor;

                    arrow.HeadHeight = 0;
                    arrow.HeadWidth = 0;

                    chartCanvas.Children.Add(arrow);
                }
            }
        }

        private void DrawRaster()
        {
            int steps = (int)XSize / _rasterSize;
            int interval = steps != 0 ? (int)XSize / steps : 0;

            for (int i = 0; i < steps; i++)
            {
                var line = new System.Windows.Shapes.Line();
                line.Stroke = new SolidColorBrush(Colors.Gray);
                line.X1 = i * interval;
                line.Y1 = 0;
                line.X2 = i * interval;
                line.Y2 = YSize;

                chartCanvas.Children.Add(line);
            }

            steps = (int)YSize / _rasterSize;
            interval = steps != 0 ? (int)YSize / steps : 0;

            for (int i = 0; i < steps; i++)
            {
                var line = new System.Windows.Shapes.Line();
                line.Stroke = new SolidColorBrush(Colors.Gray);
                line.X1 = 0;
                line.Y1 = i * interval;
                line.X2 = XSize;
                line.Y2 = i * interval;

                chartCanvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Maps each point through ToScreenPos with the step widths set by DrawArrows, so those
        /// steps must already be non-zero.
        /// </summary>
        private void DrawPolyLine()
        {
            if (_points != null)
            {
                var line = new System.Windows.Shapes.Polyline();
                line.Stroke = new SolidColorBrush(Colors.Blue);

                foreach (var p in _points)
                {
                    line.Points.Add(new Point(ToScreenPos(p.X, _stepWithX, _labelWidth), ToScreenPos(p.Y, _stepWithY, _labelHeight)));
                }

                chartCanvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Maps a value to a coarse one. Values from just above 1 up to 10 round up, so 3.2 gives
        /// 4. Above 10 they go to the nearest multiple of 10, so 37 gives 40 and 14 gives 10. At or
        /// below 1 they go to the next tenth above, so 0.23 gives about 0.3. Values at or below
        /// 0.05 first get 0.05 added, so 0.02 gives about 0.1.
        /// </summary>
        private double Round(double value)
        {
            bool isAboveOne = value > 1;

            if (isAboveOne)
            {
                if (value <= 10)
                {
                    return Math.Ceiling(value);
                }
            }
            else
            {
                if (value <= 0.05)
                    value += 0.05;
            }

            double retVal;
            if (!isAboveOne)
            {
                retVal = value + .1 - (value % .1);
            }
            else
            {
                retVal = ((int)Math.Round(value / 10)) * 10;                
            }
            return retVal;
        }

        /// <summary>
        /// Scales a value so that one step spans one label size: value 100, step 50 and label width
        /// 50 give 100.
        /// </summary>
        private double ToScreenPos(double value, double stepSize, int labelSize)
        {
            return (value * labelSize) / stepSize;
        }

        private double GetViableStepWidth(double stepWidth)
        {
            // Returns the first entry not below the request, so 25 gives 50 and 0.16 gives 0.5;
            // anything above 1000 gets 1000.
            double[] intevals = new double[] { 0.1, 0.5, 1, 10, 50, 100, 250, 500, 1000 };

            foreach (var v in intevals)
            {
                if (stepWidth <= v)
                    return v;
            }

            return 1000;
        }
        #endregion
    }
}
