/*
 * Shows three charts built from the view model (pull proof, lateral pull proof and interaction) as
 * clickable thumbnails, and zooms the chosen one into a full-size border. When the page loads,
 * each chart is placed in chartContentControl in turn and laid out, and its ChartImage becomes the
 * fill of its thumbnail rectangle. A thumbnail click swaps the matching chart into the host and
 * slides the thumbnail toward the border; when that slide completes, the border fades in and grows
 * to the page size less 60. Closing shrinks and fades the border, and when that completes the
 * layout is re-enabled and the thumbnail slides back. The click stores the thumbnail and its
 * midpoints, which the later handlers read.
 */
using VALDEZO.ChartControll;
using VALDEZO.ViewModel.ResultExplorer;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for SummaryChannelLipsPage.xaml
    /// </summary>
    public partial class SummaryChannelLipsPage : InputControlBase<SummaryChannelLipsViewModel>
    {
        /// <summary>
        /// Chart size used when the charts are built in the constructor; each thumbnail click
        /// overwrites it with the page size less 60, which moveAnimation_Completed then animates
        /// the border to.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;

        private TelerikChartControl _chartPullProof;
        private TelerikChartControl _chartLateralPullProof;
        private TelerikChartControl _chartInteraction;

        /// <summary>
        /// Centre of the clicked thumbnail and top-left of _fullSizeBorder, both in _rootGrid
        /// coordinates; the open and close slides both use their difference as the offset.
        /// </summary>
        private Point _thumbnailMid;
        private Point _rootMid;
        /// <summary>
        /// Thumbnail last clicked, which zoomAnimation_Completed slides back when the border
        /// closes.
        /// </summary>
        private Rectangle _thumbnail;

        public SummaryChannelLipsPage()
        {
            InitializeComponent();

            //Pull Proof
            _chartPullProof = new TelerikChartControl(ViewModel.PullProofData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartPullProof.Width = _fullSizeBorderWidth;
            _chartPullProof.Height = _fullSizeBorderHeight;
            this.chartContentControl.Content = _chartPullProof;

            //Lateral PullProof
            _chartLateralPullProof = new TelerikChartControl(ViewModel.LateralPullProofData, 1,ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartLateralPullProof.Width = _fullSizeBorderWidth;
            _chartLateralPullProof.Height = _fullSizeBorderHeight;
            this.chartContentControl.Content = _chartLateralPullProof;

            //Lateral Interaction
            _chartInteraction = new TelerikChartControl(ViewModel.InteractionData, 1,ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartInteraction.Width = _fullSizeBorderWidth;
            _chartInteraction.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartInteraction;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the three charts already exist before
        /// RailLocationIndex is assigned.
        /// </summary>
        public SummaryChannelLipsPage(int railLocationIndex)
            : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }

        /// <summary>
        /// Hosting the chart and forcing a layout pass means the chart has been laid out before its
        /// ChartImage is read.
        /// </summary>
        private void RefreshChart(TelerikChartControl chart)
        {
            this.chartContentControl.Content = chart;
            chartContentControl.UpdateLayout();
        }
        /// <summary>
        /// Each chart is hosted and laid out before its image is read into a brush; the interaction
        /// chart is the last one hosted, so it stays in chartContentControl afterwards.
        /// </summary>
        private void CreateChartThumbnails()
        {
            RefreshChart(_chartPullProof);
            ImageBrush imgPullProof = new ImageBrush(_chartPullProof.ChartImage);
            this._thumbnailPullProof.Fill = imgPullProof;

            RefreshChart(_chartLateralPullProof);
            ImageBrush imgLateralPullProof = new ImageBrush(_chartLateralPullProof.ChartImage);
            this._thumbnailLateralPullProof.Fill = imgLateralPullProof;

            RefreshChart(_chartInteraction);
            ImageBrush imgInteraction = new ImageBrush(_chartInteraction.ChartImage);
            this._thumbnailInteraction.Fill = imgInteraction;
        }
        /// <summary>
        /// Picks the header text by comparing the reference against each thumbnail; a rectangle
        /// that matches none leaves the header unchanged.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == this._thumbnailPullProof)
            {
                _chartHeader.Text = ViewModel.PullProofDescription;
            }
            if (rect == this._thumbnailLateralPullProof)
            {
                _chartHeader.Text = ViewModel.LateralPullProofDescription;
            }
            if (rect == this._thumbnailInteraction)
            {
                _chartHeader.Text = ViewModel.InteractionDescription;
            }
        }
        private void AnimateOpacity(UIElement element, double value)
        {
            DoubleAnimation fadeAnimation = new DoubleAnimation();
            fadeAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            fadeAnimation.To = value;
            element.BeginAnimation(OpacityProperty, fadeAnimation);
        }
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The exact type is compared, so a type derived from Rectangle is ignored here.
            if (!sender.GetType().Equals(typeof(Rectangle))) { return; }

            TelerikChartControl chart = GetChartControl(sender as Rectangle);
            this.chartContentControl.Content = chart;

            // A rectangle with no matching chart leaves the host empty and stops before any
            // animation starts.
            if (this.chartContentControl.Content == null) { return; }

            _thumbnail = (Rectangle)sender;
            SetChartHeader(_thumbnail);

            // Example: a 1000 x 700 page gives a 940 x 640 target size for the border.
            _fullSizeBorderWidth = (this.ActualWidth - 60);
            _fullSizeBorderHeight = (this.ActualHeight - 60);

            _rootMid = this._fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            // Example: border corner (30, 30) and thumbnail centre (200, 500) give slide offsets
            // of -170 on X and -470 on Y.
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);


            TranslateTransform trans = new TranslateTransform();
            _thumbnail.RenderTransform = trans;
            // The completion of this slide triggers moveAnimation_Completed, which opens the
            // border.
            DoubleAnimation anim1 = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(.3)));
            anim1.Completed += new EventHandler(moveAnimation_Completed);
            anim1.AccelerationRatio = 0.6;
            trans.BeginAnimation(TranslateTransform.XProperty, anim1);

            // The same timeline is reused for Y with its target set to the vertical offset.
            anim1.To = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anim1);


            // Every child of _layoutGrid is disabled and dimmed while the chart is open;
            // zoomAnimation_Completed enables them again.
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = .2;
            }

        }

        /// <summary>
        /// Returns null for any rectangle other than the three thumbnails.
        /// </summary>
        private TelerikChartControl GetChartControl(Rectangle rect)
        {
            if (rect == _thumbnailInteraction) { return _chartInteraction; }
            if (rect == _thumbnailLateralPullProof) { return _chartLateralPullProof; }
            if (rect == _thumbnailPullProof) { return _chartPullProof; }
            return null;
        }
        /// <summary>
        /// Fades the border to 0 over 0.45 s while width and height shrink to 0 over 0.5 s; the
        /// completion of the shrink triggers zoomAnimation_Completed.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _fullSizeBorder.Opacity = 1;
            DoubleAnimation fadeAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            fadeAnimation.AccelerationRatio = 0.75;
            this._fullSizeBorder.BeginAnimation(OpacityProperty, fadeAnimation);


            DoubleAnimation dAnimWidth = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(.5)));
            dAnimWidth.AccelerationRatio = .2;
            dAnimWidth.Completed += new EventHandler(zoomAnimation_Completed);
            this._fullSizeBorder.BeginAnimation(WidthProperty, dAnimWidth);
            this._fullSizeBorder.BeginAnimation(HeightProperty, dAnimWidth);

            //reset the layout (other Thumbnails (RectanlgeProperty) opacity)
            foreach (UIElement element in this._layoutGrid.Children)
            {

                // Exact type checks: Rectangle and Image children go back to 0.7 opacity, and
                // every other child goes back to full opacity.
                if (element.GetType() == typeof(Rectangle) || element.GetType() == typeof(System.Windows.Controls.Image))
                {
                    element.Opacity = 0.7;
                }
                else
                {
                    element.Opacity = 1;
                }

            }
        }
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }
        /// <summary>
        /// Runs after the thumbnail slide, so it reads the target size stored by the click; the
        /// border fades in from 0 as it grows.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            _fullSizeBorder.Opacity = 0;
            DoubleAnimation fadeAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            fadeAnimation.AccelerationRatio = 0.9;
            this._fullSizeBorder.BeginAnimation(OpacityProperty, fadeAnimation);


            DoubleAnimation dAnimWidth = new DoubleAnimation(this._fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(.5)));
            dAnimWidth.DecelerationRatio = 1;
            this._fullSizeBorder.BeginAnimation(WidthProperty, dAnimWidth);
            dAnimWidth.To = this._fullSizeBorderHeight;
            this._fullSizeBorder.BeginAnimation(HeightProperty, dAnimWidth);
        }
        /// <summary>
        /// Slides the stored thumbnail from its offset back to 0, so it depends on _thumbnail and
        /// both midpoints set by the last click.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            TranslateTransform trans = new TranslateTransform();
            _thumbnail.RenderTransform = trans;
            DoubleAnimation anim2 = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0,
                          new Duration(TimeSpan.FromSeconds(.5)));
            anim2.DecelerationRatio = 1;
            trans.BeginAnimation(TranslateTransform.XProperty, anim2);

            // The same timeline is reused for the vertical return, starting from the Y offset.
            anim2.From = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anim2);
        }

    }
}
