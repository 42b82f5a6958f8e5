/*
 * Shows three bolt charts for pull-proof, lateral pull-proof and interaction data as clickable
 * thumbnails that zoom into one shared full-size view. The constructor builds all three charts
 * from the view model at a default size. On Loaded, CreateChartThumbnails lays out each chart in
 * the content control in turn and paints its image onto its thumbnail rectangle. A click picks the
 * matching chart and header and slides the rectangle toward the full-size border, and
 * moveAnimation_Completed then grows and fades in the border. The close button shrinks and fades
 * the border, and zoomAnimation_Completed slides the same thumbnail back and re-enables the page
 * using the rectangle and midpoints saved by the click.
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
    /// Interaction logic for SummaryBoltsPageEota.xaml
    /// </summary>
    public partial class SummaryBoltsEotaPage : InputControlBase<SummaryBoltsEotaViewModel>
    {
        #region Fields

        /// <summary>
        /// The three charts share one content control, and each thumbnail rectangle maps to one of
        /// them through GetChartControl and SetChartHeader.
        /// </summary>
        private TelerikChartControl _chartPullProof;
        private TelerikChartControl _chartLateralPullProof;
        private TelerikChartControl _chartInteraction;

        /// <summary>
        /// Center of the clicked thumbnail in _rootGrid coordinates, saved on click and reused when
        /// sliding it back.
        /// </summary>
        private Point _thumbnailMid;
        /// <summary>
        /// Top-left corner of _fullSizeBorder in _rootGrid coordinates, the point the thumbnail
        /// center moves to.
        /// </summary>
        private Point _rootMid;

        private Rectangle _thumbnail;

        /// <summary>
        /// The 600 by 350 values only size the charts in the constructor; each click replaces them
        /// with the page size minus 60 as the zoom target.
        /// </summary>
        private double _fullSizeBorderWidth = 600;
        private double _fullSizeBorderHeight = 350;
        #endregion Fields

        public SummaryBoltsEotaPage()
        {
            InitializeComponent();
            _chartPullProof = new TelerikChartControl(ViewModel.PullProofData, 1.0, this.ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

            _chartPullProof.Width = _fullSizeBorderWidth;
            _chartPullProof.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartPullProof;

            _chartLateralPullProof = new TelerikChartControl(ViewModel.LateralPullProofData, 1.0, this.ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

            _chartLateralPullProof.Width = _fullSizeBorderWidth;
            _chartLateralPullProof.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartLateralPullProof;

            _chartInteraction = new TelerikChartControl(ViewModel.InteractionData, 1.0, this.ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

            _chartInteraction.Width = _fullSizeBorderWidth;
            _chartInteraction.Height = _fullSizeBorderHeight;

            // Each assignment replaces the previous one, so after construction the content control
            // holds the interaction chart.
            this.chartContentControl.Content = _chartInteraction;
        }

        /// <summary>
        /// this() runs first, so all three charts are built from view model data that is read
        /// before RailLocationIndex is set.
        /// </summary>
        public SummaryBoltsEotaPage(int railLocationIndex) : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }

        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            // Forces an immediate layout pass, so the newly placed chart is measured and arranged
            // before its image is read.
            chartContentControl.UpdateLayout();
        }

        private void CreateChartThumbnails()
        {
            // Each chart is made the content and laid out before its ChartImage is wrapped in a
            // brush, which leaves the interaction chart as the content at the end.
            RefreshChart(_chartPullProof);
            ImageBrush brushPullProof = new ImageBrush(_chartPullProof.ChartImage);
            _thumbnailPullProof.Fill = brushPullProof;

            RefreshChart(_chartLateralPullProof);
            ImageBrush brushLateralPullProof = new ImageBrush(_chartLateralPullProof.ChartImage);
            _thumbnailLateralPullProof.Fill = brushLateralPullProof;

            RefreshChart(_chartInteraction);
            ImageBrush brushInteraction = new ImageBrush(_chartInteraction.ChartImage);
            _thumbnailInteraction.Fill = brushInteraction;

        }

        private void SetChartHeader(Rectangle rect)
        {

            // The three checks are independent, so a rectangle that matches none of them leaves
            // the header text unchanged.
            if (rect == this._thumbnailPullProof)
            {
                this._chartHeader.Text = ViewModel.PullProofDescription;
            }
            if (rect == this._thumbnailLateralPullProof)
            {
                this._chartHeader.Text = ViewModel.LateralPullProofDescription;
            }
            if (rect == this._thumbnailInteraction)
            {
                this._chartHeader.Text = ViewModel.InteractionDescription;
            }
        }

        /// <summary>
        /// Animates Opacity from its current value to the given value over 0.5 seconds.
        /// </summary>
        private void AnimateOpacity(UIElement element, double value)
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
            animation.To = value;
            element.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender.GetType().Equals(typeof(System.Windows.Shapes.Rectangle)) == false)
                return;

            TelerikChartControl chartControl = GetChartControl(sender as System.Windows.Shapes.Rectangle);
            this.chartContentControl.Content = chartControl;

            // A rectangle that matches no thumbnail yields null here, which ends the handler
            // before any animation starts.
            if (this.chartContentControl.Content == null)
                return;

            this._thumbnail = (System.Windows.Shapes.Rectangle)sender;
            SetChartHeader(this._thumbnail);


            // Example: a page of 900 by 600 sets the zoom target to 840 by 540.
            _fullSizeBorderWidth = this.ActualWidth - 60.0;
            _fullSizeBorderHeight = this.ActualHeight - 60.0;

            _rootMid = this._fullSizeBorder.TranslatePoint(new Point(0, 0), this._rootGrid);
            // Example: a border corner at (30, 30) and a thumbnail center at (200, 450) give X and
            // Y offsets of -170 and -420.
            _thumbnailMid = this._thumbnail.TranslatePoint(
                new Point(this._thumbnail.Width / 2.0, this._thumbnail.Height / 2.0),
                this._rootGrid);

            TranslateTransform trans = new TranslateTransform();
            // A fresh transform starts at zero, so the slide begins from the thumbnail's laid-out
            // position.
            this._thumbnail.RenderTransform = trans;

            DoubleAnimation xAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X,
                new Duration(TimeSpan.FromSeconds(0.3)));

            // The border zoom starts only when this 0.3-second slide completes, inside
            // moveAnimation_Completed.
            xAnimation.Completed += this.moveAnimation_Completed;
            xAnimation.AccelerationRatio = 0.6;

            trans.BeginAnimation(TranslateTransform.XProperty, xAnimation);
            // The same animation is reused for Y after its To value is changed to the vertical
            // offset.
            xAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, xAnimation);

            // All children are disabled and dimmed while the full-size chart is open, and
            // zoomAnimation_Completed re-enables them.
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }
        }

        private TelerikChartControl GetChartControl(System.Windows.Shapes.Rectangle rect)
        {
            if (rect == _thumbnailInteraction)
                return _chartInteraction;
            if (rect == _thumbnailLateralPullProof)
                return _chartLateralPullProof;
            if (rect == _thumbnailPullProof)
                return _chartPullProof;

            else return null;

        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity is reset to fully visible, so the 0.45-second fade-out has a known starting
            // point.
            _fullSizeBorder.Opacity = 1.0;
            DoubleAnimation opacityAnimation = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.45)));
            opacityAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);

            DoubleAnimation zoomAnimation = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.AccelerationRatio = 0.2;

            // The thumbnail slides back and the page is re-enabled only after the 0.5-second
            // shrink to zero has finished.
            zoomAnimation.Completed += zoomAnimation_Completed;
            // Control.WidthProperty is the same dependency property as
            // FrameworkElement.WidthProperty, inherited by Control.
            this._fullSizeBorder.BeginAnimation(Control.WidthProperty, zoomAnimation);
            this._fullSizeBorder.BeginAnimation(Control.HeightProperty, zoomAnimation);

            // Children whose exact type is Rectangle or Image go back to 0.7 opacity and
            // everything else to 1, but all of them stay disabled until the shrink completes.
            foreach (UIElement element in this._layoutGrid.Children)
            {
                if (element.GetType() == typeof(System.Windows.Shapes.Rectangle) || element.GetType() == typeof(System.Windows.Controls.Image))
                    element.Opacity = 0.7;
                else
                    element.Opacity = 1.0;
            }
        }

        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            this._fullSizeBorder.Opacity = 0.0;
            DoubleAnimation opacityAnimation = new DoubleAnimation(1.0, new Duration(TimeSpan.FromSeconds(0.5)));
            opacityAnimation.AccelerationRatio = 0.9;
            this._fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);

            // The border grows to the size computed on the last click; a DecelerationRatio of 1
            // slows the growth across the whole 0.5 seconds.
            DoubleAnimation zoomAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.DecelerationRatio = 1.00;

            this._fullSizeBorder.BeginAnimation(Control.WidthProperty, zoomAnimation);
            zoomAnimation.To = _fullSizeBorderHeight;
            this._fullSizeBorder.BeginAnimation(Control.HeightProperty, zoomAnimation);
        }

        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in this._layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            TranslateTransform trans = new TranslateTransform();
            this._thumbnail.RenderTransform = trans;
            // The thumbnail animates from the click offsets back to zero, which reverses the
            // slide; this depends on _thumbnail and the midpoints saved by the last click.
            DoubleAnimation xAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X,
                0.0,
                new Duration(TimeSpan.FromSeconds(0.5)));
            xAnimation.DecelerationRatio = 1.00;
            trans.BeginAnimation(TranslateTransform.XProperty, xAnimation);
            xAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, xAnimation);
        }
    }
}
