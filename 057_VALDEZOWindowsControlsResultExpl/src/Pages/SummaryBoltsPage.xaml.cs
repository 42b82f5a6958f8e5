/*
 * Shows three charts for pull proof, lateral pull proof and interaction, each built from
 * view-model data, paints one thumbnail rectangle per chart with its snapshot, and zooms the
 * clicked chart into a full-size border. The charts are built in the constructor and the
 * thumbnails painted once the page has loaded, cycling each chart through the single content
 * control. A click picks the chart and header for that rectangle, slides the thumbnail towards the
 * border, then fades the border in while growing it to nearly the page size. Closing fades and
 * shrinks the border, and when that finishes the thumbnail slides back and the page is re-enabled.
 * The click stores the rectangle, two points and the target size for the later steps.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using VALDEZO.ViewModel.ResultExplorer;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;

using FentaVan.Documents;
using VALDEZO.ChartControll;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for SummaryBoltsPage.xaml
    /// </summary>
    public partial class SummaryBoltsPage : InputControlBase<SummaryBoltsViewModel>
    {

        /// <summary>
        /// All three charts are built once and reused both for their thumbnail images and for the
        /// full-size view.
        /// </summary>
        private VALDEZO.ChartControll.TelerikChartControl _chartPullProof;
        private VALDEZO.ChartControll.TelerikChartControl _chartLateralPullProof;
        private VALDEZO.ChartControll.TelerikChartControl _chartInteraction;


        /// <summary>
        /// Starting size for all three charts; each click overwrites these with the page size less
        /// 60, e.g. an 800 by 600 page gives 740 by 540, the size the border grows to.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;

        /// <summary>
        /// Centre of the clicked thumbnail in _rootGrid coordinates, kept so the slide back starts
        /// from the same offset.
        /// </summary>
        private Point _thumbnailMid;
        /// <summary>
        /// Top-left corner of _fullSizeBorder in _rootGrid coordinates; the thumbnail's centre is
        /// slid onto this point.
        /// </summary>
        private Point _rootMid;


        /// <summary>
        /// Last clicked thumbnail, read again by the close path to slide it back.
        /// </summary>
        private Rectangle _thumbnail;




        #region constructors

        public SummaryBoltsPage()
        {

            InitializeComponent();

            _chartPullProof = new VALDEZO.ChartControll.TelerikChartControl(ViewModel.PullProofData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartPullProof.Width = _fullSizeBorderWidth;
            _chartPullProof.Height = _fullSizeBorderHeight;
            // Each chart replaces the previous content, so after construction the interaction
            // chart is the one shown.
            chartContentControl.Content = _chartPullProof;

            _chartLateralPullProof = new VALDEZO.ChartControll.TelerikChartControl(ViewModel.LateralPullProofData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartLateralPullProof.Width = _fullSizeBorderWidth;
            _chartLateralPullProof.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartLateralPullProof;

            _chartInteraction = new VALDEZO.ChartControll.TelerikChartControl(ViewModel.InteractionData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartInteraction.Width = _fullSizeBorderWidth;
            _chartInteraction.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartInteraction;

        }
        /// <summary>
        /// All three charts are already built by the parameterless constructor before the index is
        /// set.
        /// </summary>
        public SummaryBoltsPage(int railLocationIndex) : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }

        #endregion constructors




        /// <summary>
        /// Forcing a layout pass measures and arranges the chart before its image is read.
        /// </summary>
        private void RefreshChart(VALDEZO.ChartControll.TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            chartContentControl.UpdateLayout();
        }
        /// <summary>
        /// Each chart in turn is placed in the content control and laid out before its image is
        /// taken, since only one can be shown at a time; the interaction chart is left showing.
        /// </summary>
        private void CreateChartThumbnails()
        {
            RefreshChart(_chartPullProof);
            ImageBrush rectangleBrush = new ImageBrush(_chartPullProof.ChartImage);
            _thumbnailPullProof.Fill = rectangleBrush;

            RefreshChart(_chartLateralPullProof);
            ImageBrush rectangleBrush2 = new ImageBrush(_chartLateralPullProof.ChartImage);
            _thumbnailLateralPullProof.Fill = rectangleBrush2;

            RefreshChart(_chartInteraction);
            ImageBrush rectangleBrush3 = new ImageBrush(_chartInteraction.ChartImage);
            _thumbnailInteraction.Fill = rectangleBrush3;
        }
        /// <summary>
        /// Each rectangle matches at most one branch; a rectangle matching none leaves the header
        /// text unchanged.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailPullProof)
            {
                _chartHeader.Text = ViewModel.PullProofDescription;
            }
            if (rect == _thumbnailLateralPullProof)
            {
                _chartHeader.Text = ViewModel.LateralPullProofDescription;
            }
            if (rect == _thumbnailInteraction)
            {
                _chartHeader.Text = ViewModel.InteractionDescription;
            }

        }
        /// <summary>
        /// Fades the element's opacity to the given value over 0.5 s, starting from its current
        /// value.
        /// </summary>
        private void AnimateOpacity(UIElement element, double value)
        {
            var da = new DoubleAnimation();
            da.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            da.To = value;
            element.BeginAnimation(OpacityProperty, da);
        }
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Exact type match, so a subclass of Rectangle is ignored.
            if (!sender.GetType().Equals(typeof(Rectangle)))
                return;

            VALDEZO.ChartControll.TelerikChartControl chart = GetChartControl(sender as Rectangle);
            // The content is assigned before the null check, so a rectangle with no chart empties
            // the content control and the zoom stops here.
            chartContentControl.Content = chart;
            if (chartContentControl.Content == null)
                return;

            _thumbnail = (Rectangle)sender;

            SetChartHeader(_thumbnail);

            // Measured at click time so the zoom follows the current page size.
            _fullSizeBorderWidth = this.ActualWidth - 60;
            _fullSizeBorderHeight = this.ActualHeight - 60;

            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);

            // Uses the set Width and Height, not the rendered size, to find the centre.
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2.0, _thumbnail.Height / 2.0), _rootGrid);

            // A fresh transform per click starts the slide from the thumbnail's layout position.
            TranslateTransform xlate = new TranslateTransform();
            _thumbnail.RenderTransform = xlate;

            // E.g. border corner at (30,30) and thumbnail centre at (330,250) moves the thumbnail
            // by (-300,-220) over 0.3 s.
            DoubleAnimation moveAnimation = new DoubleAnimation(
                _rootMid.X - _thumbnailMid.X,
                new Duration(TimeSpan.FromSeconds(0.3)));

            moveAnimation.Completed += moveAnimation_Completed;
            moveAnimation.AccelerationRatio = 0.6;

            xlate.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            // The same animation is reused with its target switched to the vertical offset before
            // starting Y.
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            xlate.BeginAnimation(TranslateTransform.YProperty, moveAnimation);


            // Dims and disables every grid child while zoomed, so another thumbnail cannot be
            // clicked mid-zoom.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }


        }
        /// <summary>
        /// Maps each thumbnail to its chart; any other rectangle gets null.
        /// </summary>
        private VALDEZO.ChartControll.TelerikChartControl GetChartControl(Rectangle rect)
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
        /// <summary>
        /// Fades the border out over 0.45 s while shrinking its width and height to zero over 0.5
        /// s.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _fullSizeBorder.Opacity = 1;

            DoubleAnimation animateOpacity = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.45)));
            animateOpacity.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(OpacityProperty, animateOpacity);


            DoubleAnimation resetElementAnimation = new DoubleAnimation(
                0,
                new Duration(TimeSpan.FromSeconds(0.5)));
            resetElementAnimation.AccelerationRatio = 0.2;
            // Slide-back and re-enabling wait until the shrink has finished.
            resetElementAnimation.Completed += zoomAnimation_Completed;

            _fullSizeBorder.BeginAnimation(WidthProperty, resetElementAnimation);
            _fullSizeBorder.BeginAnimation(HeightProperty, resetElementAnimation);

            // Opacity comes back at once, exact Rectangle and Image children to 0.7 and all others
            // to 1, but IsEnabled stays false until zoomAnimation_Completed.
            foreach (UIElement element in _layoutGrid.Children)
            {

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
        /// After the slide, the border starts invisible and fades in over 0.5 s while growing to
        /// the size measured at the click.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            _fullSizeBorder.Opacity = 0;

            DoubleAnimation animateOpacity = new DoubleAnimation(1.0, new Duration(TimeSpan.FromSeconds(0.5)));
            animateOpacity.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(OpacityProperty, animateOpacity);


            DoubleAnimation resetElementAnimation = new DoubleAnimation(
                _fullSizeBorderWidth,
                new Duration(TimeSpan.FromSeconds(0.5)));
            // A deceleration ratio of 1 makes the growth slow down over its whole run.
            resetElementAnimation.DecelerationRatio = 1;


            _fullSizeBorder.BeginAnimation(WidthProperty, resetElementAnimation);

            // Width is already started, so retargeting the same animation drives the height.
            resetElementAnimation.To = _fullSizeBorderHeight;

            _fullSizeBorder.BeginAnimation(HeightProperty, resetElementAnimation);
        }

        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }
        /// <summary>
        /// Re-enables the grid, then slides the thumbnail from its offset back to zero over 0.5 s.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            // An explicit From places the thumbnail back at the slid offset before it returns to
            // zero.
            TranslateTransform xlate = new TranslateTransform();
            _thumbnail.RenderTransform = xlate;

            DoubleAnimation resetElementAnimation = new DoubleAnimation(
                _rootMid.X - _thumbnailMid.X,
                0,
                new Duration(TimeSpan.FromSeconds(0.5)));

            resetElementAnimation.DecelerationRatio = 1;

            xlate.BeginAnimation(TranslateTransform.XProperty, resetElementAnimation);

            resetElementAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            xlate.BeginAnimation(TranslateTransform.YProperty, resetElementAnimation);
        }








    }




}
