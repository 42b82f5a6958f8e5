/*
 * Builds three chart controls from the view model's data series and, once the page has loaded,
 * turns each into an image brush that fills its own thumbnail rectangle. Clicking a thumbnail
 * hosts the matching chart in chartContentControl, sets the header text, slides the thumbnail
 * toward the full-size border and dims the other controls. When the slide ends, the border fades
 * in and grows to the page size less 60. Closing reverses this: the border fades and shrinks to
 * zero, the controls are re-enabled and the thumbnail slides home. The thumbnail, the points and
 * the size fields written at mouse down are read later by both completion handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using VALDEZO.ChartControll;
using VALDEZO.ViewModel.ResultExplorer;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for SummaryRailEOTAPage.xaml
    /// </summary>
    public partial class SummaryRailEOTAPage : InputControlBase<SummaryRailEotaViewModel>
    {
        #region Field
        /// <summary>
        /// One chart per thumbnail; the pairing is kept by reference in GetChartControl and
        /// SetChartHeader.
        /// </summary>
        TelerikChartControl _chartChannelLipsProof;
        TelerikChartControl _chartBendingProof;
        TelerikChartControl _chartAnchorProof;        
        /// <summary>
        /// Centre of the opened thumbnail in _rootGrid coordinates; zoomAnimation_Completed slides
        /// back from the offset built with it.
        /// </summary>
        Point _thumbnailMid;
        /// <summary>
        /// Border corner at (0, 0) mapped into _rootGrid, which is the slide target.
        /// </summary>
        Point _rootMid;
        /// <summary>
        /// Set only by a mouse down that finds a chart, so it stays null before the first open.
        /// </summary>
        Rectangle _thumbnail;
        /// <summary>
        /// The initial 600 by 350 sizes each chart; later these fields hold the border's target
        /// size, which the charts do not follow.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;
        #endregion Field

        #region Construction
        public SummaryRailEOTAPage()
        {
            // Creates the named XAML elements before they are used.
            InitializeComponent();

            // chart declaration
            _chartChannelLipsProof = new TelerikChartControl(ViewModel.ChannelLipsProofData, 1, ViewModel.RailLength,
                ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartChannelLipsProof.Width = _fullSizeBorderWidth;
            _chartChannelLipsProof.Height = _fullSizeBorderHeight;

            _chartBendingProof = new TelerikChartControl(ViewModel.BendingProofData, 1, ViewModel.RailLength,
                ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartBendingProof.Width = _fullSizeBorderWidth;
            _chartBendingProof.Height = _fullSizeBorderHeight;

            _chartAnchorProof = new TelerikChartControl(ViewModel.AnchorProofData, 1, ViewModel.RailLength,
                ViewModel.XAxisDescription, ViewModel.YAxisDescription);

            // No chart is hosted here, so chartContentControl stays empty until
            // CreateChartThumbnails runs.
            _chartAnchorProof.Width = _fullSizeBorderWidth;
            _chartAnchorProof.Height = _fullSizeBorderHeight;
        }

        public SummaryRailEOTAPage(int railLocationIndex) : this()
        {
            // Set after the chained constructor has already built the charts from the view model.
            ViewModel.RailLocationIndex = railLocationIndex;
        }
        #endregion Construction

        #region Events
        // refresh chart
        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            // UpdateLayout lays out the hosted chart at once, so its ChartImage can be read on the
            // next line of the caller.
            chartContentControl.UpdateLayout();
        }
        
        // Create Chart Thumbnails
        private void CreateChartThumbnails()
        {
            // first chart image
            RefreshChart(_chartChannelLipsProof);

            // Host, lay out and image each chart in turn; after the third step the anchor chart
            // remains hosted.
            var brush = new ImageBrush(_chartChannelLipsProof.ChartImage);
            _thumbnailChannelLipsProof.Fill = brush;

            // second chart image
            RefreshChart(_chartBendingProof);

            var brush1 = new ImageBrush(_chartBendingProof.ChartImage);
            _thumbnailBendingProof.Fill = brush1;

            // third chart image
            RefreshChart(_chartAnchorProof);

            var brush2 = new ImageBrush(_chartAnchorProof.ChartImage);
            _thumbnailAnchorProof.Fill = brush2;

        }

        // Set Chart Header
        private void SetChartHeader(Rectangle rect)
        {
            // Each comparison is by reference and stands alone; an unmatched rectangle leaves the
            // header unchanged.
            if (rect == _thumbnailChannelLipsProof) _chartHeader.Text = ViewModel.ChannelLipsProofDescription;
            if (rect == _thumbnailBendingProof) _chartHeader.Text = ViewModel.BendingProofDescription;
            if (rect == _thumbnailAnchorProof) _chartHeader.Text = ViewModel.AnchorProofDescription;
        }

        // Animation
        private void AnimateOpacity(UIElement element, double value)
        {
            // Starts from the current opacity and reaches value after 0.5 seconds.
            var animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            animation.To = value;
            element.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        // GetChartControl
        private TelerikChartControl GetChartControl(Rectangle rect)
        {
            // Returns null for any rectangle that is not one of the three thumbnails.
            if (rect == _thumbnailAnchorProof) return _chartAnchorProof;
            if (rect == _thumbnailBendingProof) return _chartBendingProof;
            if (rect == _thumbnailChannelLipsProof) return _chartChannelLipsProof;

            return null;
        }

        // Thumbnail on Mouse Down
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // GetType equality, not an is check, so only an exact Rectangle passes.
            if (!sender.GetType().Equals(typeof(Rectangle))) return;

            var chart = GetChartControl(sender as Rectangle);

            chartContentControl.Content = chart;

            // A null chart empties the content control and ends the click with nothing opened or
            // animated.
            if (chartContentControl.Content == null) return;

            _thumbnail = (Rectangle)sender;
            SetChartHeader(_thumbnail);

            // The border's target size, for example 1000 by 600 for a page of 1060 by 660.
            _fullSizeBorderWidth = this.ActualWidth - 60;             // hard constant because of some bug with bindings
            _fullSizeBorderHeight = this.ActualHeight - 60;

            this._rootMid = this._fullSizeBorder.TranslatePoint(new Point(0, 0), this._rootGrid);
            // Subtracting this centre from the border corner gives the translation; for a corner
            // at (30, 30) and a centre at (150, 300) it is (-120, -270).
            this._thumbnailMid = this._thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), this._rootGrid);

            var trans = new TranslateTransform();
            this._thumbnail.RenderTransform = trans;

            var moveAnimation = new DoubleAnimation(this._rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            // Completion of the slide triggers moveAnimation_Completed, which opens the border.
            moveAnimation.Completed += moveAnimation_Completed;
            moveAnimation.AccelerationRatio = 0.6;
            trans.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            // Reused with To set to the vertical offset, so the slide covers both axes with the
            // same timing.
            moveAnimation.To = this._rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Disabling the thumbnails blocks another click until the closed chart has shrunk away.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }
        }

        // Button Zoom Out Click
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity is forced to 1 and faded out in 0.45 seconds; width and height reach 0 in
            // 0.5 seconds, whose end starts zoomAnimation_Completed.
            this._fullSizeBorder.Opacity = 1;
            DoubleAnimation opa = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            opa.AccelerationRatio = 0.75;
            this._fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opa);

            DoubleAnimation zoom = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            zoom.AccelerationRatio = 0.2;
            zoom.Completed += zoomAnimation_Completed;
            this._fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, zoom);
            this._fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, zoom);

            foreach (UIElement element in _layoutGrid.Children)
            {
                // Only exact Rectangle and Image children go back to 0.7; the rest go back to 1,
                // and all remain disabled for now.
                if(element.GetType() == typeof(Rectangle) || element.GetType() == typeof(Image))
                    element.Opacity = 0.7;
                else
                    element.Opacity = 1;
            }
        }

        // move animation completed
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            this._fullSizeBorder.Opacity = 0;
            // Fades in from 0 while width and height grow to the stored target, easing to a stop.
            DoubleAnimation opa = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            opa.AccelerationRatio = 0.9;
            this._fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opa);

            DoubleAnimation scaling = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            scaling.DecelerationRatio = 1;
            this._fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, scaling);
            scaling.To = this._fullSizeBorderHeight;
            this._fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, scaling);
        }

        // InputControlBase Loaded
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Thumbnail images are taken on Loaded, when the charts can be laid out in the live
            // tree.
            CreateChartThumbnails();

        }

        // zoom animation completed
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in _layoutGrid.Children)
            {
                // Re-enabling happens only after the shrink completes.
                element.IsEnabled = true;
            }

            var trans = new TranslateTransform();
            // A new transform is animated from the slid offset back to 0, returning the thumbnail
            // to its place; it needs a thumbnail to have been opened first.
            this._thumbnail.RenderTransform = trans;

            DoubleAnimation moveAnimation = new DoubleAnimation(this._rootMid.X - _thumbnailMid.X, 0,
                                                                new Duration(TimeSpan.FromSeconds(0.5)));
            moveAnimation.DecelerationRatio = 1;
            trans.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            // The same animation, with From switched to the vertical offset, also ends at 0.
            moveAnimation.From = this._rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
        }
        #endregion Events
    }
}
