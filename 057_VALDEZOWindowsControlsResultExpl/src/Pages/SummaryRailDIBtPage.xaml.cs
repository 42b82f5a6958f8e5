/*
 * Shows one proof-points chart from the view model as a clickable thumbnail, and zooms it into a
 * full-size border. On load the chart is hosted in chartContentControl and laid out, and its
 * ChartImage fills the thumbnail rectangle. A click puts the chart in the host, slides the
 * thumbnail toward the border and dims the layout; when that slide completes, the border fades in
 * and grows to the page size less 60. Closing reverses this, and its completion re-enables the
 * layout and slides the thumbnail back, using the thumbnail and midpoints stored by the click.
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
    /// Interaction logic for SummaryRailDIBtPage.xaml
    /// </summary>
    public partial class SummaryRailDIBtPage : InputControlBase<SummaryRailDIBtViewModel>
    {
        /// <summary>
        /// Initial chart size passed to the chart in Init; each click overwrites it with the page
        /// size less 60, which moveAnimation_Completed then grows the border to.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;

        private TelerikChartControl _chartProofPoints;
 
        /// <summary>
        /// Thumbnail centre and border top-left in _rootGrid coordinates, plus the clicked
        /// thumbnail; both slide animations read these values.
        /// </summary>
        private Point _thumbnailMid;
        private Point _rootMid;
        private Rectangle _thumbnail;
        public SummaryRailDIBtPage()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Chaining runs Init once with the default view model; after RailLocationIndex is set and
        /// ViewModel.Init runs, Init builds the chart again from the updated data.
        /// </summary>
        public SummaryRailDIBtPage(int railLocationIndex)
            :this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
            ViewModel.Init();
            Init();
        }

        private void Init()
        {
            //Proof Points
            _chartProofPoints = new TelerikChartControl(ViewModel.ProofPointsData,1,ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartProofPoints.Width = _fullSizeBorderWidth;
            _chartProofPoints.Height = _fullSizeBorderHeight;
            
        }

        /// <summary>
        /// Forces a layout pass so the hosted chart has been laid out before its image is taken.
        /// </summary>
        private void RefreshChart(TelerikChartControl chart)
        {
            this.chartContentControl.Content = chart;
            chartContentControl.UpdateLayout();
        }
        /// <summary>
        /// Leaves the proof-points chart in chartContentControl after its image is copied into the
        /// thumbnail brush.
        /// </summary>
        private void CreateChartThumbnails()
        {
            RefreshChart(_chartProofPoints);
            ImageBrush imgProofPoints = new ImageBrush(_chartProofPoints.ChartImage);
            this._thumbnailProofPoints.Fill = imgProofPoints;
        }
        /// <summary>
        /// Always sets the view model's header text, whichever rectangle is passed.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            this._chartHeader.Text = ViewModel.HeaderText;
        }
        private void AnimateOpacity(UIElement element, double value)
        {
            DoubleAnimation fadeAnimation = new DoubleAnimation();
            fadeAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            fadeAnimation.To = value;
            element.BeginAnimation(OpacityProperty, fadeAnimation);
        }
        /// <summary>
        /// Any rectangle other than the proof-points thumbnail yields null, which ends the click
        /// handler early.
        /// </summary>
        private TelerikChartControl GetChartControl(Rectangle rect)
        {
            if (rect == _thumbnailProofPoints) { return _chartProofPoints; }
            return null;
        }
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The exact type is compared, so only plain Rectangle senders pass this check.
            if (!sender.GetType().Equals(typeof(Rectangle))) { return; }

            TelerikChartControl chart = GetChartControl(sender as Rectangle);
            this.chartContentControl.Content = chart;

            if (this.chartContentControl.Content == null) { return; }

            _thumbnail = (Rectangle)sender;
            SetChartHeader(_thumbnail);

            // Example: a 900 x 600 page gives a border target of 840 x 540.
            _fullSizeBorderWidth = (this.ActualWidth - 60);
            _fullSizeBorderHeight = (this.ActualHeight - 60);

            _rootMid = this._fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            // The X and Y offsets below are the border corner minus this centre, which moves the
            // thumbnail centre onto the border's top-left corner.
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);


            TranslateTransform trans = new TranslateTransform();
            _thumbnail.RenderTransform = trans;
            DoubleAnimation anim1 = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(.3)));
            // When this slide completes, moveAnimation_Completed opens the border.
            anim1.Completed += new EventHandler(moveAnimation_Completed);
            anim1.AccelerationRatio = 0.6;
            trans.BeginAnimation(TranslateTransform.XProperty, anim1);

            anim1.To = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anim1);


            // All layout children stay disabled and at 0.2 opacity until zoomAnimation_Completed
            // runs after closing.
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = .2;
            }

        }

        /// <summary>
        /// The fade (0.45 s) ends before the shrink (0.5 s); only the shrink triggers
        /// zoomAnimation_Completed.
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
                // Exact type checks decide the restored opacity: 0.7 for Rectangle or Image
                // children, 1 for the rest.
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

        /// <summary>
        /// Resets the border to transparent and then fades it in while it grows to the size stored
        /// by the click.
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

        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        /// <summary>
        /// Returns the stored thumbnail from its offset to its original position with a fresh
        /// transform; a click must have set _thumbnail first.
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

            anim2.From = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anim2);
        }
    }
}
