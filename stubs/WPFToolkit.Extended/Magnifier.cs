// Stand-in for WPFToolkit.Extended (Extended WPF Toolkit, old assembly name, not served): the
// Magnifier that 038's AboutWindow.xaml places (Width, Height, CornerRadius, BorderBrush,
// BorderThickness). It draws its frame and magnifies nothing.
namespace Xceed.Wpf.Toolkit
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A round-cornered magnifier frame.
    /// </summary>
    public class Magnifier : Control
    {
        /// <summary>Identifies the <see cref="CornerRadius"/> property.</summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius", typeof(CornerRadius), typeof(Magnifier), new FrameworkPropertyMetadata(new CornerRadius(), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>Gets or sets the corner radius of the frame.</summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        /// <inheritdoc />
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            var thickness = this.BorderThickness.Left;
            var pen = this.BorderBrush != null && thickness > 0 ? new System.Windows.Media.Pen(this.BorderBrush, thickness) : null;
            var half = thickness / 2;
            var rect = new Rect(half, half, System.Math.Max(0, this.ActualWidth - thickness), System.Math.Max(0, this.ActualHeight - thickness));
            drawingContext.DrawRoundedRectangle(this.Background, pen, rect, this.CornerRadius.TopLeft, this.CornerRadius.TopLeft);
        }
    }
}
