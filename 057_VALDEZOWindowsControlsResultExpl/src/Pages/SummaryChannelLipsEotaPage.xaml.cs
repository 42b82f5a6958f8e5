/*
 * Shows three charts from the view model (pull proof, lateral pull proof and interaction) as
 * clickable thumbnails and zooms the clicked one into an overlay. On load each chart is placed in
 * turn into chartContentControl and laid out, so that its ChartImage can fill the matching
 * thumbnail rectangle. A thumbnail click picks the chart and header text for that rectangle, then
 * slides the thumbnail toward _fullSizeBorder. When that slide ends, the border fades in and
 * grows. The close button shrinks the border, and when that completes the clicked thumbnail slides
 * back and the grid is re-enabled. _thumbnail, _rootMid and _thumbnailMid carry state from opening
 * to closing.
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
  /// Interaktionslogik für SummaryChannelLipsEotaPage.xaml
  /// </summary>
  public partial class SummaryChannelLipsEotaPage : InputControlBase<SummaryChannelLipsEotaViewModel>
  {
    #region fields
    /// <summary>
    /// All three charts are created and sized in the constructor and reused for both thumbnail
    /// images and the zoomed view.
    /// </summary>
    private TelerikChartControl _chartPullProof;
    private TelerikChartControl _chartLateralPullProof;
    private TelerikChartControl _chartInteraction;

    /// <summary>
    /// The starting 600 x 350 sizes the three charts; each thumbnail click overwrites both values
    /// with the page size minus 60.
    /// </summary>
    double _fullSizeBorderWidth = 600; //Breite des vergrößerten Chart
    double _fullSizeBorderHeight = 350; //Höhe des vergrößerten Chart

    Point _thumbnailMid; // Mittelpunkt des Charts als Thumbnail
    /// <summary>
    /// Filled from point (0, 0) of _fullSizeBorder, so it holds the border's top-left corner in
    /// _rootGrid coordinates.
    /// </summary>
    Point _rootMid; // Mittelpunkt des zoomcharts

    /// <summary>
    /// Whichever thumbnail was clicked last; zoomAnimation_Completed dereferences it, so closing
    /// needs a prior successful click.
    /// </summary>
    private Rectangle _thumbnail;
    #endregion

    #region ctor

    public SummaryChannelLipsEotaPage()
    {
      InitializeComponent();

      _chartPullProof = new TelerikChartControl(ViewModel.PullProofData, 1.0d, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

      _chartPullProof.Width = _fullSizeBorderWidth;
      _chartPullProof.Height = _fullSizeBorderHeight;

      // Each assignment replaces the previous one, so after construction the interaction chart is
      // the content.
      chartContentControl.Content = _chartPullProof;

      _chartLateralPullProof = new TelerikChartControl(ViewModel.LateralPullProofData, 1.0d, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

      _chartLateralPullProof.Width = _fullSizeBorderWidth;
      _chartLateralPullProof.Height = _fullSizeBorderHeight;

      chartContentControl.Content = _chartLateralPullProof;

      _chartInteraction = new TelerikChartControl(ViewModel.InteractionData, 1.0d, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);

      _chartInteraction.Width = _fullSizeBorderWidth;
      _chartInteraction.Height = _fullSizeBorderHeight;

      chartContentControl.Content = _chartInteraction;
    }

    /// <summary>
    /// The charts already exist when this runs, built from the view model before RailLocationIndex
    /// is assigned.
    /// </summary>
    public SummaryChannelLipsEotaPage(int railLocationIndex) : this()
    {
      ViewModel.RailLocationIndex = railLocationIndex;
    }

    #endregion

    #region event handling

    void _thumbnail_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      // The exact type check lets only plain Rectangle senders through.
      if (sender.GetType().Equals(typeof(Rectangle)))
      {
        TelerikChartControl chart = GetChartControl(sender as Rectangle);
        // For an unmapped rectangle the content becomes null, so the check below clears the
        // overlay and stops.
        chartContentControl.Content = chart;

        if (chartContentControl.Content == null) return;

        _thumbnail = (Rectangle)sender;
        SetChartHeader(_thumbnail);

        // Target overlay size taken from the page: for example, 800 x 500 gives 740 x 440.
        _fullSizeBorderWidth = ActualWidth - 60;
        _fullSizeBorderHeight = ActualHeight - 60;

        _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
        // Example: border corner (30, 30) and thumbnail centre (100, 300) give a slide offset of
        // (-70, -270).
        _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);


        TranslateTransform transform = new TranslateTransform();
        _thumbnail.RenderTransform = transform;

        // Only To is given, so the slide starts at 0 on the new transform; Completed hands over to
        // moveAnimation_Completed to grow the border.
        DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(new TimeSpan(0, 0, 0, 0, 300)));
        moveAnimation.Completed += new EventHandler(moveAnimation_Completed);
        moveAnimation.AccelerationRatio = 0.6;
        transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

        // The X run has already started, so retargeting To here changes only the Y run.
        moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
        transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

        // Every grid child, thumbnails included, is dimmed and disabled until the closing
        // animation finishes.
        foreach (var control in _layoutGrid.Children)
        {
          ((System.Windows.UIElement)control).IsEnabled = false;
          ((System.Windows.UIElement)control).Opacity = 0.2;
        }
      }
    }

    /// <summary>
    /// Maps each thumbnail to its chart by reference; any other rectangle yields null.
    /// </summary>
    private TelerikChartControl GetChartControl(Rectangle rect)
    {
      if(rect == _thumbnailInteraction)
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

      // A fresh transform replaces the one still holding the opening offset, so only the clicked
      // thumbnail moves back.
      TranslateTransform transform = new TranslateTransform();
     
      _thumbnail.RenderTransform = transform;
      
      // Runs the opening offset in reverse, from (-70, -270) back to (0, 0) in the example above.
      DoubleAnimation moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0 , new Duration(new TimeSpan(0, 0, 0, 0, 500)));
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
      // Forces a layout pass now, so the chart is arranged before its ChartImage is read.
      chartContentControl.UpdateLayout();
    }

    /// <summary>
    /// Charts share one host, so each is swapped in and laid out before its image is taken; the
    /// interaction chart is left as content.
    /// </summary>
    private void CreateChartThumbnails()
    {
      RefreshChart(_chartPullProof);
      ImageBrush ib = new ImageBrush(_chartPullProof.ChartImage);
      _thumbnailPullProof.Fill = ib;

      RefreshChart(_chartLateralPullProof);
      ImageBrush ibLateral = new ImageBrush(_chartLateralPullProof.ChartImage);
      _thumbnailLateralPullProof.Fill = ibLateral;

      RefreshChart(_chartInteraction);
      ImageBrush ibInteraction = new ImageBrush(_chartInteraction.ChartImage);
      _thumbnailInteraction.Fill = ibInteraction;
    }

    /// <summary>
    /// The checks are independent; a rectangle matching none of them leaves the header text
    /// unchanged.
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
    /// With no From, the fade runs from the element's current opacity to value over half a second.
    /// </summary>
    private void AnimateOpacity(UIElement element, double value)
    {
      DoubleAnimation myDoubleAnimation = new DoubleAnimation();
      myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
      myDoubleAnimation.To = value;
      element.BeginAnimation(OpacityProperty, myDoubleAnimation);
    }
    #endregion
  }
}
