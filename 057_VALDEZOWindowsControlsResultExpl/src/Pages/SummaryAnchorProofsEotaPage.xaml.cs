/*
 * Builds one chart control for each result series the view model exposes, and turns each chart
 * into a picture on a thumbnail rectangle once the page has loaded. Clicking a thumbnail looks up
 * its chart by the rectangle's name and shows that chart in the shared content control. The
 * thumbnail then slides toward the full-size border. When that slide completes, the border fades
 * in and grows to a size taken from the page. The close button fades and shrinks the border, and
 * when the shrink completes the thumbnails are re-enabled and the clicked thumbnail slides back.
 * The click records the thumbnail and both positions in fields, and the later animation handlers
 * read them back, so a thumbnail click has to come before a close.
 */
using SellaVia.Contact;
using VALDEZO.ChartControll;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// SummaryAnchorProofsEotaPage.xaml 的交互逻辑
    /// </summary>
    public partial class SummaryAnchorProofsEotaPage
    {
        /// <summary>
        /// One chart per result series, all created in the constructor and all the same size. Each
        /// is shown in chartContentControl in turn, both when its thumbnail is captured and when
        /// its thumbnail is clicked.
        /// </summary>
        TelerikChartControl _chartAnchorCollapse = null;
        TelerikChartControl _chartSteelCollapse = null;
        TelerikChartControl _chartAnchorCollapseVertical = null;
        TelerikChartControl _chartSteelCollapseVertical = null;
        TelerikChartControl _chartExtraction = null;
        TelerikChartControl _chartSplittingfailure = null;
        TelerikChartControl _chartConicalConcreteChamfer = null;
        TelerikChartControl _chartRetralConcreteChamfer = null;
        TelerikChartControl _chartConcreteChamfer = null;
        TelerikChartControl _chartConicalAndRetralConcreteChamfer = null;
        TelerikChartControl _chartConicalAndNormalConcreteChamfer = null;
        TelerikChartControl _chartConnectionAnchorChannel = null;
        TelerikChartControl _chartConcreteEdgeCollapse = null;
        TelerikChartControl _chartReinforcement = null;
        TelerikChartControl _chartConcreteBlowout = null;
        TelerikChartControl _chartVsa_x = null;
        TelerikChartControl _chartVsc_x = null;
        TelerikChartControl _chartVc_x = null;
        TelerikChartControl _chartVc90_x = null;
        TelerikChartControl _chartVcp_x = null;

        /// <summary>
        /// Centre of the clicked thumbnail in _rootGrid coordinates. It is set on click and reused
        /// when the thumbnail slides back.
        /// </summary>
        Point _thumbnailMid;
        /// <summary>
        /// Top-left corner of _fullSizeBorder in _rootGrid coordinates, because it is translated
        /// from (0,0) despite its name. The clicked thumbnail moves toward this point.
        /// </summary>
        Point _rootMid;
        /// <summary>
        /// Thumbnail clicked most recently. zoomAnimation_Completed animates it back to its place,
        /// so it must be set before the close path runs.
        /// </summary>
        Rectangle _thumbnail;

        /// <summary>
        /// Starts at 600 by 350, the size given to every chart in the constructor. Each thumbnail
        /// click overwrites it with the page size less 60, and the grow animation in
        /// moveAnimation_Completed uses that new value.
        /// </summary>
        double _fullSizeBorderWidth = 600;
        double _fullSizeBorderHeight = 350;

        /// <summary>
        /// Charts are built here rather than on Loaded, so they exist before CreateChartThumbnails
        /// captures their images.
        /// </summary>
        public SummaryAnchorProofsEotaPage()
        {
            InitializeComponent();
            // In the designer no view model data is read and no chart is created, so every chart
            // field stays null.
            if (DependencyHelper.IsDesignMode)
            {
                return;
            }
            // Every chart gets the same rail length and axis captions from the view model. Only
            // the data series differs, plus an extra colour argument in the two IsReinforcement
            // branches.
            _chartAnchorCollapse = new TelerikChartControl(
               this.ViewModel.AnchorCollapseData,
               1,
               this.ViewModel.RailLength,
               this.ViewModel.XAxisDescription,
               this.ViewModel.YAxisDescription);

            // Charts need a definite size before they are laid out, because their image is later
            // taken from them at this size.
            _chartAnchorCollapse.Width = _fullSizeBorderWidth;
            _chartAnchorCollapse.Height = _fullSizeBorderHeight;

            // Each assignment replaces the one before it, so after the constructor
            // chartContentControl holds _chartVcp_x until the thumbnails are captured.
            this.chartContentControl.Content = _chartAnchorCollapse;

            _chartSteelCollapse = new TelerikChartControl(
              this.ViewModel.SteelCollapseData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartSteelCollapse.Width = _fullSizeBorderWidth;
            _chartSteelCollapse.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartSteelCollapse;

            _chartConcreteBlowout = new TelerikChartControl(
             this.ViewModel.ConcreteBlowoutData,
             1,
             this.ViewModel.RailLength,
             this.ViewModel.XAxisDescription,
             this.ViewModel.YAxisDescription);

            _chartConcreteBlowout.Width = _fullSizeBorderWidth;
            _chartConcreteBlowout.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConcreteBlowout;


            _chartAnchorCollapseVertical = new TelerikChartControl(
              this.ViewModel.AnchorCollapseVerticalData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartAnchorCollapseVertical.Width = _fullSizeBorderWidth;
            _chartAnchorCollapseVertical.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartAnchorCollapseVertical;

            _chartVsa_x = new TelerikChartControl(
              this.ViewModel.Vsa_xData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartVsa_x.Width = _fullSizeBorderWidth;
            _chartVsa_x.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartVsa_x;

            _chartSteelCollapseVertical = new TelerikChartControl(
              this.ViewModel.SteelCollapseVerticalData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartSteelCollapseVertical.Width = _fullSizeBorderWidth;
            _chartSteelCollapseVertical.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartSteelCollapseVertical;

            _chartVsc_x = new TelerikChartControl(
              this.ViewModel.Vsc_xData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartVsc_x.Width = _fullSizeBorderWidth;
            _chartVsc_x.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartVsc_x;

            _chartExtraction = new TelerikChartControl(
              this.ViewModel.ExtractionData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartExtraction.Width = _fullSizeBorderWidth;
            _chartExtraction.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartExtraction;

            _chartConicalConcreteChamfer = new TelerikChartControl(
              this.ViewModel.ConicalConcreteChamferData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartConicalConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalConcreteChamfer.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConicalConcreteChamfer;

            _chartSplittingfailure = new TelerikChartControl(
              this.ViewModel.SplittingfailureData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartSplittingfailure.Width = _fullSizeBorderWidth;
            _chartSplittingfailure.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartSplittingfailure;

            _chartRetralConcreteChamfer = new TelerikChartControl(
             this.ViewModel.RetralConcreteChamferData,
             1,
             this.ViewModel.RailLength,
             this.ViewModel.XAxisDescription,
             this.ViewModel.YAxisDescription);

            _chartRetralConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartRetralConcreteChamfer.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartRetralConcreteChamfer;


            // When IsReinforcement is true, the concrete chamfer chart is built with
            // System.Drawing.Color.Yellow as an extra argument. Otherwise it uses the
            // five-argument form like the other charts.
            if (!this.ViewModel.IsReinforcement)
            {
                _chartConcreteChamfer = new TelerikChartControl(
               this.ViewModel.ConcreteChamferData,
               1,
               this.ViewModel.RailLength,
               this.ViewModel.XAxisDescription,
               this.ViewModel.YAxisDescription);
            }
            else
            {
                _chartConcreteChamfer = new TelerikChartControl(
              this.ViewModel.ConcreteChamferData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription,
                System.Drawing.Color.Yellow);
            }

            _chartConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConcreteChamfer.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConcreteChamfer;


            _chartConicalAndRetralConcreteChamfer = new TelerikChartControl(
             this.ViewModel.ConicalAndRetralConcreteChamferData,
             1,
             this.ViewModel.RailLength,
             this.ViewModel.XAxisDescription,
             this.ViewModel.YAxisDescription);

            _chartConicalAndRetralConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalAndRetralConcreteChamfer.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConicalAndRetralConcreteChamfer;




            // Same IsReinforcement switch as for the concrete chamfer chart above, which passes
            // Yellow as an extra argument.
            if (!this.ViewModel.IsReinforcement)
            {
                _chartConicalAndNormalConcreteChamfer = new TelerikChartControl(
                this.ViewModel.ConicalAndNormalConcreteChamferData,
                1,
                this.ViewModel.RailLength,
                this.ViewModel.XAxisDescription,
                this.ViewModel.YAxisDescription);
            }
            else
            {
                _chartConicalAndNormalConcreteChamfer = new TelerikChartControl(
                this.ViewModel.ConicalAndNormalConcreteChamferData,
                1,
                this.ViewModel.RailLength,
                this.ViewModel.XAxisDescription,
                this.ViewModel.YAxisDescription,
               System.Drawing.Color.Yellow);
            }


            _chartConicalAndNormalConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalAndNormalConcreteChamfer.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConicalAndNormalConcreteChamfer;


            _chartConnectionAnchorChannel = new TelerikChartControl(
            this.ViewModel.ConnectionAnchorChannelData,
            1,
            this.ViewModel.RailLength,
            this.ViewModel.XAxisDescription,
            this.ViewModel.YAxisDescription);

            _chartConnectionAnchorChannel.Width = _fullSizeBorderWidth;
            _chartConnectionAnchorChannel.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConnectionAnchorChannel;


            _chartConcreteEdgeCollapse = new TelerikChartControl(
            this.ViewModel.ConcreteEdgeCollapseData,
            1,
            this.ViewModel.RailLength,
            this.ViewModel.XAxisDescription,
            this.ViewModel.YAxisDescription);

            _chartConcreteEdgeCollapse.Width = _fullSizeBorderWidth;
            _chartConcreteEdgeCollapse.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartConcreteEdgeCollapse;

            _chartReinforcement = new TelerikChartControl(
           this.ViewModel.ReinforcementData,
           1,
           this.ViewModel.RailLength,
           this.ViewModel.XAxisDescription,
           this.ViewModel.YAxisDescription);

            _chartReinforcement.Width = _fullSizeBorderWidth;
            _chartReinforcement.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartReinforcement;

            _chartVc_x = new TelerikChartControl(
              this.ViewModel.Vc_xData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartVc_x.Width = _fullSizeBorderWidth;
            _chartVc_x.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartVc_x;

            _chartVc90_x = new TelerikChartControl(
              this.ViewModel.Vc90_xData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartVc90_x.Width = _fullSizeBorderWidth;
            _chartVc90_x.Height = _fullSizeBorderHeight;

            this.chartContentControl.Content = _chartVc90_x;

            _chartVcp_x = new TelerikChartControl(
              this.ViewModel.Vcp_xData,
              1,
              this.ViewModel.RailLength,
              this.ViewModel.XAxisDescription,
              this.ViewModel.YAxisDescription);

            _chartVcp_x.Width = _fullSizeBorderWidth;
            _chartVcp_x.Height = _fullSizeBorderHeight;

            // _chartVcp_x is the last chart assigned, so it is the one left in chartContentControl
            // when the constructor ends.
            this.chartContentControl.Content = _chartVcp_x;
        }


        /// <summary>
        /// The default constructor runs first, so all charts are already built from the view model
        /// data when RailLocationIndex is assigned here.
        /// </summary>
        public SummaryAnchorProofsEotaPage(int railLocationIndex) : this()
        {
            this.ViewModel.RailLocationIndex = railLocationIndex;
        }

        /// <summary>
        /// Puts the chart into the visible content control and forces a synchronous layout pass.
        /// This way the chart is measured and arranged before its ChartImage is read.
        /// </summary>
        private void RefreshChart(TelerikChartControl chart)
        {
            this.chartContentControl.Content = chart;
            // Without this call, layout would only happen later on the dispatcher, after the
            // caller had already read the image.
            this.chartContentControl.UpdateLayout();
        }

        /// <summary>
        /// 创建图框的缩略图
        /// </summary>
        private void CreateChartThumbnails()
        {
            // For each chart the order matters: the chart is shown and laid out first, then its
            // ChartImage is wrapped in an ImageBrush and used as the thumbnail fill. The last
            // chart refreshed, _chartVcp_x, stays in chartContentControl afterwards.
            RefreshChart(_chartAnchorCollapse);
            var b1 = new ImageBrush(_chartAnchorCollapse.ChartImage);
            _thumbnailAnchorCollapse.Fill = b1;

            RefreshChart(_chartSteelCollapse);
            var b2 = new ImageBrush(_chartSteelCollapse.ChartImage);
            _thumbnailSteelCollapse.Fill = b2;

            RefreshChart(_chartAnchorCollapseVertical);
            var b3 = new ImageBrush(_chartAnchorCollapseVertical.ChartImage);
            _thumbnailAnchorCollapseVertical.Fill = b3;

            RefreshChart(_chartSteelCollapseVertical);
            var b4 = new ImageBrush(_chartSteelCollapseVertical.ChartImage);
            _thumbnailSteelCollapseVertical.Fill = b4;

            RefreshChart(_chartExtraction);
            var b5 = new ImageBrush(_chartExtraction.ChartImage);
            _thumbnailExtraction.Fill = b5;

            RefreshChart(_chartSplittingfailure);
            var b7 = new ImageBrush(_chartSplittingfailure.ChartImage);
            _thumbnailSplittingfailure.Fill = b7;

            RefreshChart(_chartConcreteBlowout);
            var b16 = new ImageBrush(_chartConcreteBlowout.ChartImage);
            _thumbnailBlowoutfailure.Fill = b16;

            RefreshChart(_chartConicalConcreteChamfer);
            var b8 = new ImageBrush(_chartConicalConcreteChamfer.ChartImage);
            _thumbnailConicalConcreteChamfer.Fill = b8;


            RefreshChart(_chartRetralConcreteChamfer);
            var b9 = new ImageBrush(_chartRetralConcreteChamfer.ChartImage);
            _thumbnailRetralConcreteChamfer.Fill = b9;


            RefreshChart(_chartConcreteChamfer);
            var b10 = new ImageBrush(_chartConcreteChamfer.ChartImage);
            _thumbnailConcreteChamfer.Fill = b10;


            RefreshChart(_chartConicalAndRetralConcreteChamfer);
            var b11 = new ImageBrush(_chartConicalAndRetralConcreteChamfer.ChartImage);
            _thumbnailConicalAndRetralConcreteChamfer.Fill = b11;


            RefreshChart(_chartConnectionAnchorChannel);
            var b13 = new ImageBrush(_chartConnectionAnchorChannel.ChartImage);
            _thumbnailConnectionAnchorChannel.Fill = b13;


            RefreshChart(_chartConcreteEdgeCollapse);
            var b14 = new ImageBrush(_chartConcreteEdgeCollapse.ChartImage);
            _thumbnailConcreteEdgeCollapse.Fill = b14;

            RefreshChart(_chartReinforcement);
            var b15 = new ImageBrush(_chartReinforcement.ChartImage);
            _thumbnailReinforcement.Fill = b15;

            RefreshChart(_chartVsa_x);
            var b17 = new ImageBrush(_chartVsa_x.ChartImage);
            _thumbnailVsa_x.Fill = b17;

            RefreshChart(_chartVsc_x);
            var b18 = new ImageBrush(_chartVsc_x.ChartImage);
            _thumbnailVsc_x.Fill = b18;

            RefreshChart(_chartVc_x);
            var b19 = new ImageBrush(_chartVc_x.ChartImage);
            _thumbnailVc_x.Fill = b19;

            RefreshChart(_chartVc90_x);
            var b20 = new ImageBrush(_chartVc90_x.ChartImage);
            _thumbnailVc90_x.Fill = b20;

            RefreshChart(_chartVcp_x);
            var b21 = new ImageBrush(_chartVcp_x.ChartImage);
            _thumbnailVcp_x.Fill = b21;
        }

        /// <summary>
        /// Sets the header text to the view model description that matches the clicked thumbnail,
        /// comparing by reference. Every check runs, not just the first match. If no thumbnail
        /// matches, the header keeps its previous text.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            // These are reference comparisons against the named XAML rectangles, not comparisons
            // of names or values.
            if (rect == _thumbnailConcreteChamfer)
            {
                _chartHeader.Text = this.ViewModel.ConcreteChamferDescription;
            }
            if (rect == _thumbnailConicalAndRetralConcreteChamfer)
            {
                _chartHeader.Text = this.ViewModel.ConicalAndRetralConcreteChamferDescription;
            }
            if (rect == _thumbnailConicalConcreteChamfer)
            {
                _chartHeader.Text = this.ViewModel.ConicalConcreteChamferDescription;
            }

            if (rect == _thumbnailExtraction)
            {
                _chartHeader.Text = this.ViewModel.ExtractionDescription;
            }

            if (rect == _thumbnailSplittingfailure)
            {
                _chartHeader.Text = this.ViewModel.SplittingfailureDescription;
            }

            if (rect == _thumbnailBlowoutfailure)
            {
                _chartHeader.Text = this.ViewModel.ConcreteBlowoutFailureDescription;
            }

            if (rect == _thumbnailRetralConcreteChamfer)
            {
                _chartHeader.Text = this.ViewModel.RetralConcreteChamferDescription;
            }

            if (rect == _thumbnailAnchorCollapse)
            {
                _chartHeader.Text = this.ViewModel.AnchorCollapseDescription;
            }

            if (rect == _thumbnailSteelCollapse)
            {
                _chartHeader.Text = this.ViewModel.SteelCollapseDescription;
            }

            if (rect == _thumbnailAnchorCollapseVertical)
            {
                _chartHeader.Text = this.ViewModel.AnchorCollapseVerticalDescription;
            }

            if (rect == _thumbnailSteelCollapseVertical)
            {
                _chartHeader.Text = this.ViewModel.SteelCollapseVerticalDescription;
            }
            if (rect == _thumbnailConnectionAnchorChannel)
            {
                _chartHeader.Text = this.ViewModel.ConnectionAnchorChannelDescription;
            }
            if (rect == _thumbnailConcreteEdgeCollapse)
            {
                _chartHeader.Text = this.ViewModel.ConcreteEdgeCollapseDescription;
            }

            if (rect == _thumbnailReinforcement)
            {
                _chartHeader.Text = this.ViewModel.ReinforcementDescription;
            }

            if (rect == _thumbnailVsa_x)
            {
                _chartHeader.Text = this.ViewModel.Vsa_xDescription;
            }

            if (rect == _thumbnailVsc_x)
            {
                _chartHeader.Text = this.ViewModel.Vsc_xDescription;
            }

            if (rect == _thumbnailVc_x)
            {
                _chartHeader.Text = this.ViewModel.Vc_xDescription;
            }

            if (rect == _thumbnailVc90_x)
            {
                _chartHeader.Text = this.ViewModel.Vc90_xDescription;
            }

            if (rect == _thumbnailVcp_x)
            {
                _chartHeader.Text = this.ViewModel.Vcp_xDescription;
            }
        }

        /// <summary>
        /// Shows the chart for the clicked thumbnail at a size taken from the page. It then starts
        /// sliding the thumbnail toward the full-size border, and moveAnimation_Completed grows the
        /// border from there. It also dims and disables the whole layout grid.
        /// </summary>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only an exact Rectangle sender is handled; any other element is ignored.
            if (!sender.GetType().Equals(typeof(Rectangle))) return;

            // The chart is found by the rectangle's x:Name, so renaming a thumbnail in XAML
            // requires the same change in GetChartControl.
            var uiSource = this.GetChartControl((sender as Rectangle).Name);
            chartContentControl.Content = uiSource;

            // An unknown name gives null. In that case the content control has just been cleared
            // and the method stops before any state or animation changes.
            if (chartContentControl.Content == null)
            {
                return;
            }
            // Saved so the close path can move this same thumbnail back.
            _thumbnail = (Rectangle)sender;

            SetChartHeader(_thumbnail);



            // Target border size is the page's actual size less a 60 margin. For example, a 1000
            // by 700 page gives 940 by 640.
            _fullSizeBorderWidth = this.ActualWidth - 60;
            _fullSizeBorderHeight = this.ActualHeight - 60;

            // The chart is kept a further 40 narrower and 80 shorter than the border, so in the
            // 940 by 640 example it becomes 900 by 560.
            uiSource.Width=_fullSizeBorderWidth - 40;
            uiSource.Height=_fullSizeBorderHeight - 80;

            // Translating (0,0) gives the border's top-left corner in _rootGrid space. This is the
            // point the thumbnail centre moves to.
            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            // The centre uses the thumbnail's Width and Height properties rather than its
            // ActualWidth and ActualHeight.
            _thumbnailMid = _thumbnail.TranslatePoint(
                 new Point(_thumbnail.Width / 2, _thumbnail.Height / 2),
                 _rootGrid);
            // A new transform starts at no offset, so the slide always begins from the thumbnail's
            // layout position.
            TranslateTransform translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;
            // The X offset is the border corner minus the thumbnail centre. For example, a corner
            // at (30,30) and a centre at (500,400) give -470, and Y below gives -370. The
            // Completed handler is attached before the animation starts.
            DoubleAnimation moveAnimation = new DoubleAnimation(
                _rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            moveAnimation.Completed += moveAnimation_Completed;
            moveAnimation.AccelerationRatio = 0.6;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            // The X animation has already begun, so changing To now only sets the vertical target.
            // Both axes share the 0.3 second duration and the acceleration.
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Every child of the layout grid is disabled and dimmed to 0.2, so no other thumbnail
            // can be clicked while the enlarged chart is shown. zoomAnimation_Completed enables
            // them again.
            foreach (UIElement item in _layoutGrid.Children)
            {
                item.IsEnabled = false;
                item.Opacity = 0.2;
            }
        }

        /// <summary>
        /// Maps a thumbnail rectangle's x:Name to its chart. The strings must match the XAML names
        /// exactly.
        /// </summary>
        private TelerikChartControl GetChartControl(string name)
        {
            switch (name)
            {
                case "_thumbnailAnchorCollapse":
                    return _chartAnchorCollapse;
                case "_thumbnailSteelCollapse":
                    return _chartSteelCollapse;
                case "_thumbnailAnchorCollapseVertical":
                    return _chartAnchorCollapseVertical;
                case "_thumbnailSteelCollapseVertical":
                    return _chartSteelCollapseVertical;
                case "_thumbnailExtraction":
                    return _chartExtraction;
                case "_thumbnailSplittingfailure":
                    return _chartSplittingfailure;
                case "_thumbnailBlowoutfailure":
                    return _chartConcreteBlowout;
                case "_thumbnailConicalConcreteChamfer":
                    return _chartConicalConcreteChamfer;
                case "_thumbnailRetralConcreteChamfer":
                    return _chartRetralConcreteChamfer;
                case "_thumbnailConcreteChamfer":
                    return _chartConcreteChamfer;
                case "_thumbnailConicalAndRetralConcreteChamfer":
                    return _chartConicalAndRetralConcreteChamfer;
                case "_thumbnailConnectionAnchorChannel":
                    return _chartConnectionAnchorChannel;
                case "_thumbnailConcreteEdgeCollapse":
                    return _chartConcreteEdgeCollapse;
                case "_thumbnailReinforcement":
                    return _chartReinforcement;

                case "_thumbnailVsa_x":
                    return _chartVsa_x;
                case "_thumbnailVsc_x":
                    return _chartVsc_x;
                case "_thumbnailVc_x":
                    return _chartVc_x;
                case "_thumbnailVc90_x":
                    return _chartVc90_x;
                case "_thumbnailVcp_x":
                    return _chartVcp_x;
                // Any name not listed gives null, and _thumbnail_MouseDown then stops early.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reverses the enlargement. The border fades out over 0.45 seconds while its width and
        /// height shrink to zero over 0.5 seconds. When the shrink completes,
        /// zoomAnimation_Completed re-enables the grid and slides the thumbnail back.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity is set to 1 first, so the fade starts from fully visible.
            _fullSizeBorder.Opacity = 1;
            DoubleAnimation opacityAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            opacityAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

            // One animation object drives both width and height toward zero, so both shrink on the
            // same timing.
            DoubleAnimation zoomAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.AccelerationRatio = 0.2;
            zoomAnimation.Completed += zoomAnimation_Completed;
            _fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);
            _fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);

            // Opacity is restored here, straight away, with rectangles and images at 0.7 and every
            // other child at full opacity. The children stay disabled until the shrink animation
            // completes.
            foreach (UIElement item in this._layoutGrid.Children)
            {
                // The comparison is by exact runtime type, so a subclass of Image would get
                // opacity 1.0.
                if (item.GetType() == typeof(Rectangle) || item.GetType() == typeof(System.Windows.Controls.Image))
                {
                    item.Opacity = 0.7;
                }
                else
                {
                    item.Opacity = 1.0;
                }
            }
        }

        /// <summary>
        /// Runs after the thumbnail slide. It makes the border invisible, then fades it in over 0.5
        /// seconds while width and height grow to the size computed on click.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            // Setting opacity to 0 first makes the fade-in start from invisible. This matters when
            // a previous close animation left the border in some other state.
            _fullSizeBorder.Opacity = 0;
            DoubleAnimation opacityAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            opacityAnimation.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

            // No From value is given, so the growth starts from the border's current width and
            // height, which is zero after a previous close. A deceleration ratio of 1 makes the
            // growth slow down over the whole 0.5 seconds.
            DoubleAnimation zoomAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.DecelerationRatio = 1;
            _fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);
            // Width has already begun animating toward _fullSizeBorderWidth, so changing To only
            // affects the height animation.
            zoomAnimation.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);
        }

        /// <summary>
        /// Thumbnails are captured on Loaded, after the constructor has built every chart, so each
        /// chart can be laid out inside the page before its image is taken.
        /// </summary>
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.CreateChartThumbnails();
        }

        /// <summary>
        /// Runs when the close shrink finishes. It re-enables the layout grid and slides the saved
        /// thumbnail back from the border corner to its own place.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            // This is the step that undoes the disabling done on click. Opacity was already
            // restored in ButtonClose_Click.
            foreach (UIElement item in this._layoutGrid.Children)
            {
                item.IsEnabled = true;
            }

            // The new transform replaces the one still holding the click offset. The animation
            // below starts from that same offset, so the thumbnail does not jump.
            TranslateTransform translateTransform = new TranslateTransform();
            _thumbnail.RenderTransform = translateTransform;
            // The slide runs from the offset saved on click back to 0 over 0.5 seconds. For
            // example, X runs from -470 to 0 and then Y from -370 to 0, using the same animation
            // with From changed.
            DoubleAnimation moveAnimation = new DoubleAnimation(
                _rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            moveAnimation.DecelerationRatio = 1;
            translateTransform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            moveAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            translateTransform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
        }
    }
}
