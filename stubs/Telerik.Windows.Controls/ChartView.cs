// Stand-in for Telerik UI for WPF (commercial, not served): RadCartesianChart with a categorical
// horizontal axis, a linear vertical axis and bar series, as 033's TelerikChartControl.xaml and
// 057's summary pages use them. The chart draws its bars for real: one bar per item of each bar
// series (category and value read by property name), all bars of a series filled with one brush
// spread from the base line to the tallest bar, plus the two axes and the category labels.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Telerik.Windows.Controls.ChartView;

    /// <summary>
    /// The series of a chart.
    /// </summary>
    public class SeriesCollection : ObservableCollection<CartesianSeries>
    {
    }

    /// <summary>
    /// A chart with a horizontal and a vertical axis.
    /// </summary>
    [ContentProperty("Series")]
    public class RadCartesianChart : Control
    {
        /// <summary>Identifies the <see cref="HorizontalAxis"/> property.</summary>
        public static readonly DependencyProperty HorizontalAxisProperty = DependencyProperty.Register(
            "HorizontalAxis", typeof(CartesianAxis), typeof(RadCartesianChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>Identifies the <see cref="VerticalAxis"/> property.</summary>
        public static readonly DependencyProperty VerticalAxisProperty = DependencyProperty.Register(
            "VerticalAxis", typeof(CartesianAxis), typeof(RadCartesianChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>Room left of and below the plot for labels.</summary>
        private const double Margin = 30;

        private SeriesCollection m_series;

        /// <summary>Initializes a chart without series.</summary>
        public RadCartesianChart()
        {
            this.Series = new SeriesCollection();
        }

        /// <summary>Gets or sets the horizontal axis.</summary>
        public CartesianAxis HorizontalAxis
        {
            get { return (CartesianAxis)this.GetValue(HorizontalAxisProperty); }
            set { this.SetValue(HorizontalAxisProperty, value); }
        }

        /// <summary>Gets or sets the vertical axis.</summary>
        public CartesianAxis VerticalAxis
        {
            get { return (CartesianAxis)this.GetValue(VerticalAxisProperty); }
            set { this.SetValue(VerticalAxisProperty, value); }
        }

        /// <summary>Gets the series of the chart.</summary>
        public SeriesCollection Series
        {
            get
            {
                return this.m_series;
            }

            set
            {
                if (this.m_series != null)
                {
                    this.m_series.CollectionChanged -= this.OnSeriesChanged;
                    this.OnSeriesChanged(this.m_series, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, this.m_series.ToList(), 0));
                }

                this.m_series = value;
                this.m_series.CollectionChanged += this.OnSeriesChanged;
                this.OnSeriesChanged(this.m_series, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, this.m_series.ToList(), 0));
            }
        }

        /// <inheritdoc />
        protected override System.Collections.IEnumerator LogicalChildren
        {
            get { return this.Series.GetEnumerator(); }
        }

        /// <inheritdoc />
        protected override void OnRender(DrawingContext drawingContext)
        {
            var size = this.RenderSize;
            if (this.Background != null)
            {
                drawingContext.DrawRectangle(this.Background, null, new Rect(size));
            }

            var plot = new Rect(Margin, 5, Math.Max(0, size.Width - Margin - 5), Math.Max(0, size.Height - Margin - 5));
            var pen = new Pen(Brushes.Black, 1);
            var dip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            var typeface = new Typeface("Segoe UI");

            var bars = this.Series.OfType<BarSeries>().Select(s => new { Series = s, Points = s.GetPoints() }).ToList();
            var count = bars.Count == 0 ? 0 : bars.Max(b => b.Points.Count);
            var max = bars.SelectMany(b => b.Points).Select(p => p.Value).Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).DefaultIfEmpty(0).Max();
            if (max <= 0)
            {
                max = 1;
            }

            if (count > 0 && plot.Width > 0 && plot.Height > 0)
            {
                var slot = plot.Width / count;
                var barWidth = slot * 0.7 / bars.Count;
                for (var s = 0; s < bars.Count; s++)
                {
                    var geometry = new GeometryGroup();
                    for (var i = 0; i < bars[s].Points.Count; i++)
                    {
                        var value = bars[s].Points[i].Value;
                        if (double.IsNaN(value) || double.IsInfinity(value) || value <= 0)
                        {
                            continue;
                        }

                        var height = value / max * plot.Height;
                        var left = plot.Left + i * slot + slot * 0.15 + s * barWidth;
                        geometry.Children.Add(new RectangleGeometry(new Rect(left, plot.Bottom - height, barWidth, height)));
                    }

                    drawingContext.DrawGeometry(bars[s].Series.Background ?? Brushes.SteelBlue, null, geometry);
                }

                var labels = bars[0].Points;
                for (var i = 0; i < labels.Count; i++)
                {
                    var text = new FormattedText(Convert.ToString(labels[i].Category, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 10, Brushes.Black, dip);
                    drawingContext.DrawText(text, new Point(plot.Left + (i + 0.5) * slot - text.Width / 2, plot.Bottom + 3));
                }
            }

            if (this.VerticalAxis != null)
            {
                drawingContext.DrawLine(pen, plot.TopLeft, plot.BottomLeft);
                var text = new FormattedText(max.ToString("0.##", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 10, Brushes.Black, dip);
                drawingContext.DrawText(text, new Point(Math.Max(0, plot.Left - text.Width - 2), plot.Top));
            }

            if (this.HorizontalAxis != null)
            {
                drawingContext.DrawLine(pen, plot.BottomLeft, plot.BottomRight);
            }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (CartesianSeries series in e.OldItems)
                {
                    this.RemoveLogicalChild(series);
                    series.Owner = null;
                }
            }

            if (e.NewItems != null)
            {
                foreach (CartesianSeries series in e.NewItems)
                {
                    this.AddLogicalChild(series);
                    series.Owner = this;
                }
            }

            this.InvalidateVisual();
        }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// An axis of a cartesian chart.
    /// </summary>
    public abstract class CartesianAxis : Control
    {
    }

    /// <summary>
    /// An axis of categories (one slot per data item).
    /// </summary>
    public class CategoricalAxis : CartesianAxis
    {
    }

    /// <summary>
    /// An axis of numbers.
    /// </summary>
    public class LinearAxis : CartesianAxis
    {
    }

    /// <summary>
    /// A series of a cartesian chart: its items and the brush of its points.
    /// </summary>
    public abstract class CartesianSeries : Control
    {
        /// <summary>Identifies the <see cref="ItemsSource"/> property.</summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(CartesianSeries), new PropertyMetadata(null));

        /// <summary>Gets or sets the data items.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        internal FrameworkElement Owner { get; set; }

        /// <inheritdoc />
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (this.Owner != null)
            {
                this.Owner.InvalidateVisual();
            }
        }
    }

    /// <summary>
    /// A series drawn as bars: one bar per item, its category and value read from the item's
    /// properties named by <see cref="CategoryBinding"/> and <see cref="ValueBinding"/>.
    /// </summary>
    public class BarSeries : CartesianSeries
    {
        /// <summary>Gets or sets the name of the item property that gives the category.</summary>
        public string CategoryBinding { get; set; }

        /// <summary>Gets or sets the name of the item property that gives the value.</summary>
        public string ValueBinding { get; set; }

        internal List<BarPoint> GetPoints()
        {
            var points = new List<BarPoint>();
            if (this.ItemsSource == null)
            {
                return points;
            }

            foreach (var item in this.ItemsSource)
            {
                var value = Read(item, this.ValueBinding);
                points.Add(new BarPoint
                {
                    Category = Read(item, this.CategoryBinding),
                    Value = value == null ? double.NaN : System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture)
                });
            }

            return points;
        }

        private static object Read(object item, string property)
        {
            if (item == null || string.IsNullOrEmpty(property))
            {
                return item;
            }

            var info = item.GetType().GetProperty(property);
            return info == null ? null : info.GetValue(item, null);
        }

        internal sealed class BarPoint
        {
            public object Category { get; set; }

            public double Value { get; set; }
        }
    }
}
