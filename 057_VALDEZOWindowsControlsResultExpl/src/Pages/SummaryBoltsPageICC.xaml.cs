/*
 * Shows three bolt result charts as clickable thumbnails and expands a chosen one into a full-size
 * border on the page. The constructor builds the three chart controls from the view model, and on
 * Loaded each chart is placed in the content control in turn so its image can be painted onto its
 * thumbnail rectangle. A thumbnail click slides that rectangle toward the border, then fades and
 * grows the border to nearly the page size. The close button shrinks and fades the border, then
 * slides the thumbnail back. The fields _thumbnail, _rootMid and _thumbnailMid carry the click
 * state over to the close animation.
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
    /// summary bolts page for InteractionChange calculation object
    /// </summary>
    public partial class SummaryBoltsPageICC : InputControlBase<SummaryBoltsViewModelICC>
    {
        /// <summary>
        /// Each chart is paired with one thumbnail rectangle through GetChartControl and
        /// SetChartHeader.
        /// </summary>
        TelerikChartControl _chartPullProof;
        TelerikChartControl _chartLateralPullProof;
        TelerikChartControl _chartInteraction;

        /// <summary>
        /// Starts as the 600 by 350 chart size; each thumbnail click overwrites both values with
        /// the target size of the expanded border.
        /// </summary>
        double _fullSizeBorderWidth = 600;
        double _fullSizeBorderHeight = 350;

        public SummaryBoltsPageICC() : base()
        {
            InitializeComponent();

            // All three charts share the view model's rail length and axis texts and differ only
            // in data series; each assignment to the content control replaces the last, so the
            // interaction chart is left showing.
            _chartPullProof = new TelerikChartControl(
                ViewModel.PullProofData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartPullProof.Width = _fullSizeBorderWidth;
            _chartPullProof.Height = _fullSizeBorderHeight;

            chartContentControl.Content = _chartPullProof;

            _chartLateralPullProof = new TelerikChartControl(
                ViewModel.LateralPullProofData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartLateralPullProof.Width = _fullSizeBorderWidth;
            _chartLateralPullProof.Height = _fullSizeBorderHeight;

            chartContentControl.Content = _chartLateralPullProof;

            _chartInteraction = new TelerikChartControl(
                ViewModel.InteractionData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartInteraction.Width = _fullSizeBorderWidth;
            _chartInteraction.Height = _fullSizeBorderHeight;

            chartContentControl.Content = _chartInteraction;
        }

        /// <summary>
        /// The rail location index is assigned only after this() has already built the charts from
        /// the view model.
        /// </summary>
        public SummaryBoltsPageICC(int railLocationIndex) : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }

        Point _thumbnailMid;            // middle of source thumbnail
        /// <summary>
        /// Holds the top-left corner of _fullSizeBorder in _rootGrid coordinates, since it is
        /// computed from point (0, 0).
        /// </summary>
        Point _rootMid;                 // middle of the root grid
        /// <summary>
        /// Set on a thumbnail click and read again by zoomAnimation_Completed to slide the same
        /// rectangle back.
        /// </summary>
        Rectangle _thumbnail = null;    // source thumbnail

        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            // Forces a layout pass so the chart has been measured and arranged in the content
            // control before its ChartImage is read.
            chartContentControl.UpdateLayout();
        }

        /// <summary>
        /// Runs from the Loaded handler; the interaction chart is the last one placed and stays in
        /// the content control.
        /// </summary>
        private void CreateChartThumbnails()
        {
            RefreshChart(_chartPullProof);
            ImageBrush brush1 = new ImageBrush(_chartPullProof.ChartImage);
            _thumbnailPullProof.Fill = brush1;

            RefreshChart(_chartLateralPullProof);
            ImageBrush brush2 = new ImageBrush(_chartLateralPullProof.ChartImage);
            _thumbnailLateralPullProof.Fill = brush2;

            RefreshChart(_chartInteraction);
            ImageBrush brush3 = new ImageBrush(_chartInteraction.ChartImage);
            _thumbnailInteraction.Fill = brush3;
        }

        private void SetChartHeader(Rectangle rect)
        {
            // The checks are independent, so a rectangle that matches none leaves the header text
            // unchanged.
            if (rect == _thumbnailPullProof)
                _chartHeader.Text = ViewModel.PullProofDescription;

            if (rect == _thumbnailLateralPullProof)
                _chartHeader.Text = ViewModel.LateralPullProofDescription;

            if (rect == _thumbnailInteraction)
                _chartHeader.Text = ViewModel.InteractionDescription;
        }

        private void AnimateOpacity(UIElement element, double value)
        {
            // With no From value the fade starts at the element's current opacity and ends at
            // value after half a second.
            DoubleAnimation anim = new DoubleAnimation();
            anim.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            anim.To = value;
            element.BeginAnimation(Rectangle.OpacityProperty, anim);
        }

        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Exact type comparison, so subclasses of Rectangle are ignored.
            if (sender.GetType() != typeof(System.Windows.Shapes.Rectangle))
                return;

            TelerikChartControl chart = GetChartControl(sender as Rectangle);
            chartContentControl.Content = chart;

            // GetChartControl returns null for any rectangle other than the three thumbnails, and
            // the content control is cleared before this return.
            if (chartContentControl.Content == null)
                return;

            _thumbnail = (Rectangle)sender;

            SetChartHeader(_thumbnail);

            // Leaves a 60 pixel margin; for a 1000 by 700 page the border grows to 940 by 640.
            _fullSizeBorderWidth = this.ActualWidth - 60;
            _fullSizeBorderHeight = this.ActualHeight - 60;

            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

            TranslateTransform trans = new TranslateTransform();
            _thumbnail.RenderTransform = trans;
            // One animation object drives both axes: it is started on X, then its To is switched
            // to the vertical offset and it is started again on Y. The offset moves the
            // thumbnail's center onto the border's top-left point.
            DoubleAnimation anim1 = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            anim1.Completed += moveAnimation_Completed;
            anim1.AccelerationRatio = 0.6;
            trans.BeginAnimation(TranslateTransform.XProperty, anim1);
            anim1.To = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anim1);

            // Dims and disables everything in the layout grid while the chart is expanded;
            // zoomAnimation_Completed enables the items again.
            foreach (UIElement item in _layoutGrid.Children)
            {
                item.IsEnabled = false;
                item.Opacity = 0.2;
            }
        }

        private TelerikChartControl GetChartControl(Rectangle rect)
        {
            if (rect == _thumbnailInteraction)
                return _chartInteraction;

            if (rect == _thumbnailLateralPullProof)
                return _chartLateralPullProof;

            if (rect == _thumbnailPullProof)
                return _chartPullProof;

            return null;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _fullSizeBorder.Opacity = 1;

            // The fade takes 0.45 seconds, slightly shorter than the 0.5 second shrink, so the
            // border is invisible before it reaches zero size.
            DoubleAnimation anim0 = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            anim0.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(OpacityProperty, anim0);

            DoubleAnimation anim1 = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            anim1.AccelerationRatio = 0.2;
            anim1.Completed += zoomAnimation_Completed;
            _fullSizeBorder.BeginAnimation(WidthProperty, anim1);
            _fullSizeBorder.BeginAnimation(HeightProperty, anim1);

            foreach (UIElement item in _layoutGrid.Children)
            {
                // Exact Rectangle and Image items return to 0.7 opacity and all other items to
                // full opacity.
                if (item.GetType() == typeof(Rectangle) || item.GetType() == typeof(Image))
                {
                    item.Opacity = 0.7;
                }
                else
                {
                    item.Opacity = 1;
                }
            }
        }

        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        /// <summary>
        /// animation on chart moved
        /// </summary>
        void moveAnimation_Completed(object sender, EventArgs e)
        {
            // The border restarts from fully transparent each time and fades in while its width
            // and height grow to the size set in the click handler.
            _fullSizeBorder.Opacity = 0;

            DoubleAnimation anim0 = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            anim0.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(OpacityProperty, anim0);

            DoubleAnimation anim1 = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            anim1.DecelerationRatio = 1;
            _fullSizeBorder.BeginAnimation(WidthProperty, anim1);
            anim1.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(HeightProperty, anim1);
        }

        /// <summary>
        /// animation on chart zoomed
        /// </summary>
        void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement item in _layoutGrid.Children)
            {
                item.IsEnabled = true;
            }

            // A fresh transform animates from the offset used on the way out back to zero,
            // returning the thumbnail to its place in the layout.
            TranslateTransform trans = new TranslateTransform();
            _thumbnail.RenderTransform = trans;
            DoubleAnimation anim1 = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            anim1.DecelerationRatio = 1;
            trans.BeginAnimation(TranslateTransform.XProperty, anim1);
            anim1.From = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anim1);
        }
    }
}
