/*
 * Shows three result charts as thumbnails that can be enlarged, and switches between an overview
 * and a detail view by flipping a 3D pane. On load each chart is placed in turn in the shared
 * content control, and its image becomes a thumbnail fill. Clicking a thumbnail slides it toward
 * the full-size border; a chained completion handler then fades the border in and grows it, and
 * the close button reverses this. The view buttons paint both views onto the front and back of a
 * 3D pane, rotate it half a turn and pull the camera back, then reveal the target view and toggle
 * _details. The fields carry the clicked thumbnail and the positions between these chained
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using VALDEZO.ChartControll;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer;
using DiffuseMaterial = System.Windows.Media.Media3D.DiffuseMaterial;
using System.Windows.Media.Animation;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
	public partial class SummaryChannelLipsPage2 : InputControlBase<SummaryChannelLipsViewModel2>
	{


		#region Properties
		/// <summary>
		/// Each chart is built once in the constructor and reused for both its thumbnail image and
		/// its full-size display.
		/// </summary>
		private readonly TelerikChartControl _chartPullProof;
		private readonly TelerikChartControl _chartLateralPullProof;
		private readonly TelerikChartControl _chartInteraction;
		/// <summary>
		/// Centre of the clicked thumbnail and top-left corner of _fullSizeBorder, both in
		/// _rootGrid coordinates; set on click and read again when the thumbnail slides back.
		/// </summary>
		private Point _thumbnailMid;
		private Point _rootMid;
		/// <summary>
		/// Thumbnail last clicked; zoomAnimation_Completed moves this one back.
		/// </summary>
		private Rectangle _thumbnail;
		/// <summary>
		/// False while the overview is shown, true while the detail view is shown; it changes only
		/// after the 3D rotation and camera move finish.
		/// </summary>
		private bool _details;
		/// <summary>
		/// Target size of the enlarged chart border; starts at 600 by 350 for sizing the charts,
		/// and each thumbnail click replaces it with the page size minus 60.
		/// </summary>
		private double _fullSizeBorderWidth = 600d;
		private double _fullSizeBorderHeight = 350d;
		#endregion

		public SummaryChannelLipsPage2()
			: base()
		{
			InitializeComponent();

			// Moves the detail view far off to the right so only the overview is visible at start,
			// matching _details being false.
			DetailWrapperTranslate.X = 10000;

			_chartPullProof = new TelerikChartControl(ViewModel.PullProofData, 1.0, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
			_chartPullProof.Width = _fullSizeBorderWidth;
			_chartPullProof.Height = _fullSizeBorderHeight;
			chartContentControl.Content = _chartPullProof;

			_chartLateralPullProof = new TelerikChartControl(ViewModel.LateralPullProofData, 1.0, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
			_chartLateralPullProof.Width = _fullSizeBorderWidth;
			_chartLateralPullProof.Height = _fullSizeBorderHeight;
			chartContentControl.Content = _chartLateralPullProof;

			_chartInteraction = new TelerikChartControl(ViewModel.InteractionData, 1.0, ViewModel.RailLength, ViewModel.XAxisDescription, ViewModel.YAxisDescription);
			_chartInteraction.Width = _fullSizeBorderWidth;
			_chartInteraction.Height = _fullSizeBorderHeight;
			// Each assignment replaces the previous content, so the interaction chart stays shown
			// until CreateChartThumbnails cycles through all three.
			chartContentControl.Content = _chartInteraction;
		}

		public SummaryChannelLipsPage2(int railLocationIndex)
			: this()
		{
			// Runs after the parameterless constructor, so the charts are already built from the
			// view model before the index is set.
			ViewModel.RailLocationIndex = railLocationIndex;
		}

		private void RefreshChart(TelerikChartControl chart)
		{
			chartContentControl.Content = chart;
			// Forces layout so the chart has been measured and arranged inside the content control
			// before a caller reads its ChartImage.
			chartContentControl.UpdateLayout();
		}

		private void CreateChartThumbnails()
		{
			// Charts go through the content control one at a time because it holds only one;
			// afterwards the interaction chart remains its content.
			RefreshChart(_chartPullProof);
			ImageBrush chartImage = new ImageBrush(_chartPullProof.ChartImage);
			_thumbnailPullProof.Fill = chartImage;

			RefreshChart(_chartLateralPullProof);
			chartImage = new ImageBrush(_chartLateralPullProof.ChartImage);
			_thumbnailLateralPullProof.Fill = chartImage;

			RefreshChart(_chartInteraction);
			chartImage = new ImageBrush(_chartInteraction.ChartImage);
			_thumbnailInteraction.Fill = chartImage;
		}

		private void AnimateOpacity(UIElement element, double value)
		{
			DoubleAnimation opacityAnimation = new DoubleAnimation();
			opacityAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
			opacityAnimation.To = value;
			element.BeginAnimation(OpacityProperty, opacityAnimation);
		}

		private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Exact type check: a subclass of Rectangle is ignored as well.
			if (!sender.GetType().Equals(typeof(Rectangle)))
				return;


			TelerikChartControl c = GetChartControl(sender as Rectangle);
			chartContentControl.Content = c;

			// A rectangle not mapped to a chart leaves the content empty and stops here before any
			// animation.
			if (chartContentControl.Content == null)
				return;

			_thumbnail = (Rectangle)sender;

			//Set Description of the chart
			SetChartHeader(_thumbnail);

			//Save width and height of full size chart
			_fullSizeBorderWidth = ActualWidth - 60;
			// Example: a page 1000 by 700 gives a 940 by 640 border, applied later by
			// moveAnimation_Completed.
			_fullSizeBorderHeight = ActualHeight - 60;

			//Calculate position of full size chart
			_rootMid = _fullSizeBorder.TranslatePoint(new Point(0.0, 0.0), _rootGrid);

			//Calculate current position of thumbnail
			_thumbnailMid = _thumbnail.TranslatePoint(new Point((_thumbnail.Width / 2), (_thumbnail.Height / 2)), _rootGrid);

			TranslateTransform translateTransform = new TranslateTransform();
			_thumbnail.RenderTransform = translateTransform;

			// Offsets move the thumbnail's centre onto the border's top-left corner over 0.3
			// seconds; only this animation's completion starts the border zoom, and the same
			// object is retargeted for Y.
			DoubleAnimation moveX = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
			moveX.Completed += moveAnimation_Completed;
			moveX.AccelerationRatio = 0.6;
			translateTransform.BeginAnimation(TranslateTransform.XProperty, moveX);
			moveX.To = _rootMid.Y - _thumbnailMid.Y;
			translateTransform.BeginAnimation(TranslateTransform.YProperty, moveX);

			// Dims and disables every overview element, thumbnails included, so no other thumbnail
			// can be clicked while one is enlarged.
			foreach (UIElement item in _overView.Children)
			{
				item.IsEnabled = false;
				item.Opacity = 0.2;
			}
		}

		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{

			//Fade border out
			_fullSizeBorder.Opacity = 1;
			// Fade over 0.45 seconds runs alongside the 0.5-second shrink below.
			DoubleAnimation fade = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.45)));
			fade.AccelerationRatio = 0.75;
			_fullSizeBorder.BeginAnimation(OpacityProperty, fade);

			//Zooms out border
			DoubleAnimation zoomOut = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.5)));
			zoomOut.AccelerationRatio = 0.2;
			// One animation drives both width and height, and its completion handler moves the
			// thumbnail back and re-enables the overview once the border has shrunk.
			zoomOut.Completed += zoomAnimation_Completed;
			_fullSizeBorder.BeginAnimation(WidthProperty, zoomOut);
			_fullSizeBorder.BeginAnimation(HeightProperty, zoomOut);

			//Undo dim
			foreach (UIElement item in _overView.Children)
			{

				// Thumbnails and images return to 0.7 rather than full opacity; everything else
				// returns to 1. Elements stay disabled until zoomAnimation_Completed.
				if (item.GetType() == typeof(Rectangle) || item.GetType() == typeof(Image))
				{
					//Give highlight to thumbnails
					item.Opacity = 0.7;
				}
				else
				{
					item.Opacity = 1;
				}
			}
		}

		/// <summary>
		/// Maps a thumbnail rectangle to its chart by reference; any other rectangle yields null.
		/// </summary>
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

		private void moveAnimation_Completed(object sender, EventArgs e)
		{
			// Starts from fully transparent so the border fades in over 0.5 seconds while growing
			// from its current size to the size saved on click.
			_fullSizeBorder.Opacity = 0;
			DoubleAnimation fade = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
			fade.AccelerationRatio = 0.9;
			_fullSizeBorder.BeginAnimation(OpacityProperty, fade);

			DoubleAnimation zoomIn = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
			zoomIn.DecelerationRatio = 1.0;
			_fullSizeBorder.BeginAnimation(WidthProperty, zoomIn);
			zoomIn.To = _fullSizeBorderHeight;
			_fullSizeBorder.BeginAnimation(HeightProperty, zoomIn);
		}

		private void zoomAnimation_Completed(object sender, EventArgs e)
		{
			foreach (UIElement item in _overView.Children)
			{
				item.IsEnabled = true;
			}

			TranslateTransform translateTransform = new TranslateTransform();
			_thumbnail.RenderTransform = translateTransform;

			// A fresh transform starts at the full offset and eases back to 0, returning the
			// thumbnail to its grid position; Y reuses the object with From set to the vertical
			// offset.
			DoubleAnimation moveX = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0.0, new Duration(TimeSpan.FromSeconds(0.5)));
			moveX.DecelerationRatio = 1.0;
			translateTransform.BeginAnimation(TranslateTransform.XProperty, moveX);
			moveX.From = _rootMid.Y - _thumbnailMid.Y;
			translateTransform.BeginAnimation(TranslateTransform.YProperty, moveX);
		}

		private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			CreateChartThumbnails();
		}

		/// <summary>
		/// Independent checks; a rectangle matching none leaves the previous header text.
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
		/// Flips toward the detail view; the overview is pushed off-screen while the 3D pane
		/// animates, and moveCameraBack_Completed brings the detail view in.
		/// </summary>
		private void _bnDetailView_Click(object sender, RoutedEventArgs e)
		{
			Switch3DPane();
			OverViewWrapperTranslate.X = 10000;
		}

		private void _bnOverView_Click(object sender, RoutedEventArgs e)
		{
			Switch3DPane();
			DetailWrapperTranslate.X = 10000;
		}

		/// <summary>
		/// Front face shows the view currently on screen and back face the other view; the back
		/// brush is mirrored because the pane is seen from behind after its half turn about Y.
		/// </summary>
		private void Switch3DPane()
		{
			Set3DPanePositions();
			if (_details)
			{
				_3DPane.Material = new DiffuseMaterial(GetCurrentViewBrush(_detailView, false));
				_3DPane.BackMaterial = new DiffuseMaterial(GetCurrentViewBrush(_overView, true));
				Rotate3DPane();
			}
			else
			{
				_3DPane.Material = new DiffuseMaterial(GetCurrentViewBrush(_overView, false));
				_3DPane.BackMaterial = new DiffuseMaterial(GetCurrentViewBrush(_detailView, true));
				Rotate3DPane();
			}
		}

		private void Rotate3DPane()
		{
			_3DView.Visibility = Visibility.Visible;
			FadeIn(_3DView);

			// Camera moves to z = 1 during the rotation, then MoveCameraBack returns it to 0.5.
			Point3DAnimation cameraPosAnimation = new Point3DAnimation(new System.Windows.Media.Media3D.Point3D(0, 0, 1), new Duration(TimeSpan.FromSeconds(0.5)));
			cameraPosAnimation.AccelerationRatio = 0.3;
			cameraPosAnimation.DecelerationRatio = 0.3;
			_camera.BeginAnimation(System.Windows.Media.Media3D.ProjectionCamera.PositionProperty, cameraPosAnimation);

			System.Windows.Media.Media3D.AxisAngleRotation3D aar = new System.Windows.Media.Media3D.AxisAngleRotation3D(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), 0);
			System.Windows.Media.Media3D.RotateTransform3D rt = new System.Windows.Media.Media3D.RotateTransform3D(aar, new System.Windows.Media.Media3D.Point3D(0, 0, 0));
			_3DPane.Transform = rt;

			DoubleAnimation rotation = new DoubleAnimation();
			rotation.Duration = new Duration(TimeSpan.FromSeconds(1));
			// Direction depends on the current view: -180 degrees when leaving details, 180 when
			// leaving the overview; each call builds a new transform starting at 0 degrees.
			rotation.To = _details ? -180 : 180;
			rotation.Completed += rotateAnimation_Completed;
			aar.BeginAnimation(System.Windows.Media.Media3D.AxisAngleRotation3D.AngleProperty, rotation);
		}

		private void rotateAnimation_Completed(object sender, EventArgs e)
		{
			MoveCameraBack();
		}

		private void MoveCameraBack()
		{
			Point3DAnimation cameraPosAnimation = new Point3DAnimation(new System.Windows.Media.Media3D.Point3D(0, 0, 0.5), new Duration(TimeSpan.FromSeconds(0.3)));
			cameraPosAnimation.Completed += moveCameraBack_Completed;
			cameraPosAnimation.AccelerationRatio = 0.2;
			cameraPosAnimation.DecelerationRatio = 0.7;
			_camera.BeginAnimation(System.Windows.Media.Media3D.ProjectionCamera.PositionProperty, cameraPosAnimation);
		}

		private void moveCameraBack_Completed(object sender, EventArgs e)
		{
			FadeOut(_3DView);
			// _details toggles only now, after the animation, and the target view is put at X = 0;
			// the other view stays at 10000 from the button handler.
			if (!_details)
			{
				DetailWrapperTranslate.X = 0;
				_details = true;
			}
			else
			{
				OverViewWrapperTranslate.X = 0;
				_details = false;
			}
		}

		private VisualBrush GetCurrentViewBrush(UIElement element, bool back)
		{
			if (back == false)
				return new VisualBrush(element);

			return FlipBrush(new VisualBrush(element));
		}

		/// <summary>
		/// Scale -1 on X about the brush centre (relative 0.5, 0.5) mirrors the image left to
		/// right.
		/// </summary>
		private VisualBrush FlipBrush(VisualBrush brush)
		{
			ScaleTransform scaleTransform = new ScaleTransform();
			scaleTransform.CenterX = 0.5;
			scaleTransform.CenterY = 0.5;
			scaleTransform.ScaleX = -1;
			brush.RelativeTransform = scaleTransform;
			return brush;
		}

		/// <summary>
		/// FadeIn and FadeOut set opacity at once without animation; FadeOut also hides _3DView
		/// whatever element is passed.
		/// </summary>
		private void FadeIn(UIElement element)
		{
			element.Opacity = 1;
		}

		private void FadeOut(UIElement element)
		{
			element.Opacity = 0;
			_3DView.Visibility = Visibility.Hidden;
		}

		private void fade_Completed(object sender, EventArgs e)
		{
			_3DView.Visibility = Visibility.Hidden;
		}

		private void Set3DPanePositions()
		{
			// Height-to-width ratio of the page; dividing by a zero width gives a non-finite
			// value.
			double foo = _page.ActualHeight / _page.ActualWidth;
			System.Windows.Media.Media3D.Point3DCollection newPos = new System.Windows.Media.Media3D.Point3DCollection();
			foreach (System.Windows.Media.Media3D.Point3D point in ((System.Windows.Media.Media3D.MeshGeometry3D)_3DPane.Geometry).Positions)
			{
				// Keeps X and Z but sets Y to plus or minus half the ratio by the sign of the old
				// Y, so the pane matches the page aspect. Example: 800 by 600 gives ratio 0.75 and
				// Y of 0.375 or -0.375; a vertex with Y 0 stays at 0.
				newPos.Add(new System.Windows.Media.Media3D.Point3D()
				{
					X = point.X,
					Z = point.Z,
					Y = ((foo / 2) * Math.Sign(point.Y)),
				});
			}
			((System.Windows.Media.Media3D.MeshGeometry3D)_3DPane.Geometry).Positions.Clear();
			((System.Windows.Media.Media3D.MeshGeometry3D)_3DPane.Geometry).Positions = newPos;
		}
	}
}
