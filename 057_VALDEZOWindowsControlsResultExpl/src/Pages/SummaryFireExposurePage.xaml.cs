/*
 * Shows three summary charts (pull-proof, lateral pull-proof and interaction) as thumbnails and
 * lets the user open one in a full-size border. Each chart is placed in turn into one shared
 * content control so its image can fill the matching thumbnail rectangle. A thumbnail click slides
 * that rectangle toward the border, then fades in and grows the border while the other layout
 * children are dimmed and disabled. Closing reverses this, and the clicked thumbnail, both points
 * and the target size are state passed between the handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using VALDEZO.ChartControll;
using VALDEZO.ViewModel.ResultExplorer;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// UserControl to display a <see cref="SummaryFireExposureViewModel"/> in the DataSheet.
    /// >This page shows the summary fire exposure charts of a VALDEZO Assessment.
    /// </summary>
    public partial class SummaryFireExposurePage : InputControlBase<SummaryFireExposureViewModel>
    {


        #region Fields

        /// <summary>
        /// Target size of the full-size border; these starting values size the charts, and each
        /// thumbnail click replaces them with the page size minus 60.
        /// </summary>
        private double _fullSizeBorderWidth = 600.0;
        private double _fullSizeBorderHeight = 350.0;


        /// <summary>
        /// Centre of the clicked thumbnail and top-left of the full-size border, both in _rootGrid
        /// coordinates; their difference is the slide offset used both when opening and when
        /// closing.
        /// </summary>
        private Point _thumbnailMid;
        private Point _rootMid;
        /// <summary>
        /// The thumbnail last clicked, kept so zoomAnimation_Completed can slide the same rectangle
        /// back.
        /// </summary>
        private Rectangle _thumbnail;

        private TelerikChartControl _chartPullProof;
        private TelerikChartControl _chartLateralPullProof;
        private TelerikChartControl _chartInteraction;


        #endregion

        #region Constructor
        /// <summary>Default constructor</summary>
        public SummaryFireExposurePage() : base()
        {
            InitializeComponent();

            // Each assignment to chartContentControl.Content replaces the previous one, so after
            // construction the interaction chart is the one shown.
            _chartPullProof = new TelerikChartControl(this.ViewModel.PullProofData, 1, this.ViewModel.RailLength, this.ViewModel.XAxisDescription, this.ViewModel.YAxisDescription);
            _chartPullProof.Width = _fullSizeBorderWidth;
            _chartPullProof.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartPullProof;

            _chartLateralPullProof = new TelerikChartControl(this.ViewModel.LateralPullProofData, 1, this.ViewModel.RailLength, this.ViewModel.XAxisDescription, this.ViewModel.YAxisDescription);
            _chartLateralPullProof.Width = _fullSizeBorderWidth;
            _chartLateralPullProof.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartLateralPullProof;

            _chartInteraction = new TelerikChartControl(this.ViewModel.InteractionData, 1, this.ViewModel.RailLength, this.ViewModel.XAxisDescription, this.ViewModel.YAxisDescription);
            _chartInteraction.Width = _fullSizeBorderWidth;
            _chartInteraction.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartInteraction;

        }

        /// <summary>Constructor to which a <see cref="ResultViewModelBase.RailLocationIndex"/> is given.
        /// </summary>
        /// <param name="railLocationIndex">RailLocationIndex for filtering the ViewModel-properties</param>
        public SummaryFireExposurePage(Int32 railLocationIndex):this()
        {
            // The charts have already been built by the chained default constructor before this
            // index is assigned.
            this.ViewModel.RailLocationIndex = railLocationIndex;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Puts the chart into the shared content control and forces a synchronous layout pass, so
        /// the chart is measured and arranged when the caller then reads its ChartImage.
        /// </summary>
        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            chartContentControl.UpdateLayout();
        }
        /// <summary>
        /// Charts are refreshed one after another because they share one content control; the last
        /// one, the interaction chart, stays as its content.
        /// </summary>
        private void CreateChartThumbnails()
        {
            this.RefreshChart(_chartPullProof);
            ImageBrush imageBrushPullProof = new ImageBrush(_chartPullProof.ChartImage);
            _thumbnailPullProof.Fill = imageBrushPullProof;

            this.RefreshChart(_chartLateralPullProof);
            ImageBrush imageBrushLateralPullProof = new ImageBrush(_chartLateralPullProof.ChartImage);
            _thumbnailLateralPullProof.Fill = imageBrushLateralPullProof;

            this.RefreshChart(_chartInteraction);
            ImageBrush imageBrushInteraction = new ImageBrush(_chartInteraction.ChartImage);
            _thumbnailInteraction.Fill = imageBrushInteraction;
        }

        /// <summary>
        /// The header is left unchanged when the rectangle is none of the three thumbnails.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailPullProof)
            {
                _chartHeader.Text = this.ViewModel.PullProofDescription;
            }
            if (rect == _thumbnailLateralPullProof)
            {
                _chartHeader.Text = this.ViewModel.LateralPullProofDescription;
            }
            if (rect == _thumbnailInteraction)
            {
                _chartHeader.Text = this.ViewModel.InteractionDescription;
            }
            
        }

        /// <summary>
        /// Animates opacity from its current value to the given value over half a second.
        /// </summary>
        private void AnimateOpacity(UIElement element,    Double value)
        {
            var showGridOpacityAnimation = new DoubleAnimation();
            showGridOpacityAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            showGridOpacityAnimation.To = value;
            element.BeginAnimation(UIElement.OpacityProperty, showGridOpacityAnimation);

        }


        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only an exact Rectangle sender is handled; anything else is ignored.
            if (!sender.GetType().Equals(typeof(Rectangle)))
            {
                return;
            }
            TelerikChartControl chart = this.GetChartControl(sender as Rectangle);
            chartContentControl.Content = chart;

            // GetChartControl returns null for an unknown rectangle, which clears the content and
            // stops here without any animation or dimming.
            if (chartContentControl.Content == null)
            {
                return;
            }

            _thumbnail = (Rectangle)sender;
            SetChartHeader(_thumbnail);

            // For example, a page 800 by 500 wide and high gives a target border of 740 by 440.
            _fullSizeBorderWidth = this.ActualWidth - 60.0;
            _fullSizeBorderHeight = this.ActualHeight - 60.0;

            // With the border at (30,30) and the thumbnail centre at (100,400), the slide offsets
            // are -70 on X and -370 on Y.
            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);


            // A fresh transform starts each slide from the thumbnail's laid-out position rather
            // than from a previous offset.
            TranslateTransform translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;

            DoubleAnimation moveAnimationX = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            // When the slide finishes, moveAnimation_Completed fades in and grows the full-size
            // border.
            moveAnimationX.Completed += moveAnimation_Completed;
            moveAnimationX.AccelerationRatio = 0.6;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, moveAnimationX);

            // The same animation object, with To changed to the Y offset, drives the vertical
            // slide.
            moveAnimationX.To = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, moveAnimationX);

            // Layout children stay disabled until zoomAnimation_Completed re-enables them after
            // the close animation.
            foreach (UIElement child in _layoutGrid.Children)
            {
                child.IsEnabled = false;
                child.Opacity = 0.2;
            }
        }

        /// <summary>
        /// Maps a thumbnail rectangle to its chart by reference; any other rectangle yields null.
        /// </summary>
        private TelerikChartControl GetChartControl(Rectangle rect)
        {

            if (rect == _thumbnailInteraction)
            {
                return _chartInteraction;
            }
            if (rect == _thumbnailLateralPullProof)
            {
                return _chartLateralPullProof;
            }
            if (rect == _thumbnailPullProof)
            {
                return _chartPullProof;
            }
            return null;

        }
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity is set to 1 first so the fade-out starts from fully visible.
            _fullSizeBorder.Opacity = 1;

            var closeFadeOutAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            closeFadeOutAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, closeFadeOutAnimation);

            var closeZoomAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            closeZoomAnimation.AccelerationRatio = 0.2;
            // zoomAnimation_Completed runs after the border has shrunk to zero, re-enabling the
            // layout children and sliding the thumbnail back.
            closeZoomAnimation.Completed += zoomAnimation_Completed;
            _fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, closeZoomAnimation);
            _fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, closeZoomAnimation);

            // Rectangles and images return to 0.7 opacity and every other child to full opacity,
            // undoing the 0.2 set on click.
            foreach (UIElement child in _layoutGrid.Children)
            {
                if (child.GetType() == typeof(Rectangle) || child.GetType() == typeof(Image))
                {
                    child.Opacity = 0.7;
                }
                else
                {
                    child.Opacity = 1;
                }
            }
        }

        #endregion

        #region Animation Events

        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            // Border starts invisible and fades to 1 while its width and height grow to the size
            // computed on click.
            _fullSizeBorder.Opacity = 0;
            var fullSizeFadeInAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            fullSizeFadeInAnimation.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, fullSizeFadeInAnimation);

            var fullSizeZoomAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            fullSizeZoomAnimation.DecelerationRatio = 1.0;
            _fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, fullSizeZoomAnimation);

            // The same animation object, retargeted to the stored height, drives the height
            // growth.
            fullSizeZoomAnimation.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, fullSizeZoomAnimation);

        }

        /// <summary>
        /// Thumbnails are built on Loaded, when the content control is part of the page and layout
        /// can run.
        /// </summary>
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement child in _layoutGrid.Children)
            {
                child.IsEnabled = true;
            }

            TranslateTransform translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;

            // Slides the thumbnail from the stored offset back to zero, undoing the move made on
            // click.
            var decelerateAnimationX = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            decelerateAnimationX.DecelerationRatio = 1;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, decelerateAnimationX);

            // The same animation object, with From changed to the Y offset, animates the vertical
            // return.
            decelerateAnimationX.From = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, decelerateAnimationX);

        }

        #endregion

    }
}
