/*
 * Builds three chart controls from the view model's data series and, once the page loads, renders
 * each into an image that fills a matching thumbnail rectangle. Clicking a thumbnail hosts its
 * chart in chartContentControl and slides the thumbnail toward the full-size border. When that
 * slide completes, the border fades in and grows to the page size less 60. The close button fades
 * and shrinks the border to zero, then slides the thumbnail back. The clicked thumbnail, its
 * centre, the border corner and the target size are stored at mouse down and read by both
 * completion handlers, so a thumbnail must be opened before the page is closed.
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
    /// Interaction logic for SummaryChannelLipsICCPage.xaml
    /// </summary>
    public partial class SummaryChannelLipsICCPage : InputControlBase<SummaryChannelLipsICCViewModel>
    {
        #region Field
        /// <summary>
        /// Each chart lives for the whole page and is paired with one thumbnail rectangle by
        /// GetChartControl and SetChartHeader.
        /// </summary>
        TelerikChartControl _chartPullProof;
        TelerikChartControl _chartLateralPullProof;
        TelerikChartControl _chartInteraction;
        /// <summary>
        /// Centre of the opened thumbnail in _rootGrid coordinates, kept so zoomAnimation_Completed
        /// can slide it back by the same offset.
        /// </summary>
        Point _thumbnailMid;
        /// <summary>
        /// Top-left corner of _fullSizeBorder in _rootGrid coordinates, computed from point (0, 0)
        /// rather than its centre; the thumbnail slides toward it.
        /// </summary>
        Point _rootMid;
        /// <summary>
        /// Last thumbnail opened; null until the first mouse down that finds a chart.
        /// </summary>
        Rectangle _thumbnail;
        /// <summary>
        /// The starting 600 by 350 sizes the charts in the constructor; each open overwrites these
        /// with the border's target size, while the charts keep their initial size.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;
        #endregion Field

        #region Construction
        public SummaryChannelLipsICCPage()
        {
            // Must run first so chartContentControl and the other named elements exist before the
            // charts are assigned.
            InitializeComponent();

            // chart declaration
            _chartPullProof = new TelerikChartControl(ViewModel.PullProofData, 1, ViewModel.RailLength,
                ViewModel.XAxisDescription, ViewModel.YAxisDescription);

            _chartPullProof.Width = _fullSizeBorderWidth;
            _chartPullProof.Height = _fullSizeBorderHeight;

            chartContentControl.Content = _chartPullProof;

            _chartLateralPullProof = new TelerikChartControl(ViewModel.LateralPullProofData, 1, ViewModel.RailLength,
                ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartLateralPullProof.Width = _fullSizeBorderWidth;
            _chartLateralPullProof.Height = _fullSizeBorderHeight;

            chartContentControl.Content = _chartLateralPullProof;

            _chartInteraction = new TelerikChartControl(ViewModel.InteractionData, 1, ViewModel.RailLength,
                ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartInteraction.Width = _fullSizeBorderWidth;
            _chartInteraction.Height = _fullSizeBorderHeight;

            // After this last assignment the interaction chart is the hosted one until a refresh
            // or a click replaces it.
            chartContentControl.Content = _chartInteraction;
        }

        /// <summary>
        /// Chains to the default constructor, so the charts are built from the view model's data
        /// before RailLocationIndex is set.
        /// </summary>
        public SummaryChannelLipsICCPage(int railLocationIndex) : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }
        #endregion Construction

        #region Events
        // refresh chart
        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            // Forces a synchronous layout pass so the newly hosted chart is measured and arranged
            // before its ChartImage is read.
            chartContentControl.UpdateLayout();
        }
        
        // Create Chart Thumbnails
        private void CreateChartThumbnails()
        {
            // first chart image
            RefreshChart(_chartPullProof);

            // Charts are hosted one at a time and imaged right after, so three layout passes run;
            // the interaction chart, hosted last, stays in chartContentControl.
            var brush = new ImageBrush(_chartPullProof.ChartImage);
            _thumbnailPullProof.Fill = brush;

            // second chart image
            RefreshChart(_chartLateralPullProof);

            var brush1 = new ImageBrush(_chartLateralPullProof.ChartImage);
            _thumbnailLateralPullProof.Fill = brush1;

            // third chart image
            RefreshChart(_chartInteraction);

            var brush2 = new ImageBrush(_chartInteraction.ChartImage);
            _thumbnailInteraction.Fill = brush2;

        }

        // Set Chart Header
        private void SetChartHeader(Rectangle rect)
        {
            // Independent reference comparisons; a rectangle matching none leaves the header text
            // unchanged.
            if (rect == _thumbnailPullProof) _chartHeader.Text = ViewModel.PullProofDescription;
            if (rect == _thumbnailLateralPullProof) _chartHeader.Text = ViewModel.LateralPullProofDescription;
            if (rect == _thumbnailInteraction) _chartHeader.Text = ViewModel.InteractionDescription;
        }

        // Animation
        private void AnimateOpacity(UIElement element, double value)
        {
            // No From is set, so opacity animates from its current value to value over half a
            // second.
            var animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            animation.To = value;
            element.BeginAnimation(UIElement.OpacityProperty, animation);
        }
        
        // Thumbnail on Mouse Down
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Exact type comparison, so a subclass of Rectangle is rejected along with any other
            // sender.
            if (!sender.GetType().Equals(typeof(Rectangle))) return;

            var chart = GetChartControl(sender as Rectangle);

            // For an unknown rectangle the chart is null, so the content control is emptied and
            // the method returns before any state or animation changes.
            chartContentControl.Content = chart;

            if (chartContentControl.Content == null) return;

            _thumbnail = (Rectangle)sender;
            SetChartHeader(_thumbnail);

            // A page 800 wide and 500 high gives a target of 740 by 440.
            _fullSizeBorderWidth = this.ActualWidth - 60;             // hard constant because of some bug with bindings
            _fullSizeBorderHeight = this.ActualHeight - 60;

            this._rootMid = this._fullSizeBorder.TranslatePoint(new Point(0, 0), this._rootGrid);
            // Both points share _rootGrid coordinates, so their difference is the translation
            // needed; the centre uses Width and Height, not the actual size.
            this._thumbnailMid = this._thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), this._rootGrid);

            var trans = new TranslateTransform();
            this._thumbnail.RenderTransform = trans;

            // With the border corner at (30, 30) and the thumbnail centre at (200, 400), the
            // offsets are -170 and -370, reached over 0.3 seconds with easing in.
            var moveAnimation = new DoubleAnimation(this._rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            moveAnimation.Completed += moveAnimation_Completed;
            moveAnimation.AccelerationRatio = 0.6;
            trans.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            // The same animation object, with To switched to the vertical offset, drives the Y
            // translation.
            moveAnimation.To = this._rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Disabling the thumbnails blocks another click until the closed chart has shrunk
            // away.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }
        }

        // GetChartControl
        private TelerikChartControl GetChartControl(Rectangle rect)
        {
            // Maps a thumbnail to its chart by reference; any other rectangle gives null, which
            // _thumbnail_MouseDown treats as nothing to open.
            if (rect == _thumbnailInteraction) return _chartInteraction;
            if (rect == _thumbnailLateralPullProof) return _chartLateralPullProof;
            if (rect == _thumbnailPullProof) return _chartPullProof;

            return null;
        }

        // Button Zoom Out Click
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity fades to 0 over 0.45 seconds while the size shrinks over 0.5 seconds; the
            // Completed event of the longer zoom brings the thumbnail back.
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
                // Rectangles and images return to 0.7 and other children to full opacity; all stay
                // disabled until zoomAnimation_Completed.
                if(element.GetType() == typeof(Rectangle) || element.GetType() == typeof(Image))
                    element.Opacity = 0.7;
                else
                    element.Opacity = 1;
            }
        }

        // InputControlBase Loaded
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded so the charts can be laid out in the visual tree before they are
            // imaged.
            CreateChartThumbnails();

        }

        // move animation completed
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            // The border starts invisible and fades in while growing to the size computed at mouse
            // down; a DecelerationRatio of 1 makes the growth slow to a stop.
            this._fullSizeBorder.Opacity = 0;
            DoubleAnimation opa = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            opa.AccelerationRatio = 0.9;
            this._fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opa);

            DoubleAnimation scaling = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            scaling.DecelerationRatio = 1;
            this._fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, scaling);
            scaling.To = this._fullSizeBorderHeight;
            this._fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, scaling);
        }

        // zoom animation completed
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            // Children are re-enabled only here, after the border has shrunk.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            // A fresh transform replaces the one left at the slid offset and animates from there
            // back to 0; it needs _thumbnail set by an earlier open.
            var trans = new TranslateTransform();
            this._thumbnail.RenderTransform = trans;

            DoubleAnimation moveAnimation = new DoubleAnimation(this._rootMid.X - _thumbnailMid.X, 0,
                                                                new Duration(TimeSpan.FromSeconds(0.5)));
            moveAnimation.DecelerationRatio = 1;
            trans.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            // Only From changes for the Y axis, so it also ends at 0.
            moveAnimation.From = this._rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
        }
        #endregion Events
    }
}
