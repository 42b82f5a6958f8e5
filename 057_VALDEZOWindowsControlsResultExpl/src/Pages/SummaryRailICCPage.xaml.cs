/*
 * Shows three proof charts built from a SummaryRailICCViewModel as image-filled thumbnail
 * rectangles and animates a clicked one into a full-size bordered view. On load, each chart is
 * placed in chartContentControl in turn and its ChartImage is painted into the matching thumbnail.
 * A click puts the matching chart in the content control and slides the thumbnail toward the
 * border; moveAnimation_Completed then fades and grows the border. The close button fades and
 * shrinks the border, and zoomAnimation_Completed slides the thumbnail back, reusing the points
 * and thumbnail that the click stored.
 */
using VALDEZO.ChartControll;
using VALDEZO.ViewModel.ResultExplorer;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for SummaryRailICCPage.xaml
    /// </summary>

    public partial class SummaryRailICCPage : InputControlBase<SummaryRailICCViewModel>
    {
        #region Private-Fields

        /// <summary>
        /// Full-size chart controls; GetChartControl pairs each one with its thumbnail, and the
        /// same instance supplies both the thumbnail image and the enlarged view.
        /// </summary>
        private TelerikChartControl _chartChannelLipsProof;
        private TelerikChartControl _chartBendingProof;
        private TelerikChartControl _chartAnchorProof;

        /// <summary>
        /// These are 600 by 350 for the charts built in the constructor; each click overwrites them
        /// with the page size minus 60, which becomes the border's grow target.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;

        /// <summary>
        /// Recorded on each click and read again on close, so the thumbnail returns by exactly the
        /// offset it moved out by.
        /// </summary>
        private Point _thumbnailMid;
        private Point _rootMid;
        /// <summary>
        /// The rectangle last clicked; zoomAnimation_Completed moves it back, so a click must set
        /// it before a close.
        /// </summary>
        private Rectangle _thumbnail;

        #endregion Private-Fields

        #region Public-Constructors

        /// <summary>
        /// Builds the three chart controls from the view model's data, rail length and axis
        /// descriptions; ViewModel is read immediately after InitializeComponent.
        /// </summary>
        public SummaryRailICCPage()
        {
            InitializeComponent();

            // Create the channel lips proof chart
            _chartChannelLipsProof = new TelerikChartControl(ViewModel.ChannelLipsProofData, 1.0, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartChannelLipsProof.Width = _fullSizeBorderWidth;
            _chartChannelLipsProof.Height = _fullSizeBorderHeight;

            // Create the bending proof chart
            _chartBendingProof = new TelerikChartControl(ViewModel.BendingProofData, 1.0, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartBendingProof.Width = _fullSizeBorderWidth;
            _chartBendingProof.Height = _fullSizeBorderHeight;

            // Create the channel anchor proof chart
            _chartAnchorProof = new TelerikChartControl(ViewModel.AnchorProofData, 1.0, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartAnchorProof.Width = _fullSizeBorderWidth;
            _chartAnchorProof.Height = _fullSizeBorderHeight;
        }

        /// <summary>
        /// RailLocationIndex is set only after the chained constructor has already built the
        /// charts.
        /// </summary>
        public SummaryRailICCPage(int railLocationIndex) : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }

        #endregion Public-Constructors

        #region Private-Methods

        /// <summary>
        /// Updates the control content to display a specific chart.
        /// </summary>
        /// <param name="chart">Chart to be displayed</param>
        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            // Forces a synchronous layout pass so the chart is arranged now; CreateChartThumbnails
            // reads each chart's image right after this call.
            chartContentControl.UpdateLayout();
        }

        /// <summary>
        /// Create and assign chart thumbnail images to
        /// their corresponding thumbnail rectangles, allowing
        /// for faster loading of these images as thumbnails
        /// rather than chart controls.
        /// </summary>
        private void CreateChartThumbnails()
        {
            // Each chart is shown and laid out before its image is read; the order leaves the
            // anchor proof chart as the displayed content afterwards.
            RefreshChart(_chartChannelLipsProof);

            ImageBrush channelLipsProofImageBrush = new ImageBrush(_chartChannelLipsProof.ChartImage);
            _thumbnailChannelLipsProof.Fill = channelLipsProofImageBrush;

            RefreshChart(_chartBendingProof);

            ImageBrush bendingProofImageBrush = new ImageBrush(_chartBendingProof.ChartImage);
            _thumbnailBendingProof.Fill = bendingProofImageBrush;

            RefreshChart(_chartAnchorProof);

            ImageBrush anchorProofImageBrush = new ImageBrush(_chartAnchorProof.ChartImage);
            _thumbnailAnchorProof.Fill = anchorProofImageBrush;
        }

        /// <summary>
        /// Set the header of the full size chart and data area
        /// description of the corresponding loading type.
        /// </summary>
        /// <param name="rect">Thumbnail associated to the new chart</param>
        private void SetChartHeader(Rectangle rect)
        {
            // Separate if blocks: a rectangle matching none of the thumbnails leaves the header
            // text unchanged.
            if (rect == _thumbnailChannelLipsProof)
            {
                _chartHeader.Text = ViewModel.ChannelLipsProofDescription;
            }
            if (rect == _thumbnailBendingProof)
            {
                _chartHeader.Text = ViewModel.BendingProofDescription;
            }
            if (rect == _thumbnailAnchorProof)
            {
                _chartHeader.Text = ViewModel.AnchorProofDescription;
            }
        }

        /// <summary>
        /// A standard opacity animation
        /// </summary>
        /// <param name="element">Element to be animated</param>
        /// <param name="value">Double value between 0.0 and 1.0</param>
        private void AnimateOpacity(UIElement element, double value)
        {
            DoubleAnimation fadeAnimation = new DoubleAnimation();
            fadeAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            fadeAnimation.To = value;
            element.BeginAnimation(OpacityProperty, fadeAnimation);
        }

        /// <summary>
        /// Get the corresponding chart by thumbnail
        /// </summary>
        /// <param name="rect">Thumbnail reference</param>
        /// <returns>Chart</returns>
        private TelerikChartControl GetChartControl(Rectangle rect)
        {
            // Returns null for any rectangle that is not one of the three thumbnails, which makes
            // the click handler stop.
            if (rect == _thumbnailAnchorProof)
            {
                return _chartAnchorProof;
            }
            if (rect == _thumbnailBendingProof)
            {
                return _chartBendingProof;
            }
            if (rect == _thumbnailChannelLipsProof)
            {
                return _chartChannelLipsProof;
            }
            return null;
        }
        #endregion Private-Methods

        #region Private-Events

        /// <summary>
        /// Method to show the user the selected chart from the
        /// chart clicked in thumbnail menu
        /// </summary>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender.GetType().Equals(typeof(Rectangle))))
            {
                return;
            }
            TelerikChartControl chart = GetChartControl(sender as Rectangle);
            // Content is assigned before the null check, so a rectangle with no chart leaves the
            // content control empty and nothing animates.
            chartContentControl.Content = chart;

            if (chartContentControl.Content == null)
            {
                return;
            }

            _thumbnail = (Rectangle)sender;

            SetChartHeader(_thumbnail);

            // The grow target comes from the current rendered size: a 1000 by 700 page gives a 940
            // by 640 border.
            _fullSizeBorderWidth = this.ActualWidth - 60;
            _fullSizeBorderHeight = this.ActualHeight - 60;

            // _rootMid is the border's top-left corner and _thumbnailMid the thumbnail's centre,
            // both in _rootGrid coordinates.
            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

            TranslateTransform translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;

            // Example: a border corner at (100, 50) and a thumbnail centre at (500, 560) give
            // offsets of -400 and -510, carrying the centre onto the corner in 0.3 s.
            DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            moveAnimation.Completed += new EventHandler(moveAnimation_Completed);
            moveAnimation.AccelerationRatio = 0.6;

            translateTransform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            // The same animation object is reused for Y with only its target changed, so both axes
            // share duration and acceleration.
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Children stay disabled at 0.2 opacity while the chart is open;
            // zoomAnimation_Completed re-enables them.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }
        }

        /// <summary>
        /// Fades the border out over 0.45 s and shrinks it to zero size over 0.5 s; the thumbnail
        /// moves back only once the shrink completes.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _fullSizeBorder.Opacity = 1.0;
            DoubleAnimation opacityAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            opacityAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

            DoubleAnimation zoomAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.AccelerationRatio = 0.2;
            zoomAnimation.Completed += new EventHandler(zoomAnimation_Completed);
            _fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);
            _fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);

            foreach (UIElement element in _layoutGrid.Children)
            {
                // Rectangle and Image children return to 0.7 and the rest to full opacity;
                // IsEnabled stays false until the shrink finishes.
                if (element.GetType() == typeof(Rectangle) || element.GetType() == typeof(Image))
                {
                    element.Opacity = 0.7;
                }
                else
                {
                    element.Opacity = 1.0;
                }
            }
        }

        /// <summary>
        /// Runs when the slide finishes: the border restarts from transparent and fades in while
        /// growing to the size stored at click time.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            _fullSizeBorder.Opacity = 0.0;
            DoubleAnimation fadeAnimation = new DoubleAnimation(1.0, new Duration(TimeSpan.FromSeconds(0.5)));
            fadeAnimation.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(OpacityProperty, fadeAnimation);

            DoubleAnimation zoomAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.DecelerationRatio = 1.0;
            _fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);

            zoomAnimation.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);
        }

        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Needs chartContentControl and the thumbnail rectangles from the XAML to exist.
            CreateChartThumbnails();
        }

        /// <summary>
        /// Runs after the close shrink: re-enables the children and slides the last clicked
        /// thumbnail back from its stored offset to zero.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            TranslateTransform translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;

            // From is set explicitly because the fresh transform starts at zero, so the thumbnail
            // begins where the open slide left it.
            DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            moveAnimation.DecelerationRatio = 1.0;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            moveAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
        }
        #endregion Private-Events
    }
}
