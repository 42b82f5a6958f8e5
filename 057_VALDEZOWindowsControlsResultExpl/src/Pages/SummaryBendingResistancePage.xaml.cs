/*
 * Shows one bending-proof chart built from view-model data, paints a thumbnail rectangle with a
 * snapshot of it, and zooms the chart into a full-size border when the thumbnail is clicked. The
 * chart is built in the constructor, and the thumbnail is painted once the page has loaded. A
 * click slides the thumbnail towards the border, then fades the border in while growing it to
 * nearly the page size. The close button fades and shrinks the border, and when that finishes the
 * thumbnail slides back and the page is re-enabled. The handlers share the clicked rectangle, two
 * measured points and the target size, which the click stores for the later steps.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using VALDEZO.ViewModel.ResultExplorer;

using FentaVan.Documents;
using System.Windows.Shapes;
using System.Windows.Controls;
using VALDEZO.ChartControll;




namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for SummaryBendingResistancePage.xaml
    /// </summary>
    public partial class SummaryBendingResistancePage : InputControlBase<SummaryBendingResistanceViewModel>
    {

        /// <summary>
        /// Built once and used both as the source of the thumbnail image and as the full-size view.
        /// </summary>
        private VALDEZO.ChartControll.TelerikChartControl _chartBendingProof;


        /// <summary>
        /// Starting chart size; each thumbnail click overwrites these with the page size less 60,
        /// e.g. a 1000 by 700 page gives 940 by 640, the size the border grows to.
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

        public SummaryBendingResistancePage()
        {

            InitializeComponent();

            // The chart starts at 600 by 350 so it has a size before it is imaged for the
            // thumbnail.
            _chartBendingProof = new VALDEZO.ChartControll.TelerikChartControl(ViewModel.BendingProofData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartBendingProof.Width = _fullSizeBorderWidth;
            _chartBendingProof.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartBendingProof;

        }
        /// <summary>
        /// The chart is already built by the parameterless constructor before the index is set.
        /// </summary>
        public SummaryBendingResistancePage(int railLocationIndex) : this()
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
        /// Leaves the chart shown in the content control afterwards.
        /// </summary>
        private void CreateChartThumbnails()
        {
            RefreshChart(_chartBendingProof);
            ImageBrush rectangleBrush = new ImageBrush(_chartBendingProof.ChartImage);
            _thumbnailBendingProof.Fill = rectangleBrush;
        }
        /// <summary>
        /// Only the bending-proof thumbnail sets a header; any other rectangle leaves the text
        /// unchanged.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailBendingProof)
            {
                _chartHeader.Text = ViewModel.BendingProofDescription;
            }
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

            // E.g. border corner at (30,30) and thumbnail centre at (130,400) moves the thumbnail
            // by (-100,-370) over 0.3 s.
            DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X,
                                                            new Duration(TimeSpan.FromSeconds(0.3)));

            moveAnimation.Completed += moveAnimation_Completed;
            moveAnimation.AccelerationRatio = 0.6;

            xlate.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            // The same animation is reused with its target switched to the vertical offset before
            // starting Y.
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            xlate.BeginAnimation(TranslateTransform.YProperty, moveAnimation);


            // Dims and disables every grid child while zoomed, so no thumbnail can be clicked
            // again mid-zoom.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }


        }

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
        /// Maps a thumbnail to its chart; any other rectangle gets null.
        /// </summary>
        private VALDEZO.ChartControll.TelerikChartControl GetChartControl(Rectangle rect)
        {
            if (rect == _thumbnailBendingProof)
            {
                return _chartBendingProof;
            }
            return null;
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
