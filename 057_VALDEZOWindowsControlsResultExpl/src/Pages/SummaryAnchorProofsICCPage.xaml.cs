/*
 * Shows a grid of rectangle thumbnails, each filled with a snapshot of one result chart, and lets
 * the user click a thumbnail to zoom its chart into a full-size border and then close it again.
 * The constructor builds one TelerikChartControl per view-model data set. Once the page has
 * loaded, each chart is placed in turn into chartContentControl, laid out, and its ChartImage is
 * painted into the matching thumbnail. A click maps the rectangle's Name to its chart, sets the
 * header, sizes the chart to the page and slides the thumbnail toward the border; when that slide
 * ends, the border fades in and grows. Closing shrinks and fades the border, then re-enables the
 * faded grid and slides back the thumbnail that the click stored, using the points saved in
 * fields.
 */
using VALDEZO.ChartControll;
using VALDEZO.Contracts;
using VALDEZO.ViewModel;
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
    /// Interaction logic for SummaryAnchorProofsICCPage.xaml
    /// </summary>
    public partial class SummaryAnchorProofsICCPage : InputControlBase<SummaryAnchorProofsICCViewModel>
    {
        // Chart controls
        private TelerikChartControl _chartSteelCollapse;
        /// <summary>
        /// Each chart field is created once in the constructor from one view-model data set and is
        /// not replaced afterwards. The same instance feeds both its thumbnail snapshot and the
        /// full-size view.
        /// </summary>
        private TelerikChartControl _chartSteelCollapseAnchor;
        private TelerikChartControl _chartSteelCollapseVertical;
        private TelerikChartControl _chartVsa_x;
        private TelerikChartControl _chartVsc_x;
        private TelerikChartControl _chartSteelCollapseAnchorVertical;
        private TelerikChartControl _chartExtraction;
        private TelerikChartControl _chartConicalConcreteChamfer;
        private TelerikChartControl _chartRetralConcreteChamfer;
        private TelerikChartControl _chartVcp_x;
        private TelerikChartControl _chartVcb_x;
        private TelerikChartControl _chartVcb_x1;
        private TelerikChartControl _chartConcreteChamfer;
        private TelerikChartControl _chartConicalAndRetralConcreteChamfer;
        private TelerikChartControl _chartNsaNsc_VsaVsc_VsaxVscxInteraction;
        private TelerikChartControl _chartNnc_Vncy_VncxInteraction;
        private TelerikChartControl _chartConcreteEdgeCollapse;
        private TelerikChartControl _chartConcreteBlowout;
        private TelerikChartControl _chartConcreteBlowout90;

        /// <summary>
        /// Centre of the last clicked thumbnail in _rootGrid coordinates, stored at click time so
        /// the return slide on close starts from the offset the outward slide ended at.
        /// </summary>
        private Point _thumbnailMid;
        /// <summary>
        /// Top-left corner (0,0) of _fullSizeBorder in _rootGrid coordinates; the thumbnail slides
        /// so that its centre lands on this point.
        /// </summary>
        private Point _rootMid;

        /// <summary>
        /// Rectangle clicked most recently; it carries the translate transform and is read again by
        /// zoomAnimation_Completed to slide it back.
        /// </summary>
        private Rectangle _thumbnail;

        // Full size chart border width for zoom animation
        private double _fullSizeBorderWidth = 600;

        // Full size chart border height for zoom animation
        private double _fullSizeBorderHeight = 350;

        #region Constructor
        /// <summary>
        /// Builds every chart at the 600 by 350 field defaults; those two fields are overwritten
        /// with page-based sizes on each thumbnail click.
        /// </summary>
        public SummaryAnchorProofsICCPage()
        {
            InitializeComponent();

            // In design mode the constructor stops here, leaving every chart field null.
            if (DependencyHelper.IsDesignMode) return;

            // Each chart gets its data set, the constant 1, the rail length and the shared axis
            // captions. Each is also put into chartContentControl in turn, so after the
            // constructor only the last one, the concrete edge collapse chart, is shown there.
            _chartSteelCollapseAnchor = new TelerikChartControl(ViewModel.SteelCollapseAnchor, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartSteelCollapseAnchor.Width = _fullSizeBorderWidth;
            _chartSteelCollapseAnchor.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartSteelCollapseAnchor;

            _chartSteelCollapse = new TelerikChartControl(ViewModel.SteelCollapseData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartSteelCollapse.Width = _fullSizeBorderWidth;
            _chartSteelCollapse.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartSteelCollapse;

            _chartSteelCollapseAnchorVertical = new TelerikChartControl(ViewModel.SteelCollapseAnchorVerticalData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartSteelCollapseAnchorVertical.Width = _fullSizeBorderWidth;
            _chartSteelCollapseAnchorVertical.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartSteelCollapseAnchorVertical;

            _chartSteelCollapseVertical = new TelerikChartControl(ViewModel.SteelCollapseVerticalData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartSteelCollapseVertical.Width = _fullSizeBorderWidth;
            _chartSteelCollapseVertical.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartSteelCollapseVertical;

            _chartVsa_x = new TelerikChartControl(ViewModel.Vsa_xData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartVsa_x.Width = _fullSizeBorderWidth;
            _chartVsa_x.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartVsa_x;

            _chartVsc_x = new TelerikChartControl(ViewModel.Vsc_xData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartVsc_x.Width = _fullSizeBorderWidth;
            _chartVsc_x.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartVsc_x;

            _chartExtraction = new TelerikChartControl(ViewModel.ExtractionData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartExtraction.Width = _fullSizeBorderWidth;
            _chartExtraction.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartExtraction;

            _chartConicalConcreteChamfer = new TelerikChartControl(ViewModel.ConicalConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConicalConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConicalConcreteChamfer;

            _chartConcreteBlowout = new TelerikChartControl(ViewModel.ConcreteBlowoutData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConcreteBlowout.Width = _fullSizeBorderWidth;
            _chartConcreteBlowout.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConcreteBlowout;

            _chartConcreteBlowout90 = new TelerikChartControl(ViewModel.ConcreteBlowout90Data, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConcreteBlowout90.Width = _fullSizeBorderWidth;
            _chartConcreteBlowout90.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConcreteBlowout90;

            _chartRetralConcreteChamfer = new TelerikChartControl(ViewModel.RetralConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartRetralConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartRetralConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartRetralConcreteChamfer;

            _chartVcp_x = new TelerikChartControl(ViewModel.Vcp_xData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartVcp_x.Width = _fullSizeBorderWidth;
            _chartVcp_x.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartVcp_x;

            _chartVcb_x = new TelerikChartControl(ViewModel.Vcb_xData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartVcb_x.Width = _fullSizeBorderWidth;
            _chartVcb_x.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartVcb_x;

            _chartVcb_x1 = new TelerikChartControl(ViewModel.Vcb_x1Data, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartVcb_x1.Width = _fullSizeBorderWidth;
            _chartVcb_x1.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartVcb_x1;

            // With reinforcement, the concrete chamfer chart gets an extra yellow System.Drawing
            // colour argument; every other chart uses the shorter constructor.
            if (!ViewModel.IsReinforcement)
                _chartConcreteChamfer = new TelerikChartControl(ViewModel.ConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            else
                _chartConcreteChamfer = new TelerikChartControl(ViewModel.ConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription, System.Drawing.Color.Yellow);
            _chartConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConcreteChamfer;

            _chartConicalAndRetralConcreteChamfer = new TelerikChartControl(ViewModel.ConicalAndRetralConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConicalAndRetralConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalAndRetralConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConicalAndRetralConcreteChamfer;

            _chartNsaNsc_VsaVsc_VsaxVscxInteraction = new TelerikChartControl(ViewModel.NsaNsc_VsaVsc_VsaxVscxInteractionData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartNsaNsc_VsaVsc_VsaxVscxInteraction.Width = _fullSizeBorderWidth;
            _chartNsaNsc_VsaVsc_VsaxVscxInteraction.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartNsaNsc_VsaVsc_VsaxVscxInteraction;

            _chartNnc_Vncy_VncxInteraction = new TelerikChartControl(ViewModel.Nnc_Vncy_VncxInteractionData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartNnc_Vncy_VncxInteraction.Width = _fullSizeBorderWidth;
            _chartNnc_Vncy_VncxInteraction.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartNnc_Vncy_VncxInteraction;

            _chartConcreteEdgeCollapse = new TelerikChartControl(ViewModel.ConcreteEdgeCollapseData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConcreteEdgeCollapse.Width = _fullSizeBorderWidth;
            _chartConcreteEdgeCollapse.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConcreteEdgeCollapse;
        }
        /// <summary>
        /// Runs the parameterless constructor first, so all charts are already built from the view
        /// model before RailLocationIndex is set.
        /// </summary>
        public SummaryAnchorProofsICCPage(int railLocationIndex)
            : this()
        {
            ViewModel.RailLocationIndex = railLocationIndex;
        }
        /// <summary>
        /// Puts the chart into the content control and forces a synchronous layout pass, so the
        /// chart has been measured and arranged before CreateChartThumbnails reads its ChartImage.
        /// </summary>
        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            chartContentControl.UpdateLayout();

        }
        /// <summary>
        /// Cycles the charts through the content control one after another and paints each
        /// ChartImage into the thumbnail rectangle with the same suffix. The last chart handled,
        /// concrete edge collapse, stays in the content control afterwards.
        /// </summary>
        private void CreateChartThumbnails()
        {

            // Create chart thumbnails
            RefreshChart(_chartSteelCollapse);
            // ImageBrush stretches the snapshot to fill the rectangle by default, so the
            // thumbnail's size, not the chart's, decides how it appears.
            ImageBrush brSteelCollapse = new ImageBrush(_chartSteelCollapse.ChartImage);
            _thumbnailSteelCollapse.Fill = brSteelCollapse;

            RefreshChart(_chartSteelCollapseAnchor);
            ImageBrush brSteelCollapseAnchor = new ImageBrush(_chartSteelCollapseAnchor.ChartImage);
            _thumbnailSteelCollapseAnchor.Fill = brSteelCollapseAnchor;

            RefreshChart(_chartSteelCollapseAnchorVertical);
            ImageBrush brSteelCollapseAnchorVertical = new ImageBrush(_chartSteelCollapseAnchorVertical.ChartImage);
            _thumbnailSteelCollapseAnchorVertical.Fill = brSteelCollapseAnchorVertical;

            RefreshChart(_chartSteelCollapseVertical);
            ImageBrush brSteelCollapseVertical = new ImageBrush(_chartSteelCollapseVertical.ChartImage);
            _thumbnailSteelCollapseVertical.Fill = brSteelCollapseVertical;

            RefreshChart(_chartVsa_x);
            ImageBrush brVsa_x = new ImageBrush(_chartVsa_x.ChartImage);
            _thumbnailVsa_x.Fill = brVsa_x;

            RefreshChart(_chartVsc_x);
            ImageBrush brVsc_x = new ImageBrush(_chartVsc_x.ChartImage);
            _thumbnailVsc_x.Fill = brVsc_x;

            RefreshChart(_chartExtraction);
            ImageBrush brExtraction = new ImageBrush(_chartExtraction.ChartImage);
            _thumbnailExtraction.Fill = brExtraction;

            RefreshChart(_chartConicalConcreteChamfer);
            ImageBrush brConicalConcreteChamfer = new ImageBrush(_chartConicalConcreteChamfer.ChartImage);
            _thumbnailConicalConcreteChamfer.Fill = brConicalConcreteChamfer;

            RefreshChart(_chartRetralConcreteChamfer);
            ImageBrush brRetralConcreteChamfer = new ImageBrush(_chartRetralConcreteChamfer.ChartImage);
            _thumbnailRetralConcreteChamfer.Fill = brRetralConcreteChamfer;

            RefreshChart(_chartConcreteBlowout);
            ImageBrush brConcreteBlowout = new ImageBrush(_chartConcreteBlowout.ChartImage);
            _thumbnailConcreteBlowout.Fill = brConcreteBlowout;


            RefreshChart(_chartConcreteBlowout90);
            ImageBrush brConcreteBlowout90 = new ImageBrush(_chartConcreteBlowout90.ChartImage);
            _thumbnailConcreteBlowout90.Fill = brConcreteBlowout90;

            RefreshChart(_chartVcp_x);
            ImageBrush brVcp_x = new ImageBrush(_chartVcp_x.ChartImage);
            _thumbnailVcp_x.Fill = brVcp_x;

            RefreshChart(_chartVcb_x);
            ImageBrush brVcb_x = new ImageBrush(_chartVcb_x.ChartImage);
            _thumbnailVcb_x.Fill = brVcb_x;

            RefreshChart(_chartVcb_x1);
            ImageBrush brVcb_x1 = new ImageBrush(_chartVcb_x1.ChartImage);
            _thumbnailVcb_x1.Fill = brVcb_x1;

            RefreshChart(_chartConcreteChamfer);
            ImageBrush brConcreteChamfer = new ImageBrush(_chartConcreteChamfer.ChartImage);
            _thumbnailConcreteChamfer.Fill = brConcreteChamfer;

            RefreshChart(_chartNsaNsc_VsaVsc_VsaxVscxInteraction);
            ImageBrush brNsaNsc_VsaVsc_VsaxVscxInteraction = new ImageBrush(_chartNsaNsc_VsaVsc_VsaxVscxInteraction.ChartImage);
            _thumbnailNsaNsc_VsaVsc_VsaxVscxInteraction.Fill = brNsaNsc_VsaVsc_VsaxVscxInteraction;

            RefreshChart(_chartNnc_Vncy_VncxInteraction);
            ImageBrush brNnc_Vncy_VncxInteraction = new ImageBrush(_chartNnc_Vncy_VncxInteraction.ChartImage);
            _thumbnailNnc_Vncy_VncxInteraction.Fill = brNnc_Vncy_VncxInteraction;

            RefreshChart(_chartConcreteEdgeCollapse);
            ImageBrush brConcreteEdgeCollapse = new ImageBrush(_chartConcreteEdgeCollapse.ChartImage);
            _thumbnailConcreteEdgeCollapse.Fill = brConcreteEdgeCollapse;

        }

        /// <summary>
        /// Compares the rectangle by reference against each thumbnail and copies the matching
        /// description from the view model into _chartHeader. The checks are independent ifs, but
        /// the thumbnails are distinct objects, so at most one matches; a rectangle that matches
        /// none leaves the previous header text in place.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailConcreteChamfer)
                _chartHeader.Text = ViewModel.ConcreteChamferDescription;

            if (rect == _thumbnailConicalConcreteChamfer)
                _chartHeader.Text = ViewModel.ConicalConcreteChamferDescription;

            if (rect == _thumbnailConcreteBlowout)
                _chartHeader.Text = ViewModel.ConcreteBlowoutDescription;


            if (rect == _thumbnailConcreteBlowout90)
                _chartHeader.Text = ViewModel.ConcreteBlowout90Description;

            if (rect == _thumbnailExtraction)
                _chartHeader.Text = ViewModel.ExtractionDescription;

            if (rect == _thumbnailRetralConcreteChamfer)
                _chartHeader.Text = ViewModel.RetralConcreteChamferDescription;


            if (rect == _thumbnailVcp_x)
                _chartHeader.Text = ViewModel.Vcp_xDescription;

            if (rect == _thumbnailVcb_x)
                _chartHeader.Text = ViewModel.Vcb_xDescription;

            if (rect == _thumbnailVcb_x1)
                _chartHeader.Text = ViewModel.Vcb_x1Description;

            if (rect == _thumbnailSteelCollapse)
                _chartHeader.Text = ViewModel.SteelCollapseDescription;

            if (rect == _thumbnailSteelCollapseAnchor)
                _chartHeader.Text = ViewModel.SteelCollapseAnchorDescription;

            if (rect == _thumbnailSteelCollapseAnchorVertical)
                _chartHeader.Text = ViewModel.SteelCollapseAnchorVerticalDescription;

            if (rect == _thumbnailVsa_x)
                _chartHeader.Text = ViewModel.Vsa_xDescription;

            if (rect == _thumbnailVsc_x)
                _chartHeader.Text = ViewModel.Vsc_xDescription;

            if (rect == _thumbnailSteelCollapseVertical)
                _chartHeader.Text = ViewModel.SteelCollapseVerticalDescription;

            if (rect == _thumbnailNsaNsc_VsaVsc_VsaxVscxInteraction)
                _chartHeader.Text = ViewModel.NsaNsc_VsaVsc_VsaxVscxInteractionDescription;
            if (rect == _thumbnailNnc_Vncy_VncxInteraction)
                _chartHeader.Text = ViewModel.Nnc_Vncy_VncxInteractionDescription;

            if (rect == _thumbnailConcreteEdgeCollapse)
                _chartHeader.Text = ViewModel.ConcreteEdgeCollapseDescription;

        }

        /// <summary>
        /// Handles a press on a thumbnail: it chooses the full-size chart, sizes it and starts the
        /// outward slide, whose completion then fades in the border.
        /// </summary>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The exact runtime type is compared, so a subclass of Rectangle is ignored as well.
            if (!sender.GetType().Equals(typeof(Rectangle)))
                return;

            // The chart is chosen by the rectangle's XAML Name, not by reference, so renaming a
            // thumbnail in markup without updating GetChartControl makes the lookup return null.
            var fullSizeChart = GetChartControl((sender as Rectangle).Name);
            chartContentControl.Content = fullSizeChart;

            // An unknown name yields null: the content control is left empty and no header, resize
            // or animation happens.
            if (chartContentControl.Content == null) return;

            _thumbnail = (Rectangle)sender; // Used for animation later

            SetChartHeader(_thumbnail);

            // Set chart dimensions based on window size
            _fullSizeBorderWidth = ActualWidth - 60;
            // Example: a page 1000 wide and 700 high gives a border target of 940 by 640, which
            // moveAnimation_Completed later animates to.
            _fullSizeBorderHeight = ActualHeight - 60;

            // The chart is kept 40 narrower and 80 shorter than the border target, for example 900
            // by 560 for the page above, leaving a margin inside the border.
            fullSizeChart.Width = _fullSizeBorderWidth - 40;
            fullSizeChart.Height = _fullSizeBorderHeight - 80;

            // Both points are taken in _rootGrid coordinates so they can be subtracted. The
            // thumbnail centre uses Width and Height, which are NaN unless set explicitly, so the
            // thumbnails need fixed sizes for the offset to be a number.
            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

            // Zoom animation (moves and resizes chart)
            TranslateTransform trans = new TranslateTransform();
            // A fresh transform replaces any earlier one on this thumbnail, so each click starts
            // from the thumbnail's layout position.
            _thumbnail.RenderTransform = trans;

            // The X offset moves the thumbnail centre onto the border's top-left corner; for
            // example, a centre at 500 and a corner at 30 gives -470. The slide takes 0.3 seconds
            // and accelerates for its first 60%.
            DoubleAnimation anima = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            // The completion handler starts the border fade-in and growth, so the border only
            // appears after the slide.
            anima.Completed += moveAnimation_Completed;
            anima.AccelerationRatio = 0.6;
            trans.BeginAnimation(TranslateTransform.XProperty, anima);
            // The X axis has already been started with the X offset; the same animation object
            // then gets the Y offset as its target before starting the Y axis.
            anima.To = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anima);

            // Fade others
            foreach (UIElement child in _layoutGrid.Children)
            {
                // Disabled elements receive no mouse input, so children of this grid cannot be
                // clicked again until zoomAnimation_Completed re-enables them after the close.
                child.IsEnabled = false;
                child.Opacity = 0.2;
            }
        }

        /// <summary>
        /// Maps a thumbnail's XAML Name to its chart field. The strings must match the x:Name
        /// values in the markup exactly, and any other name returns null.
        /// </summary>
        private TelerikChartControl GetChartControl(string name)
        {
            switch (name)
            {
                case "_thumbnailConcreteBlowout":
                    return _chartConcreteBlowout;
                case "_thumbnailConcreteBlowout90":
                    return _chartConcreteBlowout90;
                case "_thumbnailConcreteChamfer":
                    return _chartConcreteChamfer;
                case "_thumbnailConcreteEdgeCollapse":
                    return _chartConcreteEdgeCollapse;
                case "_thumbnailConicalAndRetralConcreteChamfer":
                    return _chartConicalAndRetralConcreteChamfer;
                case "_thumbnailConicalConcreteChamfer":
                    return _chartConicalConcreteChamfer;
                case "_thumbnailExtraction":
                    return _chartExtraction;
                case "_thumbnailNnc_Vncy_VncxInteraction":
                    return _chartNnc_Vncy_VncxInteraction;
                case "_thumbnailNsaNsc_VsaVsc_VsaxVscxInteraction":
                    return _chartNsaNsc_VsaVsc_VsaxVscxInteraction;
                case "_thumbnailRetralConcreteChamfer":
                    return _chartRetralConcreteChamfer;
                case "_thumbnailSteelCollapse":
                    return _chartSteelCollapse;
                case "_thumbnailSteelCollapseAnchor":
                    return _chartSteelCollapseAnchor;
                case "_thumbnailSteelCollapseAnchorVertical":
                    return _chartSteelCollapseAnchorVertical;
                case "_thumbnailSteelCollapseVertical":
                    return _chartSteelCollapseVertical;
                case "_thumbnailVcb_x":
                    return _chartVcb_x;
                case "_thumbnailVcb_x1":
                    return _chartVcb_x1;
                case "_thumbnailVcp_x":
                    return _chartVcp_x;
                case "_thumbnailVsa_x":
                    return _chartVsa_x;
                case "_thumbnailVsc_x":
                    return _chartVsc_x;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reverses the zoom: it fades and shrinks the border at the same time and restores the
        /// grid children's opacity straight away. Re-enabling the children and returning the
        /// thumbnail are left to zoomAnimation_Completed.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            _fullSizeBorder.Opacity = 1;

            // Fade out close button and chart content control
            DoubleAnimation opacityAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            // The fade runs 0.45 seconds, accelerating over the first 75%, so it ends just before
            // the 0.5 second shrink.
            opacityAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);


            // Shrink chart content control
            DoubleAnimation sizeAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            sizeAnimation.AccelerationRatio = 0.2;
            // One size animation drives both width and height to 0; its completion handler puts
            // the thumbnail back and re-enables the grid.
            sizeAnimation.Completed += zoomAnimation_Completed;
            _fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, sizeAnimation);
            _fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, sizeAnimation);



            // Remove thumbnail fade and restore opacity
            foreach (UIElement child in _layoutGrid.Children)
            {
                // Opacity is restored right away, but IsEnabled stays false until the shrink
                // completes. Children whose exact type is Rectangle or Image return to 0.7, and
                // everything else returns to 1.
                if (child.GetType() == typeof(Rectangle) || child.GetType() == typeof(Image))
                    child.Opacity = 0.7;
                else
                    child.Opacity = 1;
            }
        }

        /// <summary>
        /// Second stage of opening, after the slide. The border's local opacity is set to 0 and
        /// then animated to 1 over 0.5 seconds, while its width and height grow to the sizes
        /// computed in _thumbnail_MouseDown.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            _fullSizeBorder.Opacity = 0;
            // Fade in close button and chart content control
            DoubleAnimation opacityAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            opacityAnimation.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);

            // A DecelerationRatio of 1 makes the growth start fast and slow down over the whole
            // 0.5 seconds.
            DoubleAnimation sizeAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            // Expand chart content control
            sizeAnimation.DecelerationRatio = 1;
            _fullSizeBorder.BeginAnimation(FrameworkElement.WidthProperty, sizeAnimation);
            // As with the slide, the one animation object is started on width and then retargeted
            // to the height before starting that axis.
            sizeAnimation.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(FrameworkElement.HeightProperty, sizeAnimation);
        }
        #endregion

        /// <summary>
        /// Thumbnails are built on Loaded rather than in the constructor, when the content control
        /// is part of the loaded page and layout can size each chart before its image is taken.
        /// </summary>
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        /// <summary>
        /// Final stage of closing: it re-enables every grid child and slides the last clicked
        /// thumbnail from its zoomed offset back to where layout placed it.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement child in _layoutGrid.Children)
            {
                child.IsEnabled = true;
            }

            // Move thumbnail back to original position
            TranslateTransform trans = new TranslateTransform();
            // A new transform replaces the one still holding the outward offset; starting From
            // that same offset avoids a visible jump before the return.
            _thumbnail.RenderTransform = trans;
            // Uses _rootMid and _thumbnailMid from the last click, so the return mirrors the
            // outward slide; for example, an X offset of -470 runs back to 0 over 0.5 seconds,
            // slowing throughout.
            DoubleAnimation anima = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            anima.DecelerationRatio = 1;
            trans.BeginAnimation(TranslateTransform.XProperty, anima);
            // Only From changes for the Y axis; the target stays 0.
            anima.From = _rootMid.Y - _thumbnailMid.Y;
            trans.BeginAnimation(TranslateTransform.YProperty, anima);
        }
    }
}
