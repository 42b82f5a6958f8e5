/*
 * Shows a page of anchor proof charts. The constructor builds twelve chart controls from the view
 * model, and when the page loads each chart is laid out once so its ChartImage can be painted into
 * a small thumbnail rectangle. Clicking a thumbnail opens that chart in an enlarged border in two
 * stages: the thumbnail slides toward the border's top-left corner, and when that slide completes
 * the border fades in and grows to the page size minus a margin. Closing reverses this: the border
 * fades and shrinks to zero, then the thumbnail slides back and the _layoutGrid children are
 * enabled again. The fields _thumbnail, _rootMid, _thumbnailMid and the full-size dimensions carry
 * state from a click to these completion handlers, so closing depends on an earlier open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using VALDEZO.ViewModel.ResultExplorer;
using System.Windows.Controls;
using System.Windows.Shapes;
using VALDEZO.ChartControll;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{

    public partial class SummaryAnchorProofsPage : InputControlBase<SummaryAnchorProofsViewModel>
    {
        #region Fields

        /// <summary>
        /// Start at 600 x 350, the size every chart gets in the constructor. _thumbnail_MouseDown
        /// replaces them with the page size minus a margin, and moveAnimation_Completed then uses
        /// them as the border's target size.
        /// </summary>
        double _fullSizeBorderWidth = 600;
        double _fullSizeBorderHeight = 350;
        /// <summary>
        /// There is one chart per thumbnail rectangle. GetChartControl maps a thumbnail's Name to
        /// its chart, and CreateChartThumbnails copies each chart's ChartImage into the matching
        /// rectangle's fill.
        /// </summary>
        TelerikChartControl _chartSteelCollapse;
        TelerikChartControl _chartSteelCollapseVertical;
        TelerikChartControl _chartExtraction;
        TelerikChartControl _chartConicalConcreteChamfer;
        TelerikChartControl _chartRetralConcreteChamfer;
        TelerikChartControl _chartConcreteChamfer;
        TelerikChartControl _chartConicalAndRetralConcreteChamfer;
        TelerikChartControl _chartConicalAndNormalConcreteChamfer;
        TelerikChartControl _chartConnectionAnchorChannel;
        TelerikChartControl _chartConcreteEdgeCollapse;
        TelerikChartControl _chartConicalAndConcreteEdgeFailure;
        TelerikChartControl _chartReinforcement;
        /// <summary>
        /// Both points are in _rootGrid coordinates and are set on each thumbnail click. They are
        /// read again when the thumbnail is slid back after closing.
        /// </summary>
        Point _thumbnailMid, _rootMid;
        /// <summary>
        /// Holds the thumbnail clicked last, which zoomAnimation_Completed moves back to its place.
        /// </summary>
        Rectangle _thumbnail;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// Builds every chart at the same initial size. Each one is assigned in turn as
        /// chartContentControl's content, so each assignment replaces the one before it and the
        /// reinforcement chart is the one left showing.
        /// </summary>
        public SummaryAnchorProofsPage()
        {
            // Must run first, because chartContentControl and the thumbnail rectangles are only
            // available once the XAML has been loaded.
            InitializeComponent();
            _chartSteelCollapse = new TelerikChartControl(this.ViewModel.SteelCollapseData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartSteelCollapse.Width = _fullSizeBorderWidth;
            _chartSteelCollapse.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartSteelCollapse;

            _chartSteelCollapseVertical = new TelerikChartControl(this.ViewModel.SteelCollapseVerticalData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartSteelCollapseVertical.Width = _fullSizeBorderWidth;
            _chartSteelCollapseVertical.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartSteelCollapseVertical;

            _chartExtraction = new TelerikChartControl(this.ViewModel.ExtractionData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartExtraction.Width = _fullSizeBorderWidth;
            _chartExtraction.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartExtraction;

            _chartConicalConcreteChamfer = new TelerikChartControl(this.ViewModel.ConicalConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConicalConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConicalConcreteChamfer;

            _chartRetralConcreteChamfer = new TelerikChartControl(this.ViewModel.RetralConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartRetralConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartRetralConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartRetralConcreteChamfer;

            // When the view model reports reinforcement, this chart and the conical-and-normal
            // chamfer chart are built with an extra Color.Yellow argument. The other ten charts
            // never get it.
            if (!this.ViewModel.IsReinforcement)
            {
                _chartConcreteChamfer = new TelerikChartControl(this.ViewModel.ConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            }
            else
            {
                _chartConcreteChamfer = new TelerikChartControl(this.ViewModel.ConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription, System.Drawing.Color.Yellow);
            }

            _chartConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConcreteChamfer;

            _chartConicalAndRetralConcreteChamfer = new TelerikChartControl(this.ViewModel.ConicalAndRetralConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConicalAndRetralConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalAndRetralConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConicalAndRetralConcreteChamfer;

            if (!this.ViewModel.IsReinforcement)
            {
                _chartConicalAndNormalConcreteChamfer = new TelerikChartControl(this.ViewModel.ConicalAndNormalConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            }
            else
            {
                _chartConicalAndNormalConcreteChamfer = new TelerikChartControl(this.ViewModel.ConicalAndNormalConcreteChamferData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription, System.Drawing.Color.Yellow);
            }
            
            _chartConicalAndNormalConcreteChamfer.Width = _fullSizeBorderWidth;
            _chartConicalAndNormalConcreteChamfer.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConicalAndNormalConcreteChamfer;

            _chartConnectionAnchorChannel = new TelerikChartControl(this.ViewModel.ConnectionAnchorChannelData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConnectionAnchorChannel.Width = _fullSizeBorderWidth;
            _chartConnectionAnchorChannel.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConnectionAnchorChannel;

            
            _chartConcreteEdgeCollapse = new TelerikChartControl(this.ViewModel.ConcreteEdgeCollapseData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConcreteEdgeCollapse.Width = _fullSizeBorderWidth;
            _chartConcreteEdgeCollapse.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConcreteEdgeCollapse;

            
            _chartConicalAndConcreteEdgeFailure = new TelerikChartControl(this.ViewModel.ConicalAndConcreteEdgeFailureData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartConicalAndConcreteEdgeFailure.Width = _fullSizeBorderWidth;
            _chartConicalAndConcreteEdgeFailure.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartConicalAndConcreteEdgeFailure;


            _chartReinforcement = new TelerikChartControl(this.ViewModel.ReinforcementData, 1, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
            _chartReinforcement.Width = _fullSizeBorderWidth;
            _chartReinforcement.Height = _fullSizeBorderHeight;
            chartContentControl.Content = _chartReinforcement;
        }
        /// <summary>
        /// 信息界面
        /// </summary>
        public SummaryAnchorProofsPage(int railLocationIndex) : this()
        {
            // This runs after this() has already created all twelve charts from the view model, so
            // the index is assigned only once the charts exist.
            this.ViewModel.RailLocationIndex = railLocationIndex;
        }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// Shows one chart and runs a layout pass at once instead of waiting for the dispatcher.
        /// This way the chart has been measured and arranged at its set size before its ChartImage
        /// is read.
        /// </summary>
        private void RefreshChart(TelerikChartControl chart)
        {
            chartContentControl.Content = chart;
            chartContentControl.UpdateLayout();
        }

        /// <summary>
        /// Runs on Loaded, when the visual tree exists. Each chart is shown and laid out, then its
        /// ChartImage becomes an ImageBrush filling the matching thumbnail. The last chart shown,
        /// reinforcement, stays as the content until a thumbnail is clicked.
        /// </summary>
        private void CreateChartThumbnails()
        {
            RefreshChart(_chartSteelCollapse);
            ImageBrush ib;
            ib = new ImageBrush(_chartSteelCollapse.ChartImage);
            _thumbnailSteelCollapse.Fill = ib;

            RefreshChart(_chartSteelCollapseVertical);
            ib = new ImageBrush(_chartSteelCollapseVertical.ChartImage);
            _thumbnailSteelCollapseVertical.Fill = ib;

            RefreshChart(_chartExtraction);
            ib = new ImageBrush(_chartExtraction.ChartImage);
            _thumbnailExtraction.Fill = ib;

            RefreshChart(_chartConicalConcreteChamfer);
            ib = new ImageBrush(_chartConicalConcreteChamfer.ChartImage);
            _thumbnailConicalConcreteChamfer.Fill = ib;

            RefreshChart(_chartRetralConcreteChamfer);
            ib = new ImageBrush(_chartRetralConcreteChamfer.ChartImage);
            _thumbnailRetralConcreteChamfer.Fill = ib;

            RefreshChart(_chartConcreteChamfer);
            ib = new ImageBrush(_chartConcreteChamfer.ChartImage);
            _thumbnailConcreteChamfer.Fill = ib;

            RefreshChart(_chartConicalAndRetralConcreteChamfer);
            ib = new ImageBrush(_chartConicalAndRetralConcreteChamfer.ChartImage);
            _thumbnailConicalAndRetralConcreteChamfer.Fill = ib;

            RefreshChart(_chartConicalAndNormalConcreteChamfer);
            ib = new ImageBrush(_chartConicalAndNormalConcreteChamfer.ChartImage);
            _thumbnailConicalAndNormalConcreteChamfer.Fill = ib;

            RefreshChart(_chartConnectionAnchorChannel);
            ib = new ImageBrush(_chartConnectionAnchorChannel.ChartImage);
            _thumbnailConnectionAnchorChannel.Fill = ib;

            RefreshChart(_chartConcreteEdgeCollapse);
            ib = new ImageBrush(_chartConcreteEdgeCollapse.ChartImage);
            _thumbnailConcreteEdgeCollapse.Fill = ib;

            RefreshChart(_chartConicalAndConcreteEdgeFailure);
            ib = new ImageBrush(_chartConicalAndConcreteEdgeFailure.ChartImage);
            _thumbnailConicalAndConcreteEdgeFailure.Fill = ib;

            RefreshChart(_chartReinforcement);
            ib = new ImageBrush(_chartReinforcement.ChartImage);
            _thumbnailReinforcement.Fill = ib;
        }

        /// <summary>
        /// Compares references against each thumbnail and copies the matching description into the
        /// header. A rectangle that matches none of them leaves the previous header text unchanged.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailConcreteChamfer)
            {
                _chartHeader.Text = ViewModel.ConcreteChamferDescription;
            }

            if (rect == _thumbnailConicalAndNormalConcreteChamfer)
            {
                _chartHeader.Text = ViewModel.ConicalAndNormalConcreteChamferDescription;
            }

            if (rect == _thumbnailConicalAndRetralConcreteChamfer)
            {
                _chartHeader.Text = ViewModel.ConicalAndRetralConcreteChamferDescription;
            }

            if (rect == _thumbnailConicalConcreteChamfer)
            {
                _chartHeader.Text = ViewModel.ConicalConcreteChamferDescription;
            }

            if (rect == _thumbnailExtraction)
            {
                _chartHeader.Text = ViewModel.ExtractionDescription;
            }

            if (rect == _thumbnailRetralConcreteChamfer)
            {
                _chartHeader.Text = ViewModel.RetralConcreteChamferDescription;
            }

            if (rect == _thumbnailSteelCollapse)
            {
                _chartHeader.Text = ViewModel.SteelCollapseDescription;
            }

            if (rect == _thumbnailSteelCollapseVertical)
            {
                _chartHeader.Text = ViewModel.SteelCollapseVerticalDescription;
            }

            if (rect == _thumbnailConnectionAnchorChannel)
            {
                _chartHeader.Text = ViewModel.ConnectionAnchorChannelDescription;
            }

            if (rect == _thumbnailConcreteEdgeCollapse)
            {
                _chartHeader.Text = ViewModel.ConcreteEdgeCollapseDescription;
            }

            if (rect == _thumbnailConicalAndConcreteEdgeFailure)
            {
                _chartHeader.Text = ViewModel.ConicalAndConcreteEdgeFailureDescription;
            }


            if (rect == _thumbnailReinforcement)
            {
                _chartHeader.Text = ViewModel.ReinforcementDescription;
            }
        }

        /// <summary>
        /// Starts the open sequence for a clicked thumbnail. It picks the chart, sizes it to the
        /// page, and slides the thumbnail toward the border. It also disables and dims the layout
        /// grid so no second thumbnail can be clicked while one is open.
        /// </summary>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Ignores any sender that is not a Rectangle, because the chart lookup below depends
            // on the rectangle's Name.
            if (!sender.GetType().Equals(typeof(Rectangle)))
            {
                return;
            }

            // An unknown Name gives null. The null is still assigned to the content below, so the
            // chart shown before is cleared before the method returns.
            TelerikChartControl chartControl = GetChartControl((sender as Rectangle).Name);

            chartContentControl.Content = chartControl;
            if (chartContentControl.Content == null)
            {
                return;
            }

            // Stored so that the header, the slide-back animation and the close handler all act on
            // the same rectangle.
            _thumbnail = (Rectangle)sender;
            SetChartHeader(_thumbnail);

            // Example: on a 1000 x 700 page the border target becomes 940 x 640. The chart inside
            // becomes 900 x 560, which leaves room inside the border for the header and padding.
            _fullSizeBorderWidth = ActualWidth - 60;
            _fullSizeBorderHeight = ActualHeight - 60;

            chartControl.Width = _fullSizeBorderWidth - 40;
            chartControl.Height = _fullSizeBorderHeight - 80;
            // Despite the name, this is the border's top-left corner (its local point 0,0) in
            // _rootGrid coordinates, not its centre.
            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
            // Gives the thumbnail's centre in the same coordinates, using its declared Width and
            // Height. The difference between the two points is the offset the thumbnail slides by.
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

            // A new transform starting at zero, so each open slides the thumbnail from its layout
            // position.
            TranslateTransform thumbnailTranslate = new TranslateTransform();
            _thumbnail.RenderTransform = thumbnailTranslate;

            // Example: a border corner at (30, 30) and a thumbnail centre at (200, 150) give
            // offsets of -170 on X and -120 on Y. Only this timeline has the Completed handler
            // that starts the border zoom.
            DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            moveAnimation.Completed += new EventHandler(moveAnimation_Completed);
            moveAnimation.AccelerationRatio = 0.6;
            thumbnailTranslate.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            // BeginAnimation works from a frozen copy of the timeline. Changing To here therefore
            // affects only the Y animation started next, not the X one already running.
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            thumbnailTranslate.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Every child of the layout grid is disabled and faded to 0.2. They stay disabled
            // until zoomAnimation_Completed enables them again after closing.
            foreach (UIElement child in _layoutGrid.Children)
            {
                child.IsEnabled = false;
                child.Opacity = 0.2;
            }
        }

        /// <summary>
        /// The case labels must match the thumbnail x:Name values exactly. Any other name returns
        /// null, which _thumbnail_MouseDown treats as nothing to show.
        /// </summary>
        private TelerikChartControl GetChartControl(string name)
        {
            switch (name)
            {
                case "_thumbnailConcreteChamfer":
                    return _chartConcreteChamfer;

                case "_thumbnailConcreteEdgeCollapse":
                    return _chartConcreteEdgeCollapse;

                case "_thumbnailConicalAndConcreteEdgeFailure":
                    return _chartConicalAndConcreteEdgeFailure;

                case "_thumbnailConicalAndNormalConcreteChamfer":
                    return _chartConicalAndNormalConcreteChamfer;

                case "_thumbnailConicalAndRetralConcreteChamfer":
                    return _chartConicalAndRetralConcreteChamfer;

                case "_thumbnailConicalConcreteChamfer":
                    return _chartConicalConcreteChamfer;

                case "_thumbnailConnectionAnchorChannel":
                    return _chartConnectionAnchorChannel;

                case "_thumbnailExtraction":
                    return _chartExtraction;

                case "_thumbnailReinforcement":
                    return _chartReinforcement;

                case "_thumbnailRetralConcreteChamfer":
                    return _chartRetralConcreteChamfer;

                case "_thumbnailSteelCollapse":
                    return _chartSteelCollapse;

                case "_thumbnailSteelCollapseVertical":
                    return _chartSteelCollapseVertical;
            }
            return null;
        }

        /// <summary>
        /// Runs the open sequence backwards. The border fades over 0.45 s and its width and height
        /// shrink to zero over 0.5 s, and the slide back starts only when the shrink completes.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Sets the base value. The fade below has no From, so it starts from the current
            // value, which is 1 after the opening fade-in.
            _fullSizeBorder.Opacity = 1;

            DoubleAnimation opacityAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            opacityAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);


            // Only this timeline has the Completed handler, so the thumbnail moves back and the
            // grid is enabled again after the border has collapsed. The same timeline drives both
            // width and height.
            DoubleAnimation zoomAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.AccelerationRatio = 0.2;
            zoomAnimation.Completed += new EventHandler(zoomAnimation_Completed);
            _fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);
            _fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);

            // Opacity is restored before the grid is enabled again. Rectangles and images return
            // to 0.7 and other children to full opacity, while IsEnabled stays false until the
            // zoom completes.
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

        /// <summary>
        /// Second stage of opening, run when the thumbnail slide finishes. The border is hidden,
        /// then faded in over 0.5 s while it grows from its current size.
        /// </summary>
        void moveAnimation_Completed(object sender, EventArgs e)
        {
            _fullSizeBorder.Opacity = 0;

            DoubleAnimation opacityAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            opacityAnimation.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

            // The target size is the one computed in _thumbnail_MouseDown. DecelerationRatio 1
            // makes the growth slow down all the way to the end, and To is changed after the first
            // BeginAnimation, just as for the slide.
            DoubleAnimation zoomAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            zoomAnimation.DecelerationRatio = 1;
            _fullSizeBorder.BeginAnimation(WidthProperty, zoomAnimation);
            zoomAnimation.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(HeightProperty, zoomAnimation);
        }

        /// <summary>
        /// Thumbnails are built here rather than in the constructor, because laying a chart out and
        /// taking its image need the loaded visual tree.
        /// </summary>
        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }

        /// <summary>
        /// Last stage of closing. It enables the layout grid again and slides the clicked thumbnail
        /// from its displaced position back to its layout position.
        /// </summary>
        void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement child in _layoutGrid.Children)
            {
                child.IsEnabled = true;
            }

            // Replacing the transform drops the one still holding the thumbnail at its slid
            // offset, so the new transform starts at zero.
            TranslateTransform moveBackTransform = new TranslateTransform();
            _thumbnail.RenderTransform = moveBackTransform;

            // An explicit From is needed because the new transform starts at zero. Starting at the
            // old offset keeps the thumbnail where it was, and it then eases back to 0 over 0.5 s.
            DoubleAnimation moveBackAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            moveBackAnimation.DecelerationRatio = 1;
            moveBackTransform.BeginAnimation(TranslateTransform.XProperty, moveBackAnimation);
            moveBackAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            moveBackTransform.BeginAnimation(TranslateTransform.YProperty, moveBackAnimation);
        }
        #endregion Methods
    }
}
