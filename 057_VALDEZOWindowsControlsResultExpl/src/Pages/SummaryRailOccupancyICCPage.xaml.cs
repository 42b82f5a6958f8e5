/*
 * Shows a grid of chart thumbnails and zooms one chart into a full-size overlay when its thumbnail
 * is clicked. On load, each chart is laid out at 400 by 400 and rendered into a bitmap that fills
 * its thumbnail rectangle. A click slides the thumbnail toward the overlay's corner, and the
 * overlay then fades in and grows. The close button fades and shrinks the overlay, and when that
 * ends the thumbnail slides back to its place. The clicked thumbnail and two points measured at
 * click time are kept in fields because the closing animation reads them later. A separate helper
 * builds a brush that turns red above an occupancy of 1.0.
 */
using VALDEZO.ViewModel.ResultExplorer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Input;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    public partial class SummaryRailOccupancyICCPage : UserControl
    {
        /// <summary>
        /// Centre of the clicked thumbnail in _rootGrid coordinates, captured on click and used
        /// again to slide it back.
        /// </summary>
        Point _thumbnailMid;
        /// <summary>
        /// Top-left corner of _fullSizeBorder in _rootGrid coordinates; the thumbnail is offset by
        /// the difference between this point and _thumbnailMid.
        /// </summary>
        Point _rootMid;
        /// <summary>
        /// The thumbnail last clicked; zoomAnimation_Completed animates this one back, so it has to
        /// stay the same while the overlay is open.
        /// </summary>
        Rectangle _thumbnail;
        /// <summary>
        /// Target overlay size, taken from the page size at click time and read when the grow
        /// animation starts.
        /// </summary>
        double _fullSizeBorderWidth;
        double _fullSizeBorderHeight;

        /// <summary>
        /// Casts DataContext on each read, so it is null while DataContext is unset and throws
        /// InvalidCastException if DataContext holds another type.
        /// </summary>
        public SummaryRailOccupancyICCViewModel ViewModel {
            get { return (SummaryRailOccupancyICCViewModel)DataContext; }
        }

        /// <summary>
        /// Thumbnails are built on Loaded so the chart controls exist and can be arranged before
        /// they are rendered.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        /// <summary>
        /// Starts the closing half of the zoom: fades and shrinks the overlay, and the thumbnail
        /// return is left to zoomAnimation_Completed.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _fullSizeBorder.Opacity = 1.00d;

            // No From is given, so the fade starts at the property's current value and reaches 0
            // after 0.45 s.
            var zoomAnimationOpacity = new DoubleAnimation(0.00d, new Duration(TimeSpan.FromSeconds(0.45d)));
            zoomAnimationOpacity.AccelerationRatio = 0.75d;
            _fullSizeBorder.BeginAnimation(Border.OpacityProperty, zoomAnimationOpacity);
            var zoomAnimationSize = new DoubleAnimation(0.00d, new Duration(TimeSpan.FromSeconds(0.50d)));
            zoomAnimationSize.AccelerationRatio = 0.2d;
            // Only the 0.50 s size animation carries the Completed handler, so the thumbnails are
            // re-enabled after the slower of the two closing animations.
            zoomAnimationSize.Completed += new EventHandler(zoomAnimation_Completed);
            _fullSizeBorder.BeginAnimation(Border.WidthProperty, zoomAnimationSize);
            _fullSizeBorder.BeginAnimation(Border.HeightProperty, zoomAnimationSize);

            // GetType is compared exactly, so only plain Rectangle and Image children drop to 0.7;
            // subclasses and every other element return to full opacity.
            foreach (UIElement theElement in _layoutGrid.Children) {
                if (theElement.GetType() == typeof(Rectangle) || theElement.GetType() == typeof(Image))
                    theElement.Opacity = 0.7d;
                else theElement.Opacity = 1.00d;
            }
        }

        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            // The thumbnails accept clicks again only once the overlay has fully shrunk.
            foreach (UIElement theElement in _layoutGrid.Children) {
                theElement.IsEnabled = true;
            }

            // A fresh transform replaces the one from the opening slide. Its animation sets From
            // explicitly, so it starts at the overlay offset and eases back to 0.
            var translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;

            var duration = new Duration(TimeSpan.FromSeconds(0.50d));

            var animationBack = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0.00d, duration);
            animationBack.DecelerationRatio = 1.00d;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, animationBack);

            // The same animation object is reused for Y with only From changed; To stays 0 for
            // both axes.
            animationBack.From = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, animationBack);
        }

        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The exact type check ignores senders that are subclasses of Rectangle.
            if (sender.GetType().Equals(typeof(Rectangle))) {
                _thumbnail = (Rectangle)sender;
                ActivateChart(_thumbnail);
                SetChartHeader(_thumbnail);

                // Leaves a 60-unit margin per axis, e.g. a 1000 by 700 page gives an overlay of
                // 940 by 640.
                _fullSizeBorderWidth = this.ActualWidth - 60.00d;
                _fullSizeBorderHeight = this.ActualHeight - 60.00d;

                _rootMid = _fullSizeBorder.TranslatePoint(new Point(0.00d, 0.00d), _rootGrid);
                // The centre is computed from Width and Height, not ActualWidth and ActualHeight,
                // so the thumbnail needs an explicit size for this point to be meaningful.
                _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2.00d, _thumbnail.Height / 2.00d), _rootGrid);

                var translateTransform = new TranslateTransform();
                _thumbnail.RenderTransform = translateTransform;
                // Moves the thumbnail's centre onto the overlay's corner, e.g. overlay corner
                // (30,30) and thumbnail centre (230,130) give To = -200 on X and -100 on Y.
                var animation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.30d)));
                // When the 0.30 s slide finishes, moveAnimation_Completed starts growing the
                // overlay.
                animation.Completed += new EventHandler(moveAnimation_Completed);
                animation.AccelerationRatio = 0.60d;
                translateTransform.BeginAnimation(TranslateTransform.XProperty, animation);

                // The animation is reused for Y after changing To; the X animation already running
                // keeps its own target.
                animation.To = _rootMid.Y - _thumbnailMid.Y;
                translateTransform.BeginAnimation(TranslateTransform.YProperty, animation);

                // Disabled elements receive no mouse input, so no other thumbnail in _layoutGrid
                // can be clicked while the overlay is open and overwrite _thumbnail.
                foreach (UIElement vis in _layoutGrid.Children) {
                    vis.IsEnabled = false;
                    vis.Opacity = 0.2d;
                }
            }
        }

        /// <summary>
        /// Second opening step: runs after the thumbnail's slide and fades the overlay in while
        /// growing it to the size saved on click.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            // Resets the opacity to 0 so the fade-in starts from invisible.
            _fullSizeBorder.Opacity = 0.00d;

            var animationOpacity = new DoubleAnimation(1.00d, new Duration(TimeSpan.FromSeconds(0.50d)));
            animationOpacity.AccelerationRatio = 0.90d;
            _fullSizeBorder.BeginAnimation(Border.OpacityProperty, animationOpacity);
            // No From is given, so width and height grow from their current values; after an
            // earlier close those are the 0 held by the shrink animation.
            var animationSize = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.50d)));
            animationSize.DecelerationRatio = 1.00d;
            _fullSizeBorder.BeginAnimation(Border.WidthProperty, animationSize);
            animationSize.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(Border.HeightProperty, animationSize);
        }

        /// <summary>
        /// Renders all 14 charts into images so the thumbnails show them without showing the charts
        /// themselves.
        /// </summary>
        private void CreateChartThumbnails()
        {
            // At 96 dpi one pixel equals one device-independent unit, so the 400 by 400 bitmap
            // matches the 400 by 400 layout below.
            var renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            // Arrange and UpdateLayout give the chart a 400 by 400 layout before Render captures
            // it into the bitmap.
            ChartRailOccupancy.Arrange(new Rect(new Size(400, 400)));
            ChartRailOccupancy.UpdateLayout();
            renderBitmap.Render(ChartRailOccupancy);
            // The brush fills the thumbnail rectangle with the captured image; each chart gets its
            // own new bitmap so no brush shares another's pixels.
            var brush = new ImageBrush(renderBitmap);
            _thumbnailOccupancyProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNcb.Arrange(new Rect(new Size(400, 400)));
            ChartNcb.UpdateLayout();
            renderBitmap.Render(ChartNcb);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNcbProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNsb.Arrange(new Rect(new Size(400, 400)));
            ChartNsb.UpdateLayout();
            renderBitmap.Render(ChartNsb);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNsbProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNsb90.Arrange(new Rect(new Size(400, 400)));
            ChartNsb90.UpdateLayout();
            renderBitmap.Render(ChartNsb90);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNsb90Proof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNp.Arrange(new Rect(new Size(400, 400)));
            ChartNp.UpdateLayout();
            renderBitmap.Render(ChartNp);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNpProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNsa.Arrange(new Rect(new Size(400, 400)));
            ChartNsa.UpdateLayout();
            renderBitmap.Render(ChartNsa);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNsaProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNsc.Arrange(new Rect(new Size(400, 400)));
            ChartNsc.UpdateLayout();
            renderBitmap.Render(ChartNsc);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNscProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartVcb.Arrange(new Rect(new Size(400, 400)));
            ChartVcb.UpdateLayout();
            renderBitmap.Render(ChartVcb);
            brush = new ImageBrush(renderBitmap);
            _thumbnailVcbProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartVcp.Arrange(new Rect(new Size(400, 400)));
            ChartVcp.UpdateLayout();
            renderBitmap.Render(ChartVcp);
            brush = new ImageBrush(renderBitmap);
            _thumbnailVcpProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartVsa.Arrange(new Rect(new Size(400, 400)));
            ChartVsa.UpdateLayout();
            renderBitmap.Render(ChartVsa);
            brush = new ImageBrush(renderBitmap);
            _thumbnailVsaProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartVsc.Arrange(new Rect(new Size(400, 400)));
            ChartVsc.UpdateLayout();
            renderBitmap.Render(ChartVsc);
            brush = new ImageBrush(renderBitmap);
            _thumbnailVscProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNsaNsc_VsaVsc_VsaxVscxInteraction.Arrange(new Rect(new Size(400, 400)));
            ChartNsaNsc_VsaVsc_VsaxVscxInteraction.UpdateLayout();
            renderBitmap.Render(ChartNsaNsc_VsaVsc_VsaxVscxInteraction);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNsaNsc_VsaVsc_VsaxVscxInteractionProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartNnc_Vncy_VncxInteraction.Arrange(new Rect(new Size(400, 400)));
            ChartNnc_Vncy_VncxInteraction.UpdateLayout();
            renderBitmap.Render(ChartNnc_Vncy_VncxInteraction);
            brush = new ImageBrush(renderBitmap);
            _thumbnailNnc_Vncy_VncxInteractionProof.Fill = brush;

            renderBitmap = new RenderTargetBitmap(400, 400, 96.00d, 96.00d, PixelFormats.Default);
            ChartVcb90.Arrange(new Rect(new Size(400, 400)));
            ChartVcb90.UpdateLayout();
            renderBitmap.Render(ChartVcb90);
            brush = new ImageBrush(renderBitmap);
            _thumbnailVcb90Proof.Fill = brush;
        }

        /// <summary>
        /// Makes at most one chart Visible and collapses the rest, comparing references. A
        /// rectangle that is none of the 14 thumbnails collapses all charts.
        /// </summary>
        private void ActivateChart(Rectangle rect)
        {
            ChartRailOccupancy.Visibility = rect == _thumbnailOccupancyProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNcb.Visibility = rect == _thumbnailNcbProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsb.Visibility = rect == _thumbnailNsbProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsb90.Visibility = rect == _thumbnailNsb90Proof ? Visibility.Visible : Visibility.Collapsed;
            ChartNp.Visibility = rect == _thumbnailNpProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsa.Visibility = rect == _thumbnailNsaProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsc.Visibility = rect == _thumbnailNscProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVcb.Visibility = rect == _thumbnailVcbProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVcp.Visibility = rect == _thumbnailVcpProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVsa.Visibility = rect == _thumbnailVsaProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVsc.Visibility = rect == _thumbnailVscProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsaNsc_VsaVsc_VsaxVscxInteraction.Visibility = rect == _thumbnailNsaNsc_VsaVsc_VsaxVscxInteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNnc_Vncy_VncxInteraction.Visibility = rect == _thumbnailNnc_Vncy_VncxInteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVcb90.Visibility = rect == _thumbnailVcb90Proof ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the header to the view model's description for the clicked thumbnail. The checks
        /// are independent, but each thumbnail is a distinct object, so at most one applies; an
        /// unknown rectangle leaves the text unchanged.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailOccupancyProof) {
                _chartHeader.Text = ViewModel.OccupancyProofDescription;
            }
            if (rect == _thumbnailNcbProof) {
                _chartHeader.Text = ViewModel.NcbProofDescription;
            }
            if (rect == _thumbnailNsbProof) {
                _chartHeader.Text = ViewModel.NsbProofDescription;
            }
            if (rect == _thumbnailNsb90Proof) {
                _chartHeader.Text = ViewModel.Nsb90ProofDescription;
            }
            if (rect == _thumbnailNpProof) {
                _chartHeader.Text = ViewModel.NpProofDescription;
            }
            if (rect == _thumbnailNsaProof) {
                _chartHeader.Text = ViewModel.NsaProofDescription;
            }
            if (rect == _thumbnailNscProof) {
                _chartHeader.Text = ViewModel.NscProofDescription;
            }
            if (rect == _thumbnailVcbProof) {
                _chartHeader.Text = ViewModel.VcbProofDescription;
            }
            if (rect == _thumbnailVcpProof) {
                _chartHeader.Text = ViewModel.VcpProofDescription;
            }
            if (rect == _thumbnailVsaProof) {
                _chartHeader.Text = ViewModel.VsaProofDescription;
            }
            if (rect == _thumbnailVscProof) {
                _chartHeader.Text = ViewModel.VscProofDescription;
            }
            if (rect == _thumbnailNsaNsc_VsaVsc_VsaxVscxInteractionProof) {
                _chartHeader.Text = ViewModel.NsaNsc_VsaVsc_VsaxVscxInteractionProofDescription;
            }
            if (rect == _thumbnailNnc_Vncy_VncxInteractionProof) {
                _chartHeader.Text = ViewModel.Nnc_Vncy_VncxInteractionProofDescription;
            }
            if (rect == _thumbnailVcb90Proof) {
                _chartHeader.Text = ViewModel.Vcb90ProofDescription;
            }
        }

        /// <summary>
        /// Builds a fill brush for a series of occupancy values: red for no data, a flat
        /// translucent colour when the peak stays below 1.0, otherwise a gradient that switches to
        /// red above 1.0.
        /// </summary>
        private Brush GetBrush(List<RailOccupancyDataViewModel> data)
        {
            if(data == null) {
                return Brushes.Red;
            }
            // Enumerable.Max throws InvalidOperationException on an empty list, so callers need at
            // least one point.
            var maxSeriesValue = data.Max(p => p.Occupancy);
            // With every value below 1.0 no part of the series is over the limit, so a single
            // translucent colour is returned.
            if(maxSeriesValue < 1.0d) {
                var bc = new BrushConverter();
                return (Brush)(bc.ConvertFromString("#3F9ACD32"));
            }

            // Fraction of the brush height, measured from the bottom, where value 1.0 falls if the
            // brush spans 0 to the peak. For a peak of 2.5 this is 0.4, so the top 60 percent is
            // red; a peak of exactly 1.0 gives 1.0 and no red band.
            double redAppearanceMargin = 1.0d / maxSeriesValue;

            // The gradient runs from the bottom (y = 1) to the top (y = 0). Two stops share the
            // same offset, so the colour changes sharply at the limit instead of blending.
            return new LinearGradientBrush() {
                StartPoint = new System.Windows.Point(0.5, 1),
                EndPoint = new System.Windows.Point(0.5, 0),
                GradientStops = {
                    new GradientStop(((Color)ColorConverter.ConvertFromString("#3F9ACD32")), redAppearanceMargin),
                    new GradientStop(Colors.Red, redAppearanceMargin),
                    new GradientStop(Colors.Red, 1.0d),
                }
            };
        }

        /// <summary>
        /// Maps a chart point to an occupancy entry, with X as Dx and Y as Occupancy.
        /// </summary>
        private RailOccupancyDataViewModel ConvertToOccupancyData(Point p) => new RailOccupancyDataViewModel() { Dx = p.X, Occupancy = p.Y };

    }
}
