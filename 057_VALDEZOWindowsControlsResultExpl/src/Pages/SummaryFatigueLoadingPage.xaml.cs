/*
 * Shows one pull proof chart as a thumbnail and zooms it into an enlarged border when it is
 * clicked. The constructor builds the chart from the view model, and the Loaded handler draws its
 * image onto the thumbnail rectangle. A click slides the thumbnail toward the border, then fades
 * the border in and grows it to nearly the page size. The close button shrinks and fades the
 * border and slides the thumbnail back, using the thumbnail and offsets the click stored in
 * fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using SellaVia.WPF.Controlls;

using VALDEZO.ChartControll;
using VALDEZO.ViewModel.ResultExplorer;
using Image = System.Windows.Controls.Image;
using Duration = System.Windows.Duration;
using Point = System.Windows.Point;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages;

/// <summary>
/// SummaryFatigueLoadingPage.xaml에 대한 상호 작용 논리
/// </summary>
public partial class SummaryFatigueLoadingPage :InputControlBase<SummaryFatigueLoadingViewModel>
                {
                    private TelerikChartControl _chartPullProof = null!;

                    /// <summary>
                    /// These points are saved in _rootGrid coordinates by the click and reused when
                    /// closing, so the thumbnail returns along the same offset. Likewise, a click
                    /// must set _thumbnail before the close button runs.
                    /// </summary>
                    private Point _thumbnailMid;
                    private Point _rootMid;
                    private Rectangle _thumbnail = null!;

                    /// <summary> 풀 사이즈(확대된) 차트의 Width. 창 크기에 맞게 변형됨 </summary>
                    private double _fullSizeBorderWidth = 600;

                    /// <summary> 풀 사이즈(확대된) 차트의 Height. 창 크기에 맞게 변형됨 </summary>
                    private double _fullSizeBorderHeight = 350;

                    public SummaryFatigueLoadingPage()
                    {
                        InitializeComponent();

                        // The chart spans x from 1 to RailLength, starts at the default 600 × 350
                        // size and is shown in chartContentControl from construction.
                        _chartPullProof = new TelerikChartControl(ViewModel.PullProofData,
                                                                  1,
                                                                  ViewModel.RailLength,
                                                                  ViewModel.XAxisDescription,
                                                                  ViewModel.YAxisDescription);
                        _chartPullProof.Width = _fullSizeBorderWidth;
                        _chartPullProof.Height = _fullSizeBorderHeight;


                        chartContentControl.Content = _chartPullProof;
                    }

                    public SummaryFatigueLoadingPage(int railLocationIndex) : this()
                    {
                        // The index is set after this() has already built the chart from
                        // ViewModel.PullProofData.
                        ViewModel.RailLocationIndex = railLocationIndex;
                    }

                    private void RefreshChart(TelerikChartControl chart)
                    {
                        // Setting Content and calling UpdateLayout lays the chart out at once,
                        // right before CreateChartThumbnails reads its ChartImage.
                        chartContentControl.Content = chart;

                        chartContentControl.UpdateLayout();
                    }

                    /// <summary>
                    /// 처음 실행 시 차트의 썸네일을 생성해서 화면 버튼에 적용시킨다.
                    /// </summary>
                    private void CreateChartThumbnails()
                    {
                        // Runs from the Loaded handler; the chart's image becomes the thumbnail's
                        // fill brush.
                        RefreshChart(_chartPullProof);

                        var brush = new ImageBrush(_chartPullProof.ChartImage);

                        _thumbnailPullProof.Fill = brush;
                    }

                    private void SetChartHeader(Rectangle rect)
                    {
                        // Only the pull proof thumbnail sets the header; any other rectangle
                        // leaves the previous text.
                        if(rect == _thumbnailPullProof)
                        {
                            _chartHeader.Text = ViewModel.PullProofDescription;
                        }
                    }

                    private void AnimateOpacity(UIElement element, double value)
                    {
                        // As no From is set, the fade runs from the element's current opacity to
                        // value over 0.5 s.
                        var hidingAnimation = new DoubleAnimation();
                        hidingAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                        hidingAnimation.To = value;
                        element.BeginAnimation(OpacityProperty, hidingAnimation);
                    }

                    private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
                    {
                        // Zoom-in: only a sender whose exact type is Rectangle goes on, and a
                        // rectangle with no chart empties the content control and stops.
                        if(!sender.GetType().Equals(typeof(Rectangle)))
                        {
                            return;
                        }

                        var chart = GetChartControl(sender as Rectangle);

                        chartContentControl.Content = chart;

                        if(chartContentControl.Content == null)
                        {
                            return;
                        }

                        _thumbnail = (Rectangle)sender;

                        SetChartHeader(_thumbnail);

                        // With ActualWidth 1000 and ActualHeight 700, the border will grow to 940
                        // × 640.
                        _fullSizeBorderWidth = ActualWidth - 60;
                        _fullSizeBorderHeight = ActualHeight - 60;

                        // The offset runs from the thumbnail centre to the border's top-left
                        // corner. For example, a corner at (30, 30) and a centre at (460, 540)
                        // give a move of (-430, -510).
                        _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
                        _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

                        var transform = new TranslateTransform();
                        _thumbnail.RenderTransform = transform;
                        // One animation drives both axes, with its To switched to the Y offset
                        // before the second call. Its completion opens the border in
                        // moveAnimation_Completed.
                        var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
                        moveAnimation.Completed += moveAnimation_Completed;
                        moveAnimation.AccelerationRatio = 0.6;
                        transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
                        moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
                        transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

                        // Controls are disabled and dimmed until zoomAnimation_Completed.
                        foreach(UIElement childItem in _layoutGrid.Children)
                        {
                            childItem.IsEnabled = false;
                            childItem.Opacity = 0.2;
                        }
                    }

                    private TelerikChartControl GetChartControl(Rectangle rect)
                    {
                        if(rect == _thumbnailPullProof)
                        {
                            return _chartPullProof;
                        }

                        return null;
                    }

                    private void ButtonClose_Click(object sender, RoutedEventArgs e)
                    {
                        // The border fades out over 0.45 s while shrinking to 0 over 0.5 s, and
                        // the shrink's completion runs zoomAnimation_Completed. Rectangles and
                        // images return to 0.7 opacity and other controls to 1 now, but all stay
                        // disabled until then.
                        _fullSizeBorder.Opacity = 1;

                        var outAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
                        outAnimation.AccelerationRatio = 0.75;
                        _fullSizeBorder.BeginAnimation(OpacityProperty, outAnimation);

                        var resizeAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
                        resizeAnimation.AccelerationRatio = 0.2;
                        resizeAnimation.Completed += zoomAnimation_Completed;
                        _fullSizeBorder.BeginAnimation(WidthProperty, resizeAnimation);
                        _fullSizeBorder.BeginAnimation(HeightProperty, resizeAnimation);

                        foreach(UIElement childItem in _layoutGrid.Children)
                        {
                            if(childItem.GetType() == typeof(Rectangle) || childItem.GetType() == typeof(Image))
                            {
                                childItem.Opacity = 0.7;
                            }
                            else
                            {
                                childItem.Opacity = 1;
                            }
                        }
                    }

                    private void moveAnimation_Completed(object sender, EventArgs e)
                    {
                        // The border is reset to hidden, then fades in and grows to the size
                        // stored by the click, decelerating to the end.
                        _fullSizeBorder.Opacity = 0;
                        var showAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
                        showAnimation.AccelerationRatio = 0.9;
                        _fullSizeBorder.BeginAnimation(OpacityProperty, showAnimation);

                        var resizeAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
                        resizeAnimation.DecelerationRatio = 1;
                        _fullSizeBorder.BeginAnimation(WidthProperty, resizeAnimation);
                        resizeAnimation.To = _fullSizeBorderHeight;
                        _fullSizeBorder.BeginAnimation(HeightProperty, resizeAnimation);
                    }

                    private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
                    {
                        // The thumbnail is drawn on Loaded, after the constructor has built the
                        // chart.
                        CreateChartThumbnails();
                    }

                    private void zoomAnimation_Completed(object sender, EventArgs e)
                    {
                        // After the shrink, controls are enabled again and a new transform
                        // replaces the one left at the offset. The thumbnail then decelerates from
                        // that offset back to 0.
                        foreach(UIElement childItem in _layoutGrid.Children)
                        {
                            childItem.IsEnabled = true;
                        }

                        var transform = new TranslateTransform();
                        _thumbnail.RenderTransform = transform;

                        var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
                        moveAnimation.DecelerationRatio = 1;
                        transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
                        moveAnimation.From = _rootMid.Y - _thumbnailMid.Y;
                        transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
                    }
                }
