/*
 * Shows the bending proof chart from the view model as a clickable thumbnail and zooms it into an
 * overlay. On load the chart is laid out in chartContentControl so that its ChartImage can paint
 * the thumbnail rectangle. A mouse-down slides the thumbnail toward _fullSizeBorder, and when that
 * slide completes the border fades in and grows. The close button fades and shrinks the border,
 * and when that completes the thumbnail slides back and the grid is re-enabled. The opening click
 * stores _thumbnail, _rootMid and _thumbnailMid, and the closing animation reads them.
 */
using VALDEZO.ViewModel.ResultExplorer;
using System;

using VALDEZO.ChartControll;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
  /// <summary>
  /// Interaktionslogik für SummaryBendingResistanceICCPage.xaml
  /// </summary>
  public partial class SummaryBendingResistanceICCPage : InputControlBase<SummaryBendingResistanceICCViewModel>
  {
    #region fields

    /// <summary>
    /// The only chart on this page; it is sized once in the constructor and reused for both the
    /// thumbnail image and the zoomed view.
    /// </summary>
    private TelerikChartControl _chartBendingProof;

    /// <summary>
    /// The starting 600 x 350 sizes the chart; each thumbnail click overwrites both values with the
    /// page size minus 60.
    /// </summary>
    double _fullSizeBorderWidth = 600; //Breite des vergrößerten Chart
    double _fullSizeBorderHeight = 350; //Höhe des vergrößerten Chart

    Point _thumbnailMid; // Mittelpunkt des Charts als Thumbnail
    /// <summary>
    /// Filled from point (0, 0) of _fullSizeBorder, so it holds the border's top-left corner in
    /// _rootGrid coordinates rather than a centre.
    /// </summary>
    Point _rootMid; // Mittelpunkt des zoomcharts

    /// <summary>
    /// Set on the opening click; zoomAnimation_Completed dereferences it, so closing needs a prior
    /// successful click.
    /// </summary>
    private Rectangle _thumbnail;

    #endregion

    #region ctor

    public SummaryBendingResistanceICCPage()
    {
      InitializeComponent();

      // Built from the view model as it stands at this point, before the int constructor assigns
      // RailLocationIndex.
      _chartBendingProof = new TelerikChartControl(ViewModel.BendingProofData, 1.0d, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

      _chartBendingProof.Width = _fullSizeBorderWidth;
      _chartBendingProof.Height = _fullSizeBorderHeight;

      chartContentControl.Content = _chartBendingProof;
    }

    public SummaryBendingResistanceICCPage(int railLocationIndex) : this()
    {
      ViewModel.RailLocationIndex = railLocationIndex;
    }

    #endregion

    #region event handling
    /// <summary>
    /// Second stage of opening, run when the thumbnail slide ends: the border fades in from 0 over
    /// 500 ms while it grows.
    /// </summary>
    private void moveAnimation_Completed(object sender, EventArgs e)
    {
      _fullSizeBorder.Opacity = 0;

      DoubleAnimation opacityAnimation = new DoubleAnimation(1, new Duration(new TimeSpan(0, 0, 0, 0, 500)));
      opacityAnimation.AccelerationRatio = 0.9;
      _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

      // No From is set, so the size grows from the border's current value (0 after an earlier
      // close) to the size computed on click.
      DoubleAnimation widthHeightAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(new TimeSpan(0, 0, 0, 0, 500)));
      widthHeightAnimation.DecelerationRatio = 1d;
      _fullSizeBorder.BeginAnimation(WidthProperty, widthHeightAnimation);

      // The width run has already started, so retargeting To here changes only the height run.
      widthHeightAnimation.To = _fullSizeBorderHeight;
      _fullSizeBorder.BeginAnimation(HeightProperty, widthHeightAnimation);
    }

    private void InputControlBase_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      CreateChartThumbnails();
    }

    void zoomAnimation_Completed(object sender, EventArgs e)
    {
      foreach (var control in _layoutGrid.Children)
      {
        ((UIElement)control).IsEnabled = true;
      }

      // A fresh transform replaces the one still holding the opening offset.
      TranslateTransform transform = new TranslateTransform();

      _thumbnail.RenderTransform = transform;

      // Runs the opening offset in reverse: an offset of (-70, -270) returns to (0, 0) over 500
      // ms.
      DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(new TimeSpan(0, 0, 0, 0, 500)));
      moveAnimation.DecelerationRatio = 1;
      transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

      moveAnimation.From = _rootMid.Y - _thumbnailMid.Y;
      transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
    }

    #endregion



    #region helper functions

    private void RefreshChart(TelerikChartControl chart)
    {
      chartContentControl.Content = chart;
      // Forces a layout pass now rather than later, so the chart is arranged before callers read
      // its ChartImage.
      chartContentControl.UpdateLayout();
    }

    private void CreateChartThumbnails()
    {
      RefreshChart(_chartBendingProof);
      ImageBrush ib = new ImageBrush(_chartBendingProof.ChartImage);
      _thumbnailBendingProof.Fill = ib;
    }

    /// <summary>
    /// Any rectangle other than the bending proof thumbnail leaves the header text unchanged.
    /// </summary>
    private void SetChartHeader(Rectangle rect)
    {
      if (rect == _thumbnailBendingProof)
      {
        _chartHeader.Text = ViewModel.BendingProofDescription;
      }
    }

    void _thumbnail_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      // The exact type check lets only plain Rectangle senders through.
      if (sender.GetType().Equals(typeof(Rectangle)))
      {
        TelerikChartControl chart = GetChartControl(sender as Rectangle);
        // For an unknown rectangle the content becomes null, so the check below clears the overlay
        // and stops.
        chartContentControl.Content = chart;

        if (chartContentControl.Content == null) return;

        _thumbnail = (Rectangle)sender;
        SetChartHeader(_thumbnail);

        // Target overlay size taken from the page: for example, 800 x 500 gives 740 x 440.
        _fullSizeBorderWidth = ActualWidth - 60;
        _fullSizeBorderHeight = ActualHeight - 60;

        _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
        // Example: border corner (30, 30) and thumbnail centre (100, 300) give an offset of (-70,
        // -270).
        _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);


        TranslateTransform transform = new TranslateTransform();
        _thumbnail.RenderTransform = transform;

        // Only To is given, so the slide starts at 0 on the new transform; its Completed handler
        // starts the border growing.
        DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(new TimeSpan(0, 0, 0, 0, 300)));
        moveAnimation.Completed += new EventHandler(moveAnimation_Completed);
        moveAnimation.AccelerationRatio = 0.6;
        transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

        moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
        transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

        // Dims and disables the whole grid while the overlay is open; zoomAnimation_Completed
        // re-enables it.
        foreach (var control in _layoutGrid.Children)
        {
          ((System.Windows.UIElement)control).IsEnabled = false;
          ((System.Windows.UIElement)control).Opacity = 0.2;
        }
      }
    }

    private TelerikChartControl GetChartControl(Rectangle rect)
    {
      if (rect == _thumbnailBendingProof)
      {
        return _chartBendingProof;
      }
      return null;
    }

    /// <summary>
    /// Closing sequence: the border fades to 0 over 450 ms and shrinks to 0 x 0 over 500 ms, then
    /// zoomAnimation_Completed returns the thumbnail.
    /// </summary>
    private void ButtonClose_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      _fullSizeBorder.Opacity = 1;

      DoubleAnimation opacityAnimation = new DoubleAnimation(0, new Duration(new TimeSpan(0, 0, 0, 0, 450)));
      opacityAnimation.AccelerationRatio = 0.75;
      _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

      DoubleAnimation widthHeightAnimation = new DoubleAnimation(0, new Duration(new TimeSpan(0, 0, 0, 0, 500)));
      widthHeightAnimation.AccelerationRatio = 0.2;
      widthHeightAnimation.Completed += new EventHandler(zoomAnimation_Completed);
      _fullSizeBorder.BeginAnimation(WidthProperty, widthHeightAnimation);

      _fullSizeBorder.BeginAnimation(HeightProperty, widthHeightAnimation);

      // Opacity is restored at once (0.7 for rectangles and images, 1 otherwise), but IsEnabled
      // stays false until the shrink completes.
      foreach (var control in _layoutGrid.Children)
      {
        if (control.GetType() == typeof(Rectangle) || control.GetType() == typeof(Image))
        {
          ((UIElement)control).Opacity = 0.7;
        }
        else
        {
          ((UIElement)control).Opacity = 1;
        }
      }
    }

    #endregion
  }
}
