namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    using FentaVan.Extensions;

    using VALDEZO.ChartControll;
    using VALDEZO.ViewModel.ResultExplorer;
    using VALDEZO.Windows.Controls.ResultExplorer;


    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    /// <summary>
    /// The summary rail page
    /// </summary>
    public partial class SummaryRailPage : InputControlBase<SummaryRailViewModel>
    {
        #region Fields

        /// <summary>
        /// The fullsize wrapper width
        /// </summary>
        double _fullSizeBorderWidth = 600;

        /// <summary>
        /// The fullsize wrapper height
        /// </summary>
        double _fullSizeBorderHeight = 350;

        /// <summary>
        /// The chart channel lips proof
        /// </summary>
        TelerikChartControl _chartChannelLipsProof;
        /// <summary>
        /// The chart bending proof
        /// </summary>
        TelerikChartControl _chartBendingProof;
        /// <summary>
        /// The chart anchor proof
        /// </summary>
        TelerikChartControl _chartAnchorProof;

        /// <summary>
        /// The thumbnail mid
        /// </summary>
        Point _thumbnailMid;
        /// <summary>
        /// The root mid
        /// </summary>
        Point _rootMid;
        /// <summary>
        /// The thumbnail
        /// </summary>
        Rectangle _thumbnail;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryRailPage"/> class.
        /// </summary>
        public SummaryRailPage()
            : base()
        {
            // The view model is read right after this call, so the base constructor must already
            // have created it; the charts are built once here and reused for every zoom.
            this.InitializeComponent();

            #region Init Charts

            // All three charts share the x range 1 to RailLength and the same axis texts; only the
            // data series differs.
            this._chartChannelLipsProof =
                new TelerikChartControl(this.ViewModel.ChannelLipsProofData
                , 1d, this.ViewModel.RailLength,
                this.ViewModel.XAxisDescription, this.ViewModel.YAxisDescription);
            // 600 by 350 is only the starting size used to render the thumbnails; a click replaces
            // it with the page size less 60.
            this._chartChannelLipsProof.Width = this._fullSizeBorderWidth;
            this._chartChannelLipsProof.Height = this._fullSizeBorderHeight;

            this._chartBendingProof =
                new TelerikChartControl(this.ViewModel.BendingProofData
                , 1d, this.ViewModel.RailLength,
                this.ViewModel.XAxisDescription, this.ViewModel.YAxisDescription);
            this._chartBendingProof.Width = this._fullSizeBorderWidth;
            this._chartBendingProof.Height = this._fullSizeBorderHeight;

            this._chartAnchorProof =
                new TelerikChartControl(this.ViewModel.AnchorProofData
                , 1d, this.ViewModel.RailLength,
                this.ViewModel.XAxisDescription, this.ViewModel.YAxisDescription);
            this._chartAnchorProof.Width = this._fullSizeBorderWidth;
            this._chartAnchorProof.Height = this._fullSizeBorderHeight;

            #endregion Init Charts
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryRailPage"/> class.
        /// </summary>
        /// <param name="railLocationIndex">Index of the rail location.</param>
        public SummaryRailPage(Int32 railLocationIndex)
            : this()
        {
            // Set after the charts are built, so the charts see the view model data as it stood
            // before the index was assigned.
            this.ViewModel.RailLocationIndex = railLocationIndex;

        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Refreshes the chart.
        /// </summary>
        /// <param name="chart">The chart.</param>
        void RefreshChart(TelerikChartControl chart)
        {
            // Each chart is placed into the content control and laid out at once so it is measured
            // before its image is taken.
            this.chartContentControl.Content = chart;
            this.chartContentControl.UpdateLayout();
        }

        /// <summary>
        /// Creates the chart thumbnails.
        /// </summary>
        private void CreateChartThumbnails()
        {

            // Order matters: a chart must be laid out in the content control before its ChartImage
            // is read, otherwise the brush gets an image of a chart that was never arranged. The
            // last chart stays in the control until a thumbnail is clicked.
            this.RefreshChart(this._chartChannelLipsProof);
            ImageBrush brush = new ImageBrush(this._chartChannelLipsProof.ChartImage);
            this._thumbnailChannelLipsProof.Fill = brush;

            this.RefreshChart(this._chartBendingProof);
            ImageBrush brush1 = new ImageBrush(this._chartBendingProof.ChartImage);
            this._thumbnailBendingProof.Fill = brush1;

            this.RefreshChart(this._chartAnchorProof);
            ImageBrush brush2 = new ImageBrush(this._chartAnchorProof.ChartImage);
            this._thumbnailAnchorProof.Fill = brush2;

        }

        /// <summary>
        /// Sets the chart header.
        /// </summary>
        /// <param name="rect">The rect.</param>
        void SetChartHeader(Rectangle rect)
        {
            // The header text comes from whichever thumbnail matches; a rectangle that matches
            // none leaves the previous header in place.
            if (rect == this._thumbnailChannelLipsProof)
            {
                this._chartHeader.Text = this.ViewModel.ChannelLipsProofDescription;
            }
            if (rect == this._thumbnailBendingProof)
            {
                this._chartHeader.Text = this.ViewModel.BendingProofDescription;
            }
            if (rect == this._thumbnailAnchorProof)
            {
                this._chartHeader.Text = this.ViewModel.AnchorProofDescription;
            }
        }

        /// <summary>
        /// Animates the opacity.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        void AnimateOpacity(UIElement element, double value)
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            animation.To = value;
            element.BeginAnimation(OpacityProperty, animation);
        }

        /// <summary>
        /// Gets the chart control.
        /// </summary>
        /// <param name="rect">The rect.</param>
        /// <returns></returns>
        TelerikChartControl GetChartControl(Rectangle rect)
        {
            // Returns null for any rectangle that is not one of the three thumbnails; the caller
            // relies on that to ignore the click.
            if (rect == this._thumbnailAnchorProof)
            {
                return this._chartAnchorProof;
            }
            if (rect == this._thumbnailBendingProof)
            {
                return this._chartBendingProof;
            }
            if (rect == this._thumbnailChannelLipsProof)
            {
                return this._chartChannelLipsProof;
            }
            return null;
        }

        #endregion Methods

        #region Event Handling

        /// <summary>
        /// Handles the MouseDown event of the _thumbnail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // The exact-type check also rejects subclasses of Rectangle, and the cast further down
            // relies on it.
            if (!sender.GetType().Equals(typeof(Rectangle)))
            {
                return;
            }

            TelerikChartControl chart = this.GetChartControl(sender as Rectangle);

            this.chartContentControl.Content = chart;

            // A null chart means the sender was not a known thumbnail, so nothing is zoomed and
            // the page stays enabled.
            if (this.chartContentControl.Content == null)
            {
                return;
            }

            this._thumbnail = (Rectangle)sender;
            this.SetChartHeader(this._thumbnail);

            // The 60 leaves a 30 margin on each side, e.g. a page 900 wide gives a full-size
            // border 840 wide.
            _fullSizeBorderWidth = this.ActualWidth - 60;
            _fullSizeBorderHeight = this.ActualHeight - 60;

            // Both points are taken in root grid coordinates so their difference is the offset
            // that moves the thumbnail centre onto the border position.
            this._rootMid = this._fullSizeBorder.TranslatePoint(new Point(0, 0), this._rootGrid);
            this._thumbnailMid = this._thumbnail.TranslatePoint(new Point(this._thumbnail.Width / 2d, this._thumbnail.Height / 2d), this._rootGrid);

            TranslateTransform translateTransform = new TranslateTransform();
            this._thumbnail.RenderTransform = translateTransform;

            // One animation object drives both axes; To is changed after the X animation starts,
            // and the Completed handler that opens the full-size view stays attached to it.
            DoubleAnimation dblani = new DoubleAnimation(this._rootMid.X - this._thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            dblani.Completed += moveAnimation_Completed;
            dblani.AccelerationRatio = 0.6;

            translateTransform.BeginAnimation(TranslateTransform.XProperty, dblani);

            dblani.To = this._rootMid.Y - this._thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, dblani);

            // Dims and disables everything behind the zoomed chart so the other thumbnails cannot
            // start a second zoom.
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }

        }

        /// <summary>
        /// Handles the Click event of the ButtonClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity is set locally first so the fade starts from fully visible.
            this._fullSizeBorder.Opacity = 1;

            DoubleAnimation animation = new DoubleAnimation(0d, new Duration(TimeSpan.FromSeconds(0.45)));
            animation.AccelerationRatio = 0.75;
            this._fullSizeBorder.BeginAnimation(OpacityProperty, animation);

            DoubleAnimation zoomAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.AccelerationRatio = 0.2;
            zoomAnimation.Completed += zoomAnimation_Completed;

            // Completed is attached to the shared zoom animation, so the thumbnail starts moving
            // back once the border has shrunk.
            this._fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);
            this._fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);

            foreach (UIElement element in this._layoutGrid.Children)
            {
                // Thumbnails and images return to their resting opacity of 0.7 from the markup;
                // every other element goes back to fully opaque.
                if (element.GetType() == typeof(Rectangle) || element.GetType() == typeof(Image))
                {
                    element.Opacity = 0.7;
                }
                else
                {
                    element.Opacity = 1;
                }
            }

        }

        /// <summary>
        /// Handles the Completed event of the moveAnimation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void moveAnimation_Completed(object sender, EventArgs e)
        {
            // The border starts invisible and fades in while it grows from its current size to the
            // size worked out on the click.
            this._fullSizeBorder.Opacity = 0;
            DoubleAnimation animation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            animation.AccelerationRatio = 0.9;
            this._fullSizeBorder.BeginAnimation(OpacityProperty, animation);

            DoubleAnimation zoomAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.DecelerationRatio = 1;

            this._fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);

            zoomAnimation.To = this._fullSizeBorderHeight;
            this._fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);

        }

        /// <summary>
        /// Handles the Loaded event of the InputControlBase control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.CreateChartThumbnails();
        }

        /// <summary>
        /// Handles the Completed event of the zoomAnimation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            TranslateTransform translateTransform = new TranslateTransform();
            this._thumbnail.RenderTransform = translateTransform;

            // Starts from the offset stored on the click and returns the thumbnail to its place in
            // the grid; a fresh transform drops the held end value of the earlier move.
            DoubleAnimation dblani = new DoubleAnimation(this._rootMid.X - this._thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            dblani.DecelerationRatio = 1;

            translateTransform.BeginAnimation(TranslateTransform.XProperty, dblani);

            dblani.From = this._rootMid.Y - this._thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, dblani);
        }
        #endregion Event Handling

    }

}
