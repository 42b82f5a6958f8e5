/*
 * Shows bolt proof result charts as thumbnails and zooms one of them into an enlarged border when
 * it is clicked. The constructors build up to four TelerikChartControl charts from the view model,
 * and the Loaded handler draws each chart's image onto its thumbnail rectangle. A thumbnail click
 * slides that rectangle toward the border, then fades the border in and grows it to nearly the
 * page size. The close button shrinks and fades the border and slides the thumbnail back. The
 * click stores the thumbnail and its offsets in fields and the closing steps reuse them, so a
 * close must follow a click.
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
/// SummaryBoltsDIBtPage.xaml에 대한 상호 작용 논리
/// </summary>
public partial class SummaryBoltsDIBtPage : InputControlBase<SummaryBoltsDIBtViewModel>
                {
                    /// <summary>
                    /// The bolt proof chart is always built. The MRd, NEd and FFR charts are built
                    /// only when their view model visibility is Visible and otherwise stay null, so
                    /// their thumbnails get no image and map to no chart.
                    /// </summary>
                    private TelerikChartControl _chartBoltProof = null!;
                    private TelerikChartControl _chartBoltProofMRd = null!;
                    private TelerikChartControl _chartBoltProofNEd = null!;
                    private TelerikChartControl _chartBoltProofFFR = null!;

                    /// <summary>
                    /// Both points are in _rootGrid coordinates. The click stores them and
                    /// zoomAnimation_Completed reuses them, so the thumbnail returns along the same
                    /// offset it moved out.
                    /// </summary>
                    private Point _thumbnailMid;
                    private Point _rootMid;
                    /// <summary>
                    /// The rectangle last clicked. zoomAnimation_Completed animates it back, so a
                    /// click has to set it before the close button runs.
                    /// </summary>
                    private Rectangle _thumbnail = null!;

                    /// <summary> 풀 사이즈(확대된) 차트의 Width. 창 크기에 맞게 변형됨 </summary>
                    private double _fullSizeBorderWidth = 600;

                    /// <summary> 풀 사이즈(확대된) 차트의 Height. 창 크기에 맞게 변형됨 </summary>
                    private double _fullSizeBorderHeight = 350;

                    public SummaryBoltsDIBtPage()
                    {
                        InitializeComponent();
                        Init();
                    }

                    /// <summary>
                    /// this() has already run Init once. Init runs again after the rail index is
                    /// set and ViewModel.Init has run, so the charts are built again for that rail
                    /// location.
                    /// </summary>
                    public SummaryBoltsDIBtPage(int railLocationIndex) : this()
                    {
                        ViewModel.RailLocationIndex = railLocationIndex;
                        ViewModel.Init();
                        Init();
                    }

                    /// <summary>
                    /// Every chart spans x from 1 to RailLength, uses the same axis labels and
                    /// starts at the default 600 × 350 size. Each chart goes into
                    /// chartContentControl as it is built, so the content control ends up showing
                    /// the last visible one in the order bolt proof, MRd, NEd, FFR.
                    /// </summary>
                    private void Init()
                    {
                        _chartBoltProof = new TelerikChartControl(ViewModel.BoltProofData,
                                                              1,
                                                              ViewModel.RailLength,
                                                              ViewModel.XAxisDescription,
                                                              ViewModel.YAxisDescription);
                        _chartBoltProof.Width = _fullSizeBorderWidth;
                        _chartBoltProof.Height = _fullSizeBorderHeight;

                        chartContentControl.Content = _chartBoltProof;

                        if(ViewModel.MRdVisibility == Visibility.Visible)
                        {
                            _chartBoltProofMRd = new TelerikChartControl(ViewModel.BoltProofMRdData,
                                                                      1,
                                                                      ViewModel.RailLength,
                                                                      ViewModel.XAxisDescription,
                                                                      ViewModel.YAxisDescription);
                            _chartBoltProofMRd.Width = _fullSizeBorderWidth;
                            _chartBoltProofMRd.Height = _fullSizeBorderHeight;

                            chartContentControl.Content = _chartBoltProofMRd;
                        }

                        if(ViewModel.NEdVisibility == Visibility.Visible)
                        {
                            _chartBoltProofNEd = new TelerikChartControl(ViewModel.BoltProofNEdData,
                                                                      1,
                                                                      ViewModel.RailLength,
                                                                      ViewModel.XAxisDescription,
                                                                      ViewModel.YAxisDescription);
                            _chartBoltProofNEd.Width = _fullSizeBorderWidth;
                            _chartBoltProofNEd.Height = _fullSizeBorderHeight;

                            chartContentControl.Content = _chartBoltProofNEd;
                        }

                        if(ViewModel.FFRVisibility == Visibility.Visible)
                        {
                            _chartBoltProofFFR = new TelerikChartControl(ViewModel.BoltProofFFRData,
                                                                      1,
                                                                      ViewModel.RailLength,
                                                                      ViewModel.XAxisDescription,
                                                                      ViewModel.YAxisDescription);
                            _chartBoltProofFFR.Width = _fullSizeBorderWidth;
                            _chartBoltProofFFR.Height = _fullSizeBorderHeight;

                            chartContentControl.Content = _chartBoltProofFFR;
                        }
                    }

                    /// <summary>
                    /// CreateChartThumbnails calls this right before reading ChartImage, so the
                    /// chart is placed in the content control and laid out at once instead of on
                    /// the next layout pass.
                    /// </summary>
                    private void RefreshChart(TelerikChartControl chart)
                    {
                        chartContentControl.Content = chart;

                        chartContentControl.UpdateLayout();
                    }

                    /// <summary>
                    /// 처음 실행 시 차트의 썸네일을 생성해서 화면 버튼에 적용시킨다.
                    /// </summary>
                    private void CreateChartThumbnails()
                    {
                        // Each built chart is shown in turn, then its image becomes the fill brush
                        // of the matching thumbnail. Null charts are skipped, and the content
                        // control is left holding the last chart processed.
                        RefreshChart(_chartBoltProof);

                        var brush = new ImageBrush(_chartBoltProof.ChartImage);
                        _thumbnailBoltProof.Fill = brush;

                        if(_chartBoltProofMRd != null)
                        {
                            RefreshChart(_chartBoltProofMRd);

                            var brushMRd = new ImageBrush(_chartBoltProofMRd.ChartImage);
                            _thumbnailBoltProofMRd.Fill = brushMRd;
                        }

                        if(_chartBoltProofNEd != null)
                        {
                            RefreshChart(_chartBoltProofNEd);

                            var brushNEd = new ImageBrush(_chartBoltProofNEd.ChartImage);
                            _thumbnailBoltProofNEd.Fill = brushNEd;
                        }

                        if(_chartBoltProofFFR != null)
                        {
                            RefreshChart(_chartBoltProofFFR);

                            var brushFFR = new ImageBrush(_chartBoltProofFFR.ChartImage);
                            _thumbnailBoltProofFFR.Fill = brushFFR;
                        }
                    }

                    /// <summary>
                    /// The header is ViewModel.HeaderText whichever thumbnail was clicked.
                    /// </summary>
                    private void SetChartHeader(Rectangle rect)
                    {
                        _chartHeader.Text = ViewModel.HeaderText;
                    }

                    /// <summary>
                    /// With no From value, the fade starts from the element's current opacity and
                    /// reaches value after 0.5 s.
                    /// </summary>
                    private void AnimateOpacity(UIElement element, double value)
                    {
                        var hidingAnimation = new DoubleAnimation();
                        hidingAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                        hidingAnimation.To = value;
                        element.BeginAnimation(OpacityProperty, hidingAnimation);
                    }

                    /// <summary>
                    /// First step of the zoom-in; only a sender whose exact type is Rectangle goes
                    /// on.
                    /// </summary>
                    private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
                    {
                        if(!sender.GetType().Equals(typeof(Rectangle)))
                        {
                            return;
                        }

                        var chart = GetChartControl(sender as Rectangle);

                        // Content is assigned before it is tested, so a rectangle with no chart
                        // stops the zoom and leaves the content control empty.
                        chartContentControl.Content = chart;

                        if(chartContentControl.Content == null)
                        {
                            return;
                        }

                        _thumbnail = (Rectangle)sender;

                        SetChartHeader(_thumbnail);

                        // The enlarged size follows the page. With ActualWidth 1000 and
                        // ActualHeight 700, the border grows to 940 × 640 in
                        // moveAnimation_Completed.
                        _fullSizeBorderWidth = ActualWidth - 60;
                        _fullSizeBorderHeight = ActualHeight - 60;

                        // The offset runs from the thumbnail's centre to the border's top-left
                        // corner. A border corner at (30, 30) and a 120 × 80 thumbnail at (400,
                        // 500) give a centre of (460, 540) and a move of (-430, -510).
                        _rootMid = _fullSizeBorder.TranslatePoint(new Point(0, 0), _rootGrid);
                        _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

                        var transform = new TranslateTransform();
                        _thumbnail.RenderTransform = transform;
                        // One animation moves both axes, with its To changed to the Y offset
                        // before the second call. Its Completed handler, moveAnimation_Completed,
                        // opens the enlarged border.
                        var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
                        moveAnimation.Completed += moveAnimation_Completed;
                        moveAnimation.AccelerationRatio = 0.6;
                        transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
                        moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
                        transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

                        // Other controls are disabled and dimmed while the chart is enlarged;
                        // zoomAnimation_Completed enables them again.
                        foreach(UIElement childItem in _layoutGrid.Children)
                        {
                            childItem.IsEnabled = false;
                            childItem.Opacity = 0.2;
                        }
                    }

                    /// <summary>
                    /// Matches by reference. A thumbnail whose optional chart was not built returns
                    /// null, the same as an unknown rectangle.
                    /// </summary>
                    private TelerikChartControl GetChartControl(Rectangle rect)
                    {
                        if(rect == _thumbnailBoltProof)
                        {
                            return _chartBoltProof;
                        }

                        if(rect == _thumbnailBoltProofFFR)
                        {
                            return _chartBoltProofFFR;
                        }

                        if(rect == _thumbnailBoltProofMRd)
                        {
                            return _chartBoltProofMRd;
                        }

                        if(rect == _thumbnailBoltProofNEd)
                        {
                            return _chartBoltProofNEd;
                        }

                        return null;
                    }

                    /// <summary>
                    /// The border fades out over 0.45 s while its width and height shrink to 0 over
                    /// 0.5 s. The shrink's completion runs zoomAnimation_Completed.
                    /// </summary>
                    private void ButtonClose_Click(object sender, RoutedEventArgs e)
                    {
                        _fullSizeBorder.Opacity = 1;

                        var outAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
                        outAnimation.AccelerationRatio = 0.75;
                        _fullSizeBorder.BeginAnimation(OpacityProperty, outAnimation);

                        var resizeAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
                        resizeAnimation.AccelerationRatio = 0.2;
                        resizeAnimation.Completed += zoomAnimation_Completed;
                        _fullSizeBorder.BeginAnimation(WidthProperty, resizeAnimation);
                        _fullSizeBorder.BeginAnimation(HeightProperty, resizeAnimation);

                        // Opacity is restored now, rectangles and images to 0.7 and others to 1,
                        // but the controls stay disabled until the shrink completes.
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

                    /// <summary>
                    /// Thumbnails are drawn on Loaded, after the constructors have built the
                    /// charts.
                    /// </summary>
                    private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
                    {
                        CreateChartThumbnails();
                    }

                    private void moveAnimation_Completed(object sender, EventArgs e)
                    {
                        // Opacity is reset to 0 first so the fade-in always starts hidden. Width
                        // and height grow to the size stored by the click, with DecelerationRatio
                        // 1 slowing the growth all the way to the end.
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

                    private void zoomAnimation_Completed(object sender, EventArgs e)
                    {
                        // Runs once the border has shrunk: controls are enabled again and the
                        // thumbnail slides back.
                        foreach(UIElement childItem in _layoutGrid.Children)
                        {
                            childItem.IsEnabled = true;
                        }

                        // A new transform replaces the one left at the outward offset. The
                        // animation starts from that offset and decelerates back to 0 on both
                        // axes.
                        var transform = new TranslateTransform();
                        _thumbnail.RenderTransform = transform;

                        var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
                        moveAnimation.DecelerationRatio = 1;
                        transform.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
                        moveAnimation.From = _rootMid.Y - _thumbnailMid.Y;
                        transform.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
                    }
                }
