// Stand-in for System.Windows.Forms.DataVisualization (MS Chart Controls, not part of .NET 10 and
// not served): the Chart members 033's WinFormsChartControl sets. The chart paints a plain 2D column
// chart (background, axes with titles and grid steps, one column per point in its colours), so
// DrawToBitmap gives a picture of the data; 3D style, scale breaks and custom properties are kept
// but not drawn.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;

    /// <summary>Chart types of a series.</summary>
    public enum SeriesChartType
    {
        Point,
        Line,
        Bar,
        Column,
        Area
    }

    /// <summary>Gradient directions of a background.</summary>
    public enum GradientStyle
    {
        None,
        LeftRight,
        TopBottom,
        Center,
        DiagonalLeft,
        DiagonalRight,
        HorizontalCenter,
        VerticalCenter
    }

    /// <summary>Lighting of a 3D chart area.</summary>
    public enum LightStyle
    {
        None,
        Simplistic,
        Realistic
    }

    /// <summary>3D settings of a chart area.</summary>
    public class ChartArea3DStyle
    {
        /// <summary>Gets or sets whether the area is drawn in 3D.</summary>
        public bool Enable3D { get; set; }

        /// <summary>Gets or sets the lighting.</summary>
        public LightStyle LightStyle { get; set; }

        /// <summary>Gets or sets the depth of the points in percent.</summary>
        public int PointDepth { get; set; }

        /// <summary>Gets or sets the wall width in pixels.</summary>
        public int WallWidth { get; set; }
    }

    /// <summary>Scale break settings of an axis.</summary>
    public class AxisScaleBreakStyle
    {
        /// <summary>Gets or sets the share of empty space (percent) that gets collapsed.</summary>
        public int CollapsibleSpaceThreshold { get; set; }
    }

    /// <summary>An axis of a chart area. NaN minimum or maximum means "from the data".</summary>
    public class Axis
    {
        /// <summary>Initializes an axis with automatic range.</summary>
        public Axis()
        {
            this.Minimum = double.NaN;
            this.Maximum = double.NaN;
            this.Crossing = double.NaN;
            this.Title = string.Empty;
            this.ScaleBreakStyle = new AxisScaleBreakStyle();
        }

        /// <summary>Gets or sets where the other axis crosses (double.MinValue: at the minimum).</summary>
        public double Crossing { get; set; }

        /// <summary>Gets or sets the axis minimum.</summary>
        public double Minimum { get; set; }

        /// <summary>Gets or sets the axis maximum.</summary>
        public double Maximum { get; set; }

        /// <summary>Gets or sets the axis title.</summary>
        public string Title { get; set; }

        /// <summary>Gets or sets the step of labels and grid lines (0: automatic).</summary>
        public double Interval { get; set; }

        /// <summary>Gets the scale break settings.</summary>
        public AxisScaleBreakStyle ScaleBreakStyle { get; private set; }
    }

    /// <summary>Position of an element in percent of the chart.</summary>
    public class ElementPosition
    {
        /// <summary>Initializes an automatic position.</summary>
        public ElementPosition()
        {
            this.Auto = true;
        }

        /// <summary>Gets or sets whether the position is worked out by the chart.</summary>
        public bool Auto { get; set; }

        /// <summary>Gets or sets the left edge in percent.</summary>
        public float X { get; set; }

        /// <summary>Gets or sets the top edge in percent.</summary>
        public float Y { get; set; }

        /// <summary>Gets or sets the width in percent.</summary>
        public float Width { get; set; }

        /// <summary>Gets or sets the height in percent.</summary>
        public float Height { get; set; }
    }

    /// <summary>A plotting area of a chart.</summary>
    public class ChartArea
    {
        /// <summary>Initializes an area.</summary>
        public ChartArea()
        {
            this.Area3DStyle = new ChartArea3DStyle();
            this.AxisX = new Axis();
            this.AxisY = new Axis();
            this.Position = new ElementPosition();
        }

        /// <summary>Gets or sets the name series refer to.</summary>
        public string Name { get; set; }

        /// <summary>Gets the 3D settings.</summary>
        public ChartArea3DStyle Area3DStyle { get; private set; }

        /// <summary>Gets the X axis.</summary>
        public Axis AxisX { get; private set; }

        /// <summary>Gets the Y axis.</summary>
        public Axis AxisY { get; private set; }

        /// <summary>Gets the position in the chart.</summary>
        public ElementPosition Position { get; private set; }
    }

    /// <summary>The chart areas, also found by name.</summary>
    public class ChartAreaCollection : Collection<ChartArea>
    {
        /// <summary>Gets the area named <paramref name="name"/>.</summary>
        public ChartArea this[string name]
        {
            get { return this.First(a => a.Name == name); }
        }
    }

    /// <summary>One point of a series.</summary>
    public class DataPoint
    {
        /// <summary>Initializes a point at <paramref name="xValue"/> with the value <paramref name="yValue"/>.</summary>
        public DataPoint(double xValue, double yValue)
        {
            this.XValue = xValue;
            this.YValues = new[] { yValue };
        }

        /// <summary>Gets or sets the X value.</summary>
        public double XValue { get; set; }

        /// <summary>Gets or sets the Y values.</summary>
        public double[] YValues { get; set; }

        /// <summary>Gets or sets the fill colour (empty: the series colour).</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets the border colour (empty: the series border colour).</summary>
        public Color BorderColor { get; set; }
    }

    /// <summary>The points of a series.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
    }

    /// <summary>A data series.</summary>
    public class Series
    {
        /// <summary>Initializes an empty series.</summary>
        public Series()
        {
            this.Points = new DataPointCollection();
        }

        /// <summary>Gets or sets the fill colour.</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets the border colour.</summary>
        public Color BorderColor { get; set; }

        /// <summary>Gets or sets the chart type.</summary>
        public SeriesChartType ChartType { get; set; }

        /// <summary>Gets or sets type-specific settings ("Name=Value, ...").</summary>
        public string CustomProperties { get; set; }

        /// <summary>Gets or sets the name of the area the series is drawn in.</summary>
        public string ChartArea { get; set; }

        /// <summary>Gets the points.</summary>
        public DataPointCollection Points { get; private set; }
    }

    /// <summary>The series of a chart.</summary>
    public class SeriesCollection : Collection<Series>
    {
    }

    /// <summary>
    /// A chart control.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        /// <summary>Initializes an empty chart.</summary>
        public Chart()
        {
            this.ChartAreas = new ChartAreaCollection();
            this.Series = new SeriesCollection();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>Gets or sets the background gradient.</summary>
        [DefaultValue(GradientStyle.None)]
        public GradientStyle BackGradientStyle { get; set; }

        /// <summary>Gets the chart areas.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartAreaCollection ChartAreas { get; private set; }

        /// <summary>Gets the series.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SeriesCollection Series { get; private set; }

        /// <inheritdoc />
        public void BeginInit()
        {
        }

        /// <inheritdoc />
        public void EndInit()
        {
            this.Invalidate();
        }

        /// <inheritdoc />
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var bounds = this.ClientRectangle;
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            if (this.BackGradientStyle == GradientStyle.LeftRight)
            {
                using (var brush = new LinearGradientBrush(bounds, this.BackColor, Color.White, LinearGradientMode.Horizontal))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
            else
            {
                using (var brush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
        }

        /// <inheritdoc />
        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (var area in this.ChartAreas)
            {
                this.PaintArea(e.Graphics, area);
            }

            base.OnPaint(e);
        }

        private void PaintArea(Graphics g, ChartArea area)
        {
            var series = this.Series.Where(s => s.ChartArea == area.Name || (s.ChartArea == null && area == this.ChartAreas[0])).ToList();
            var points = series.SelectMany(s => s.Points.Select(p => new { Series = s, Point = p })).ToList();

            var position = area.Position;
            var client = this.ClientRectangle;
            var outer = position.Auto
                ? RectangleF.Inflate(client, -client.Width * 0.03f, -client.Height * 0.03f)
                : new RectangleF(client.Width * position.X / 100f, client.Height * position.Y / 100f, client.Width * position.Width / 100f, client.Height * position.Height / 100f);

            // Room for the labels and titles left of and below the plot.
            var plot = RectangleF.FromLTRB(outer.Left + 60, outer.Top + 10, outer.Right - 10, outer.Bottom - 45);
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }

            var xs = points.Select(p => p.Point.XValue).ToList();
            var ys = points.SelectMany(p => p.Point.YValues).Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            var xMin = !double.IsNaN(area.AxisX.Minimum) ? area.AxisX.Minimum : (xs.Count > 0 ? Math.Min(0, xs.Min()) : 0);
            var xMax = !double.IsNaN(area.AxisX.Maximum) ? area.AxisX.Maximum : (xs.Count > 0 ? xs.Max() + 1 : 1);
            var yMin = !double.IsNaN(area.AxisY.Minimum) ? area.AxisY.Minimum : (ys.Count > 0 ? Math.Min(0, ys.Min()) : 0);
            var yMax = !double.IsNaN(area.AxisY.Maximum) ? area.AxisY.Maximum : (ys.Count > 0 ? ys.Max() : 1);
            if (xMax <= xMin)
            {
                xMax = xMin + 1;
            }

            if (yMax <= yMin)
            {
                yMax = yMin + 1;
            }

            Func<double, float> toX = x => plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> toY = y => plot.Bottom - (float)((Math.Min(Math.Max(y, yMin), yMax) - yMin) / (yMax - yMin) * plot.Height);

            using (var plotBrush = new SolidBrush(Color.FromArgb(235, 255, 255, 255)))
            using (var gridPen = new Pen(Color.LightGray))
            using (var axisPen = new Pen(Color.Black))
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                g.FillRectangle(plotBrush, plot);

                var yStep = area.AxisY.Interval > 0 ? area.AxisY.Interval : (yMax - yMin) / 10;
                for (var y = yMin; y <= yMax + yStep / 1000; y += yStep)
                {
                    var py = toY(y);
                    g.DrawLine(gridPen, plot.Left, py, plot.Right, py);
                    var label = y.ToString("0.##");
                    var size = g.MeasureString(label, font);
                    g.DrawString(label, font, Brushes.Black, plot.Left - size.Width - 4, py - size.Height / 2);
                }

                var xStep = area.AxisX.Interval > 0 ? area.AxisX.Interval : (xMax - xMin) / 10;
                for (var x = xMin; x <= xMax + xStep / 1000; x += xStep)
                {
                    var px = toX(x);
                    var label = x.ToString("0.##");
                    var size = g.MeasureString(label, font);
                    g.DrawString(label, font, Brushes.Black, px - size.Width / 2, plot.Bottom + 2);
                }

                // Columns: one per point, a third of the average point spacing wide.
                var width = Math.Max(2f, plot.Width / Math.Max(1, points.Count) * 0.3f);
                var baseY = toY(Math.Max(yMin, 0));
                foreach (var item in points.Where(p => p.Series.ChartType == SeriesChartType.Column))
                {
                    var y = item.Point.YValues[0];
                    if (double.IsNaN(y) || double.IsInfinity(y))
                    {
                        continue;
                    }

                    var px = toX(item.Point.XValue);
                    var py = toY(y);
                    var rect = RectangleF.FromLTRB(px - width / 2, Math.Min(py, baseY), px + width / 2, Math.Max(py, baseY));
                    var fill = item.Point.Color.IsEmpty ? item.Series.Color : item.Point.Color;
                    var border = item.Point.BorderColor.IsEmpty ? item.Series.BorderColor : item.Point.BorderColor;
                    using (var brush = new SolidBrush(fill.IsEmpty ? Color.SteelBlue : fill))
                    {
                        g.FillRectangle(brush, rect);
                    }

                    if (!border.IsEmpty)
                    {
                        using (var pen = new Pen(border))
                        {
                            g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                        }
                    }
                }

                g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);

                if (!string.IsNullOrEmpty(area.AxisX.Title))
                {
                    var size = g.MeasureString(area.AxisX.Title, font);
                    g.DrawString(area.AxisX.Title, font, Brushes.Black, plot.Left + (plot.Width - size.Width) / 2, plot.Bottom + 20);
                }

                if (!string.IsNullOrEmpty(area.AxisY.Title))
                {
                    var size = g.MeasureString(area.AxisY.Title, font);
                    var state = g.Save();
                    g.TranslateTransform(outer.Left + 2, plot.Top + (plot.Height + size.Width) / 2);
                    g.RotateTransform(-90);
                    g.DrawString(area.AxisY.Title, font, Brushes.Black, 0, 0);
                    g.Restore(state);
                }
            }
        }
    }
}
