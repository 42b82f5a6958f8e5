/*
 * Draws a WPF shape whose outline is rebuilt from six double dependency properties. Each property
 * is registered to affect render and measure, so changing any of them redraws the arrow and sizes
 * it again. DefiningGeometry creates a new frozen StreamGeometry on each read. The geometry has
 * two open, unfilled figures: the shaft from start to tip, and a head of two strokes that meet at
 * the tip.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace VALDEZO.ChartControll
{
    /// <summary>
    /// A line from (X1, Y1) to (X2, Y2) with an open arrow head at (X2, Y2). HeadWidth is how far
    /// the head reaches back along the line, HeadHeight how far each side spreads from it; with
    /// both 0 only the line is drawn.
    /// </summary>
    public class Arrow : Shape
    {
        /// <summary>
        /// All six properties default to 0.0, so a new Arrow is a zero-length line at the origin
        /// with no head.
        /// </summary>
        public static readonly DependencyProperty X1Property = DependencyProperty.Register("X1", typeof(double), typeof(Arrow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty Y1Property = DependencyProperty.Register("Y1", typeof(double), typeof(Arrow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty X2Property = DependencyProperty.Register("X2", typeof(double), typeof(Arrow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty Y2Property = DependencyProperty.Register("Y2", typeof(double), typeof(Arrow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty HeadWidthProperty = DependencyProperty.Register("HeadWidth", typeof(double), typeof(Arrow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty HeadHeightProperty = DependencyProperty.Register("HeadHeight", typeof(double), typeof(Arrow), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double X1
        {
            get { return (double)GetValue(X1Property); }
            set { SetValue(X1Property, value); }
        }

        public double Y1
        {
            get { return (double)GetValue(Y1Property); }
            set { SetValue(Y1Property, value); }
        }

        public double X2
        {
            get { return (double)GetValue(X2Property); }
            set { SetValue(X2Property, value); }
        }

        public double Y2
        {
            get { return (double)GetValue(Y2Property); }
            set { SetValue(Y2Property, value); }
        }

        public double HeadWidth
        {
            get { return (double)GetValue(HeadWidthProperty); }
            set { SetValue(HeadWidthProperty, value); }
        }

        public double HeadHeight
        {
            get { return (double)GetValue(HeadHeightProperty); }
            set { SetValue(HeadHeightProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                Point start = new Point(X1, Y1);
                Point tip = new Point(X2, Y2);

                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    // The figure is neither filled nor closed, so the shape's Fill has no effect
                    // and only the Stroke is drawn.
                    context.BeginFigure(start, false, false);
                    // The segment is stroked and uses a smooth join.
                    context.LineTo(tip, true, true);

                    // Unit vector back along the line and its normal; a zero-length line has no head.
                    double length = Math.Sqrt((X1 - X2) * (X1 - X2) + (Y1 - Y2) * (Y1 - Y2));
                    // A head is drawn if either size is positive. With only HeadHeight set, the
                    // head becomes a short crossbar through the tip.
                    if (length > 0 && (HeadWidth > 0 || HeadHeight > 0))
                    {
                        // Worked example: from (0,0) to (10,0) gives length 10, back = (-1,0) and
                        // side = (0,-1). HeadWidth 3 and HeadHeight 2 then put the head's ends at
                        // (7,-2) and (7,2).
                        Vector back = new Vector((X1 - X2) / length, (Y1 - Y2) / length);
                        Vector side = new Vector(-back.Y, back.X);
                        // The head starts a second figure, so it does not join the shaft except
                        // where both pass through the tip.
                        context.BeginFigure(tip + back * HeadWidth + side * HeadHeight, false, false);
                        context.LineTo(tip, true, true);
                        context.LineTo(tip + back * HeadWidth - side * HeadHeight, true, true);
                    }
                }
                // Freezing makes the geometry read-only, which lets WPF share it without tracking
                // changes.
                geometry.Freeze();
                return geometry;
            }
        }
    }
}
