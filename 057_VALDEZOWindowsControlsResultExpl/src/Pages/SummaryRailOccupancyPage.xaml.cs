/*
 * A WPF results page that shows seventeen charts as small clickable images and enlarges one chart
 * at a time into a shared full-size panel. When the page loads, each chart is laid out at 400 by
 * 400 pixels and captured into a bitmap that becomes the fill of its thumbnail rectangle. Clicking
 * a thumbnail makes the matching chart the only visible one, sets the header text and slides the
 * thumbnail to the panel's corner; when that slide ends, the panel fades in and grows. Closing
 * shrinks the panel, and when that ends the thumbnail slides back. The clicked thumbnail, its
 * start and end points and the target panel size are stored on the click and reused by both
 * completion handlers, so a click must come before a close.
 */
using VALDEZO.ViewModel.ResultExplorer;
using VALDEZO.Windows.Controls;
using FentaVan.Documents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Data;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    public partial class SummaryRailOccupancyPage : InputControlBase<SummaryRailOccupancyViewModel>
    {
        /// <summary>
        /// Centre of the clicked thumbnail in _rootGrid coordinates, stored on click and reused as
        /// the origin of the return slide.
        /// </summary>
        private Point _thumbnailMid;
        /// <summary>
        /// Top-left corner (point 0,0) of _fullSizeBorder in _rootGrid coordinates, the point the
        /// thumbnail's centre is moved onto.
        /// </summary>
        private Point _rootMid;
        /// <summary>
        /// The thumbnail last clicked; zoomAnimation_Completed slides this same rectangle back.
        /// </summary>
        private Rectangle _thumbnail;
        /// <summary>
        /// Target panel size, taken from the page's size at click time minus 60, so a later resize
        /// does not change an open panel.
        /// </summary>
        private double _fullSizeBorderWidth;
        private double _fullSizeBorderHeight;

        /// <summary>
        /// Read from the ViewModel on each access; this class raises no change notification of its
        /// own.
        /// </summary>
        public string XAxisDescription
        {
            get { return ViewModel.XAxisDescription; }
        }

        public string YAxisDescription
        {
            get { return ViewModel.YAxisDescription; }
        }

        /// <summary>
        /// Null data gives a plain red brush. Enumerable.Max throws on an empty list. If every
        /// value is below 1.0 a solid brush is returned; otherwise a bottom-to-top gradient
        /// switches with a hard edge (two stops at the same offset) at 1/max. For max = 4 the edge
        /// sits at 0.25: the lowest quarter, values 0 to 1, gets the first color and everything
        /// above 1 is red, provided the brush spans 0 to max.
        /// </summary>
        private Brush GetBrush(List<RailOccupancyDataViewModel> data)
        {
            if (data == null)
                return Brushes.Red;

            double max = data.Max(p => p.Occupancy);
            if (max < 1.0)
            {
                var convertFromString = new BrushConverter();
                return (Brush)convertFromString.ConvertFromString("#3F9ACD32");
            }

            // Always in (0, 1] here, since max is at least 1.0.
            double redPosition = 1.0 / max;
            return new LinearGradientBrush()
            {
                StartPoint = new Point(0.5, 1),
                EndPoint = new Point(0.5, 0),

                GradientStops =
                {
                    new GradientStop((Color)ColorConverter.ConvertFromString("#3F9ACD32"), redPosition),
                    new GradientStop(Colors.Red, redPosition),
                    new GradientStop(Colors.Red, 1.0)
                }
            };
        }

        /// <summary>
        /// The thumbnails are fixed images taken at this moment; later changes to chart data do not
        /// reach them unless this runs again. Arrange gives each chart a 400 by 400 layout slot and
        /// UpdateLayout completes the pass, so RenderTargetBitmap captures the chart at that size
        /// rather than at whatever size it currently has.
        /// </summary>
        private void CreateChartThumbnails()
        {
            var rtb = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartRailOccupancy.Arrange(new Rect(new Size(400, 400)));
            ChartRailOccupancy.UpdateLayout();
            rtb.Render(ChartRailOccupancy);

            var ib = new ImageBrush(rtb);
            _thumbnailOccupancyProof.Fill = ib;

            //Nc
            var rtbNc = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNc.Arrange(new Rect(new Size(400, 400)));
            ChartNc.UpdateLayout();
            rtbNc.Render(ChartNc);
            var ibNc = new ImageBrush(rtbNc);
            _thumbnailNcProof.Fill = ibNc;

            //Ncp
            var rtbNcp = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNcp.Arrange(new Rect(new Size(400, 400)));
            ChartNcp.UpdateLayout();
            rtbNcp.Render(ChartNcp);
            var ibNcp = new ImageBrush(rtbNcp);
            _thumbnailNcpProof.Fill = ibNcp;

            //Nsc
            var rtbNsc = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNsc.Arrange(new Rect(new Size(400, 400)));
            ChartNsc.UpdateLayout();
            rtbNsc.Render(ChartNsc);
            var ibNsc = new ImageBrush(rtbNsc);
            _thumbnailNscProof.Fill = ibNsc;

            //Vc
            var rtbVc = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartVc.Arrange(new Rect(new Size(400, 400)));
            ChartVc.UpdateLayout();
            rtbVc.Render(ChartVc);
            var ibVc = new ImageBrush(rtbVc);
            _thumbnailVcProof.Fill = ibVc;

            //Vcp
            var rtbVcp = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartVcp.Arrange(new Rect(new Size(400, 400)));
            ChartVcp.UpdateLayout();
            rtbVcp.Render(ChartVcp);
            var ibVcp = new ImageBrush(rtbVcp);
            _thumbnailVcpProof.Fill = ibVcp;

            //Vsc
            var rtbVsc = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartVsc.Arrange(new Rect(new Size(400, 400)));
            ChartVsc.UpdateLayout();
            rtbVsc.Render(ChartVsc);
            var ibVsc = new ImageBrush(rtbVsc);
            _thumbnailVscProof.Fill = ibVsc;

            //Nc_Vcp_Interaction
            var rtbNc_Vcp_Interaction = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNc_Vcp_Interaction.Arrange(new Rect(new Size(400, 400)));
            ChartNc_Vcp_Interaction.UpdateLayout();
            rtbNc_Vcp_Interaction.Render(ChartNc_Vcp_Interaction);
            var ibNc_Vcp_Interaction = new ImageBrush(rtbNc_Vcp_Interaction);
            _thumbnailNc_Vcp_InteractionProof.Fill = ibNc_Vcp_Interaction;

            //Nc_Vc_Interaction
            var rtbNc_Vc_Interaction = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNc_Vc_Interaction.Arrange(new Rect(new Size(400, 400)));
            ChartNc_Vc_Interaction.UpdateLayout();
            rtbNc_Vc_Interaction.Render(ChartNc_Vc_Interaction);
            var ibNc_Vc_Interaction = new ImageBrush(rtbNc_Vc_Interaction);
            _thumbnailNc_Vc_InteractionProof.Fill = ibNc_Vc_Interaction;

            //Nsc_Vsc_Interaction
            var rtbNsc_Vsc_Interaction = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNsc_Vsc_Interaction.Arrange(new Rect(new Size(400, 400)));
            ChartNsc_Vsc_Interaction.UpdateLayout();
            rtbNsc_Vsc_Interaction.Render(ChartNsc_Vsc_Interaction);
            var ibNsc_Vsc_Interaction = new ImageBrush(rtbNsc_Vsc_Interaction);
            _thumbnailNsc_Vsc_InteractionProof.Fill = ibNsc_Vsc_Interaction;

            //Nc_Vc90_Interaction
            var rtbNc_Vc90_Interaction = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNc_Vc90_Interaction.Arrange(new Rect(new Size(400, 400)));
            ChartNc_Vc90_Interaction.UpdateLayout();
            rtbNc_Vc90_Interaction.Render(ChartNc_Vc90_Interaction);
            var ibNc_Vc90_Interaction = new ImageBrush(rtbNc_Vc90_Interaction);
            _thumbnailNc_Vc90_InteractionProof.Fill = ibNc_Vc90_Interaction;

            //Vc90
            var rtbVc90 = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartVc90.Arrange(new Rect(new Size(400, 400)));
            ChartVc90.UpdateLayout();
            rtbVc90.Render(ChartVc90);
            var ibVc90 = new ImageBrush(rtbVc90);
            _thumbnailVc90Proof.Fill = ibVc90;

            //Nfia
            var rtbNfia = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartNfia.Arrange(new Rect(new Size(400, 400)));
            ChartNfia.UpdateLayout();
            rtbNfia.Render(ChartNfia);
            var ibNfia = new ImageBrush(rtbNfia);
            _thumbnailNfiaProof.Fill = ibNfia;

            //Vfia
            var rtbVfia = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartVfia.Arrange(new Rect(new Size(400, 400)));
            ChartVfia.UpdateLayout();
            rtbVfia.Render(ChartVfia);
            var ibVfia = new ImageBrush(rtbVfia);
            _thumbnailVfiaProof.Fill = ibVfia;

            //N_V_fia_Interaction
            var rtbN_V_fia_Interaction = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartN_V_fia_Interaction.Arrange(new Rect(new Size(400, 400)));
            ChartN_V_fia_Interaction.UpdateLayout();
            rtbN_V_fia_Interaction.Render(ChartN_V_fia_Interaction);
            var ibN_V_fia_Interaction = new ImageBrush(rtbN_V_fia_Interaction);
            _thumbnailN_V_fia_InteractionProof.Fill = ibN_V_fia_Interaction;

            //DeltaN
            var rtbDeltaN = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartDeltaN.Arrange(new Rect(new Size(400, 400)));
            ChartDeltaN.UpdateLayout();
            rtbDeltaN.Render(ChartDeltaN);
            var ibDeltaN = new ImageBrush(rtbDeltaN);
            _thumbnailDeltaNProof.Fill = ibDeltaN;

            //SupplementaryReinforcement
            var rtbSupplementaryReinforcement = new RenderTargetBitmap((int)400, (int)400, 96d, 96d, PixelFormats.Default);
            ChartSupplementaryReinforcement.Arrange(new Rect(new Size(400, 400)));
            ChartSupplementaryReinforcement.UpdateLayout();
            rtbSupplementaryReinforcement.Render(ChartSupplementaryReinforcement);
            var ibSupplementaryReinforcement = new ImageBrush(rtbSupplementaryReinforcement);
            _thumbnailSupplementaryReinforcementProof.Fill = ibSupplementaryReinforcement;
        }

        /// <summary>
        /// Matches by reference against each thumbnail field. The checks are independent ifs, so a
        /// rectangle that matches none leaves the header text unchanged.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == _thumbnailOccupancyProof)
                _chartHeader.Text = ViewModel.OccupancyProofDescription;
            if (rect == _thumbnailNcProof)
                _chartHeader.Text = ViewModel.NcProofDescription;
            if (rect == _thumbnailNcpProof)
                _chartHeader.Text = ViewModel.NcpProofDescription;
            if (rect == _thumbnailNscProof)
                _chartHeader.Text = ViewModel.NscProofDescription;
            if (rect == _thumbnailVcProof)
                _chartHeader.Text = ViewModel.VcProofDescription;
            if (rect == _thumbnailVcpProof)
                _chartHeader.Text = ViewModel.VcpProofDescription;
            if (rect == _thumbnailVscProof)
                _chartHeader.Text = ViewModel.VscProofDescription;
            if (rect == _thumbnailNc_Vcp_InteractionProof)
                _chartHeader.Text = ViewModel.Nc_Vcp_InteractionProofDescription;
            if (rect == _thumbnailNc_Vc_InteractionProof)
                _chartHeader.Text = ViewModel.Nc_Vc_InteractionProofDescription;
            if (rect == _thumbnailNsc_Vsc_InteractionProof)
                _chartHeader.Text = ViewModel.Nsc_Vsc_InteractionProofDescription;
            if (rect == _thumbnailVc90Proof)
                _chartHeader.Text = ViewModel.Vc90ProofDescription;
            if (rect == _thumbnailNc_Vc90_InteractionProof)
                _chartHeader.Text = ViewModel.Nc_Vc90_InteractionProofDescription;
            if (rect == _thumbnailNfiaProof)
                _chartHeader.Text = ViewModel.NfiaProofDescription;
            if (rect == _thumbnailVfiaProof)
                _chartHeader.Text = ViewModel.VfiaProofDescription;
            if (rect == _thumbnailN_V_fia_InteractionProof)
                _chartHeader.Text = ViewModel.N_V_fia_InteractionProofDescription;
            if (rect == _thumbnailDeltaNProof)
                _chartHeader.Text = ViewModel.DeltaNProofDescription;
            if (rect == _thumbnailSupplementaryReinforcementProof)
                _chartHeader.Text = ViewModel.SupplementaryReinforcementProofDescription;
        }

        /// <summary>
        /// Runs on a click on any thumbnail. It stores the click state, starts the slide whose
        /// completion opens the panel, and greys out the grid behind it.
        /// </summary>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // An exact type test, so a subclass of Rectangle is ignored as well.
            if (!sender.GetType().Equals(typeof(Rectangle)))
                return;

            _thumbnail = (Rectangle)sender;
            ActivateChart(_thumbnail);
            SetChartHeader(_thumbnail);

            // The 60 pixels are what is left around the grown panel. For a page of 1000 by 700 the
            // panel grows to 940 by 640.
            _fullSizeBorderWidth = ActualWidth - 60;
            _fullSizeBorderHeight = ActualHeight - 60;

            _rootMid = _fullSizeBorder.TranslatePoint(new Point(0d, 0d), _rootGrid);
            // Uses the thumbnail's Width and Height properties, not its rendered size, to find its
            // centre.
            _thumbnailMid = _thumbnail.TranslatePoint(new Point(_thumbnail.Width / 2, _thumbnail.Height / 2), _rootGrid);

            // A fresh transform replaces any earlier one, so the slide starts from the thumbnail's
            // untranslated position.
            var translation = new TranslateTransform();
            _thumbnail.RenderTransform = translation;

            // The offset moves the thumbnail's centre onto the panel's corner. With the corner at
            // (30,30) and the centre at (200,150), X animates to -170 and Y to -120. Completed
            // opens the panel once the slide finishes.
            var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            moveAnimation.Completed += moveAnimation_Completed;
            moveAnimation.AccelerationRatio = 0.6;
            translation.BeginAnimation(TranslateTransform.XProperty, moveAnimation);

            // The same animation object is reused for Y with a new end value.
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            translation.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Every grid child is disabled and dimmed, so nothing else can be clicked while a
            // chart is open. ButtonClose_Click restores the opacity and zoomAnimation_Completed
            // restores IsEnabled.
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = false;
                element.Opacity = 0.2;
            }
        }

        /// <summary>
        /// For a known thumbnail exactly one chart ends up Visible. For any other rectangle all of
        /// them are collapsed.
        /// </summary>
        private void ActivateChart(Rectangle rect)
        {
            ChartRailOccupancy.Visibility = rect == _thumbnailOccupancyProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNc.Visibility = rect == _thumbnailNcProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNcp.Visibility = rect == _thumbnailNcpProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsc.Visibility = rect == _thumbnailNscProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVc.Visibility = rect == _thumbnailVcProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVcp.Visibility = rect == _thumbnailVcpProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVsc.Visibility = rect == _thumbnailVscProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNc_Vcp_Interaction.Visibility = rect == _thumbnailNc_Vcp_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNc_Vc_Interaction.Visibility = rect == _thumbnailNc_Vc_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNsc_Vsc_Interaction.Visibility = rect == _thumbnailNsc_Vsc_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVc90.Visibility = rect == _thumbnailVc90Proof ? Visibility.Visible : Visibility.Collapsed;
            ChartNc_Vc90_Interaction.Visibility = rect == _thumbnailNc_Vc90_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartNfia.Visibility = rect == _thumbnailNfiaProof ? Visibility.Visible : Visibility.Collapsed;
            ChartVfia.Visibility = rect == _thumbnailVfiaProof ? Visibility.Visible : Visibility.Collapsed;
            ChartN_V_fia_Interaction.Visibility = rect == _thumbnailN_V_fia_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            ChartDeltaN.Visibility = rect == _thumbnailDeltaNProof ? Visibility.Visible : Visibility.Collapsed;
            ChartSupplementaryReinforcement.Visibility = rect == _thumbnailSupplementaryReinforcementProof ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Fades the panel out over 0.45 s while shrinking both width and height to 0 over 0.5 s,
        /// so the fade ends before the shrink does. The shrink's Completed handler starts the
        /// thumbnail's return.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Opacity is set to 1 first because the fade has no From value and starts from the
            // current opacity.
            _fullSizeBorder.Opacity = 1;
            var opacityAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            opacityAnimation.AccelerationRatio = 0.75;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

            var widthAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            widthAnimation.AccelerationRatio = 0.2;
            widthAnimation.Completed += zoomAnimation_Completed;

            // One animation drives both dimensions, so the panel shrinks to a point.
            _fullSizeBorder.BeginAnimation(WidthProperty, widthAnimation);
            _fullSizeBorder.BeginAnimation(HeightProperty, widthAnimation);

            foreach (UIElement element in _layoutGrid.Children)
            {
                // Exact type tests. Rectangles and Images go back to 0.7 and everything else to
                // full opacity; the children stay disabled until the shrink completes.
                if (element.GetType() == typeof(Rectangle) || element.GetType() == typeof(Image))
                    element.Opacity = 0.7;
                else
                    element.Opacity = 1;
            }
        }

        /// <summary>
        /// Runs when the thumbnail's slide ends. It starts the panel from transparent and animates
        /// it in while it grows to the size stored on the click.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            // Set to 0 because the fade-in has no From value and starts from the current opacity.
            _fullSizeBorder.Opacity = 0;
            var opacityAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            opacityAnimation.AccelerationRatio = 0.9;
            _fullSizeBorder.BeginAnimation(OpacityProperty, opacityAnimation);

            var moveAnimation = new DoubleAnimation(_fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            // A DecelerationRatio of 1.0 makes the growth fast at first and slow at the end.
            moveAnimation.DecelerationRatio = 1.0;
            _fullSizeBorder.BeginAnimation(WidthProperty, moveAnimation);

            moveAnimation.To = _fullSizeBorderHeight;
            _fullSizeBorder.BeginAnimation(HeightProperty, moveAnimation);
        }

        /// <summary>
        /// Runs when the panel has shrunk. It relies on _thumbnail and the two points stored by the
        /// last _thumbnail_MouseDown.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (UIElement element in _layoutGrid.Children)
            {
                element.IsEnabled = true;
            }

            // A new transform drops the held end value of the earlier slide, and the animation
            // below sets the start offset again explicitly.
            var translation = new TranslateTransform();
            _thumbnail.RenderTransform = translation;

            // Animates from the same offset used on the way out back to 0, returning the thumbnail
            // to its place in the grid. With the earlier example it goes from -170 to 0 in X and
            // from -120 to 0 in Y.
            var returnAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0d, new Duration(TimeSpan.FromSeconds(0.5)));
            returnAnimation.DecelerationRatio = 1.0;
            translation.BeginAnimation(TranslateTransform.XProperty, returnAnimation);

            // Only From changes; To stays 0 for the Y slide.
            returnAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            translation.BeginAnimation(TranslateTransform.YProperty, returnAnimation);
        }

        /// <summary>
        /// Thumbnails are captured once, when the page loads, which is after the charts exist and
        /// can be laid out.
        /// </summary>
        private void InputControlBase_Loaded_1(object sender, RoutedEventArgs e)
        {
            CreateChartThumbnails();
        }
    }
}
