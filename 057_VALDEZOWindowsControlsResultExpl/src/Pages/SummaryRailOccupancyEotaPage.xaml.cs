/*
 * Shows fifteen result charts as small thumbnail rectangles and opens any one of them in a large
 * border on click. When the page loads, each chart is rendered once into a 400x400 bitmap and used
 * as its thumbnail's fill. A click shows only the matching chart and its header, slides the
 * thumbnail onto the border's top-left corner, then fades and grows the border to nearly the page
 * size. Close shrinks and fades the border, then slides the same thumbnail back. The click handler
 * stores the clicked rectangle, its positions and the target size, and the two animation-completed
 * handlers that follow in the chain read them.
 */
using SellaVia.Contact;
using VALDEZO.ViewModel.ResultExplorer;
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

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for SummaryRailOccupancyEotaPage.xaml
    /// </summary>
    public partial class SummaryRailOccupancyEotaPage : InputControlBase<SummaryRailOccupancyEotaViewModel>
    {
        /// <summary>
        /// Centre of the clicked thumbnail in _rootGrid coordinates, taken at click time and reused
        /// to slide it back when the border closes.
        /// </summary>
        private System.Windows.Point _thumbnailMid;
        /// <summary>
        /// Despite its name, this is the top-left corner (point 0,0) of _fullSizeBorder in
        /// _rootGrid coordinates, not its centre; the thumbnail's centre is moved onto this point.
        /// </summary>
        private System.Windows.Point _rootMid;
        /// <summary>
        /// The last clicked thumbnail; zoomAnimation_Completed moves this same rectangle back, so
        /// it must be set by a click before a close.
        /// </summary>
        private Rectangle _thumbnail;
        /// <summary>
        /// Target size of the open border, computed on click as the page's actual size minus 60 in
        /// each direction.
        /// </summary>
        private double _fullSizeBorderWidth;
        private double _fullSizeBorderHeight;

        /// <summary>
        /// Both axis texts are read from ViewModel on every access, so ViewModel must be set before
        /// they are evaluated.
        /// </summary>
        public string XAxisDescription => this.ViewModel.XAxisDescription;
        public string YAxisDescription => this.ViewModel.YAxisDescription;

        /// <summary>
        /// Returns red for a null list. If the highest Occupancy is below 1, it returns one solid
        /// colour. Otherwise it builds a bottom-to-top gradient with a hard edge at 1/max. Because
        /// the two stops share the same offset, there is no blend between them. Example: max 2
        /// gives offset 0.5, so the lower half is the first colour and the upper half is red. Max
        /// exactly 1 gives offset 1, so the whole fill stays the first colour. A division by zero
        /// cannot occur, because max is at least 1 whenever the gradient branch is reached.
        /// </summary>
        private Brush GetBrush(List<RailOccupancyDataViewModel> data)
        {
            if (data == null) { return Brushes.Red; }

            var max = data.Max(p => p.Occupancy);

            // This is the same colour as the gradient's lower stop, so values under 1 look the
            // same whether or not a gradient is built.
            if (max < 1) { return (Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#3F9ACD32"); }

            var offset = 1 / max;

            return new LinearGradientBrush()
            {
                StartPoint = new System.Windows.Point(0.5, 1),
                EndPoint = new System.Windows.Point(0.5, 0),
                GradientStops =
                {
                new GradientStop((Color)ColorConverter.ConvertFromString("#3F9ACD32"), offset),
                new GradientStop(Colors.Red, offset),
                new GradientStop(Colors.Red, 1)
                }
            };
        }

        /// <summary>
        /// Takes a snapshot of every chart and turns it into its thumbnail. Each region follows the
        /// same pattern for a different chart and thumbnail pair. The thumbnails are static images,
        /// so later changes to a chart's data show in the full-size chart but not in its thumbnail
        /// until this runs again.
        /// </summary>
        private void CreateChartThumbnails()
        {

            #region Occupancy

            // The bitmap is 400 by 400 pixels at 96 DPI. At that DPI one device-independent unit
            // equals one pixel, so it matches the 400x400 layout size given to the chart.
            RenderTargetBitmap renderBitmapOccupancy = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            // Arranging and updating the layout first gives the chart a laid-out size of 400x400
            // for Render to draw. Rendering reads the visual's current layout, and the chart may
            // be collapsed or not yet measured.
            this.ChartRailOccupancy.Arrange(new Rect(new Size(400, 400)));
            this.ChartRailOccupancy.UpdateLayout();

            renderBitmapOccupancy.Render(this.ChartRailOccupancy);
            // The bitmap is wrapped in an ImageBrush so it can be used as a rectangle's Fill. The
            // thumbnail then scales the image to its own size.
            ImageBrush brushOccupancy = new ImageBrush(renderBitmapOccupancy);
            this._thumbnailOccupancyProof.Fill = brushOccupancy;

            #endregion

            #region Nc

            RenderTargetBitmap renderBitmapNc = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNc.Arrange(new Rect(new Size(400, 400)));
            this.ChartNc.UpdateLayout();

            renderBitmapNc.Render(this.ChartNc);
            ImageBrush brushNc = new ImageBrush(renderBitmapNc);
            this._thumbnailNcProof.Fill = brushNc;

            #endregion

            #region Ncp

            RenderTargetBitmap renderBitmapNcp = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNcp.Arrange(new Rect(new Size(400, 400)));
            this.ChartNcp.UpdateLayout();

            renderBitmapNcp.Render(this.ChartNcp);
            ImageBrush brushNcp = new ImageBrush(renderBitmapNcp);
            this._thumbnailNcpProof.Fill = brushNcp;

            #endregion

            #region Nsa

            RenderTargetBitmap renderBitmapNsa = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNsa.Arrange(new Rect(new Size(400, 400)));
            this.ChartNsa.UpdateLayout();

            renderBitmapNsa.Render(this.ChartNsa);
            ImageBrush brushNsa = new ImageBrush(renderBitmapNsa);
            this._thumbnailNsaProof.Fill = brushNsa;

            #endregion

            #region Nsc

            RenderTargetBitmap renderBitmapNsc = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNsc.Arrange(new Rect(new Size(400, 400)));
            this.ChartNsc.UpdateLayout();

            renderBitmapNsc.Render(this.ChartNsc);
            ImageBrush brushNsc = new ImageBrush(renderBitmapNsc);
            this._thumbnailNscProof.Fill = brushNsc;

            #endregion

            #region Nsp

            RenderTargetBitmap renderBitmapNsp = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNsp.Arrange(new Rect(new Size(400, 400)));
            this.ChartNsp.UpdateLayout();

            renderBitmapNsp.Render(this.ChartNsp);
            ImageBrush brushNsp = new ImageBrush(renderBitmapNsp);
            this._thumbnailNspProof.Fill = brushNsp;

            #endregion

            #region Ncb

            RenderTargetBitmap renderBitmapNcb = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNcb.Arrange(new Rect(new Size(400, 400)));
            this.ChartNcb.UpdateLayout();

            renderBitmapNcb.Render(this.ChartNcb);
            ImageBrush brushNcb = new ImageBrush(renderBitmapNcb);
            this._thumbnailNcbProof.Fill = brushNcb;

            #endregion

            #region Vc

            RenderTargetBitmap renderBitmapVc = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartVc.Arrange(new Rect(new Size(400, 400)));
            this.ChartVc.UpdateLayout();

            renderBitmapVc.Render(this.ChartVc);
            ImageBrush brushVc = new ImageBrush(renderBitmapVc);
            this._thumbnailVcProof.Fill = brushVc;

            #endregion

            #region Vcp

            RenderTargetBitmap renderBitmapVcp = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartVcp.Arrange(new Rect(new Size(400, 400)));
            this.ChartVcp.UpdateLayout();

            renderBitmapVcp.Render(this.ChartVcp);
            ImageBrush brushVcp = new ImageBrush(renderBitmapVcp);
            this._thumbnailVcpProof.Fill = brushVcp;

            #endregion

            #region Vsa

            RenderTargetBitmap renderBitmapVsa = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartVsa.Arrange(new Rect(new Size(400, 400)));
            this.ChartVsa.UpdateLayout();

            renderBitmapVsa.Render(this.ChartVsa);
            ImageBrush brushVsa = new ImageBrush(renderBitmapVsa);
            this._thumbnailVsaProof.Fill = brushVsa;

            #endregion

            #region Vsc

            RenderTargetBitmap renderBitmapVsc = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartVsc.Arrange(new Rect(new Size(400, 400)));
            this.ChartVsc.UpdateLayout();

            renderBitmapVsc.Render(this.ChartVsc);
            ImageBrush brushVsc = new ImageBrush(renderBitmapVsc);
            this._thumbnailVscProof.Fill = brushVsc;

            #endregion

            #region Nc_p_sp_Vc_cp_Interaction

            RenderTargetBitmap renderBitmapNc_p_sp_Vc_cp_Interaction = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNc_p_sp_Vc_cp_Interaction.Arrange(new Rect(new Size(400, 400)));
            this.ChartNc_p_sp_Vc_cp_Interaction.UpdateLayout();

            renderBitmapNc_p_sp_Vc_cp_Interaction.Render(this.ChartNc_p_sp_Vc_cp_Interaction);
            ImageBrush brushNc_p_sp_Vc_cp_Interaction = new ImageBrush(renderBitmapNc_p_sp_Vc_cp_Interaction);
            this._thumbnailNc_p_sp_Vc_cp_InteractionProof.Fill = brushNc_p_sp_Vc_cp_Interaction;

            #endregion

            #region Nsc_Vsc_Interaction

            // This region's thumbnail is matched in SetChartHeader to the
            // Nsac_Vsac_InteractionProofDescription text.
            RenderTargetBitmap renderBitmapNsc_Vsc_Interaction = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartNsc_Vsc_Interaction.Arrange(new Rect(new Size(400, 400)));
            this.ChartNsc_Vsc_Interaction.UpdateLayout();

            renderBitmapNsc_Vsc_Interaction.Render(this.ChartNsc_Vsc_Interaction);
            ImageBrush brushNsc_Vsc_Interaction = new ImageBrush(renderBitmapNsc_Vsc_Interaction);
            this._thumbnailNsc_Vsc_InteractionProof.Fill = brushNsc_Vsc_Interaction;

            #endregion

            #region Vc90

            RenderTargetBitmap renderBitmapVc90 = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartVc90.Arrange(new Rect(new Size(400, 400)));
            this.ChartVc90.UpdateLayout();

            renderBitmapVc90.Render(this.ChartVc90);
            ImageBrush brushVc90 = new ImageBrush(renderBitmapVc90);
            this._thumbnailVc90Proof.Fill = brushVc90;

            #endregion

            #region SupplementaryReinforcement

            RenderTargetBitmap renderBitmapSupplementaryReinforcement = new RenderTargetBitmap(400, 400, 96, 96, PixelFormats.Default);

            this.ChartSupplementaryReinforcement.Arrange(new Rect(new Size(400, 400)));
            this.ChartSupplementaryReinforcement.UpdateLayout();

            renderBitmapSupplementaryReinforcement.Render(this.ChartSupplementaryReinforcement);
            ImageBrush brushSupplementaryReinforcement = new ImageBrush(renderBitmapSupplementaryReinforcement);
            this._thumbnailSupplementaryReinforcementProof.Fill = brushSupplementaryReinforcement;

            #endregion
        }

        /// <summary>
        /// Compares by reference against each thumbnail. Every test runs, but at most one can match
        /// because the fields hold different rectangles. If the rectangle matches none of them, the
        /// header keeps its previous text.
        /// </summary>
        private void SetChartHeader(Rectangle rect)
        {
            if (rect == this._thumbnailOccupancyProof) this._chartHeader.Text = this.ViewModel.OccupancyProofDescription;
            if (rect == this._thumbnailNcProof) this._chartHeader.Text = this.ViewModel.NcProofDescription;
            if (rect == this._thumbnailNcpProof) this._chartHeader.Text = this.ViewModel.NcpProofDescription;
            if (rect == this._thumbnailNsaProof) this._chartHeader.Text = this.ViewModel.NsaProofDescription;
            if (rect == this._thumbnailNscProof) this._chartHeader.Text = this.ViewModel.NscProofDescription;
            if (rect == this._thumbnailNspProof) this._chartHeader.Text = this.ViewModel.NspProofDescription;
            if (rect == this._thumbnailNcbProof) this._chartHeader.Text = this.ViewModel.NcbProofDescription;
            if (rect == this._thumbnailVcProof) this._chartHeader.Text = this.ViewModel.VcProofDescription;
            if (rect == this._thumbnailVcpProof) this._chartHeader.Text = this.ViewModel.VcpProofDescription;
            if (rect == this._thumbnailVsaProof) this._chartHeader.Text = this.ViewModel.VsaProofDescription;
            if (rect == this._thumbnailVscProof) this._chartHeader.Text = this.ViewModel.VscProofDescription;
            if (rect == this._thumbnailNc_p_sp_Vc_cp_InteractionProof) this._chartHeader.Text = this.ViewModel.Nc_p_sp_Vc_cp_InteractionProofDescription;
            if (rect == this._thumbnailNsc_Vsc_InteractionProof) this._chartHeader.Text = this.ViewModel.Nsac_Vsac_InteractionProofDescription;
            if (rect == this._thumbnailVc90Proof) this._chartHeader.Text = this.ViewModel.Vc90ProofDescription;
            if (rect == this._thumbnailSupplementaryReinforcementProof) this._chartHeader.Text = this.ViewModel.SupplementaryReinforcementProofDescription;
        }

        /// <summary>
        /// The type check uses exact type equality, so a class derived from Rectangle is ignored as
        /// well as any other sender.
        /// </summary>
        private void _thumbnail_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!sender.GetType().Equals(typeof(System.Windows.Shapes.Rectangle))) return;
            _thumbnail = (Rectangle)sender;



            // The right chart is made visible and its header set before the animation starts, so
            // the border shows the correct content as soon as it fades in.
            ActivateChart(_thumbnail);
            SetChartHeader(_thumbnail);

            _fullSizeBorderWidth = this.ActualWidth - 60;
            _fullSizeBorderHeight = this.ActualHeight - 60;

            // Example: with the border's corner at (100,50) and the thumbnail centre at (400,300),
            // the thumbnail is moved by (-300,-250). The thumbnail's centre uses its explicit
            // Width and Height.
            _rootMid = this._fullSizeBorder.TranslatePoint(new System.Windows.Point(0, 0), _rootGrid);
            _thumbnailMid = this._thumbnail.TranslatePoint(new System.Windows.Point(this._thumbnail.Width / 2, this._thumbnail.Height / 2), _rootGrid);

            // A new TranslateTransform is created on every click, replacing any transform left
            // from a previous open and close.
            var translate = new TranslateTransform();
            this._thumbnail.RenderTransform = translate;

            // One animation object drives both axes. BeginAnimation works from a frozen copy of
            // the timeline, so changing To for Y afterwards does not change the X animation that
            // is already running. AccelerationRatio 0.6 makes the first 60% of the 0.3-second move
            // speed up. Completed continues the sequence in moveAnimation_Completed.
            var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, new Duration(TimeSpan.FromSeconds(0.3)));
            moveAnimation.Completed += new EventHandler(moveAnimation_Completed);
            moveAnimation.AccelerationRatio = 0.6;

            translate.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            moveAnimation.To = _rootMid.Y - _thumbnailMid.Y;
            translate.BeginAnimation(TranslateTransform.YProperty, moveAnimation);

            // Every child of _layoutGrid, including the other thumbnails, is disabled and dimmed.
            // This stops a second click from starting another open while one is shown. The
            // children stay disabled until the close zoom completes.
            foreach (var item in _layoutGrid.Children)
            {
                (item as UIElement).IsEnabled = false;

                (item as UIElement).Opacity = 0.2;
            }
        }

        /// <summary>
        /// Shows exactly the chart that matches rect and collapses the other fourteen. A rectangle
        /// that matches none collapses all of them.
        /// </summary>
        private void ActivateChart(Rectangle rect)
        {
            this.ChartRailOccupancy.Visibility = rect == this._thumbnailOccupancyProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNc.Visibility = rect == this._thumbnailNcProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNcp.Visibility = rect == this._thumbnailNcpProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNsa.Visibility = rect == this._thumbnailNsaProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNsc.Visibility = rect == this._thumbnailNscProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNsp.Visibility = rect == this._thumbnailNspProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNcb.Visibility = rect == this._thumbnailNcbProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartVc.Visibility = rect == this._thumbnailVcProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartVcp.Visibility = rect == this._thumbnailVcpProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartVsa.Visibility = rect == this._thumbnailVsaProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartVsc.Visibility = rect == this._thumbnailVscProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNc_p_sp_Vc_cp_Interaction.Visibility = rect == this._thumbnailNc_p_sp_Vc_cp_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartNsc_Vsc_Interaction.Visibility = rect == this._thumbnailNsc_Vsc_InteractionProof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartVc90.Visibility = rect == this._thumbnailVc90Proof ? Visibility.Visible : Visibility.Collapsed;
            this.ChartSupplementaryReinforcement.Visibility = rect == this._thumbnailSupplementaryReinforcementProof ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Close runs the open sequence in reverse. The border fades to 0 over 0.45 s while its
        /// width and height shrink to 0 over 0.5 s. Only the zoom's completion triggers the slide
        /// back, so it starts after both have finished visually.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // The new opacity animation replaces the one from opening and starts from the
            // currently animated value. That value overrides the local value set here while the
            // animation holds it.
            this._fullSizeBorder.Opacity = 1;

            var FadeAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.45)));
            FadeAnimation.AccelerationRatio = 0.75;
            this._fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, FadeAnimation);

            var ZoomAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromSeconds(0.5)));
            ZoomAnimation.AccelerationRatio = 0.2;
            ZoomAnimation.Completed += new EventHandler(zoomAnimation_Completed);
            this._fullSizeBorder.BeginAnimation(WidthProperty, ZoomAnimation);
            this._fullSizeBorder.BeginAnimation(HeightProperty, ZoomAnimation);

            // Opacity is restored at once, 0.7 for rectangles and images (exact type match) and 1
            // for everything else. IsEnabled is left false until zoomAnimation_Completed, so the
            // thumbnails still cannot be clicked during the shrink.
            foreach (var item in _layoutGrid.Children)
            {
                if ((item as UIElement).GetType() == typeof(System.Windows.Shapes.Rectangle) || (item as UIElement).GetType() == typeof(System.Windows.Controls.Image))
                {
                    (item as UIElement).Opacity = 0.7;
                }
                else
                {
                    (item as UIElement).Opacity = 1;
                }
            }
        }
        /// <summary>
        /// Runs once the thumbnail has reached the border's corner. The thumbnail stays there,
        /// because its transform keeps the final translation until the border is closed. The border
        /// starts fully transparent and fades in over 0.5 s while growing to the size stored on
        /// click.
        /// </summary>
        private void moveAnimation_Completed(object sender, EventArgs e)
        {
            this._fullSizeBorder.Opacity = 0;

            var FadeAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromSeconds(0.5)));
            FadeAnimation.AccelerationRatio = 0.9;
            this._fullSizeBorder.BeginAnimation(UIElement.OpacityProperty, FadeAnimation);

            // Width and Height start from the border's current value, which is 0 after an earlier
            // close. DecelerationRatio 1 makes the whole growth slow down toward the end. Changing
            // To for the height after starting the width works because each started animation uses
            // its own frozen copy.
            var ZoomAnimation = new DoubleAnimation(this._fullSizeBorderWidth, new Duration(TimeSpan.FromSeconds(0.5)));
            ZoomAnimation.DecelerationRatio = 1;
            this._fullSizeBorder.BeginAnimation(WidthProperty, ZoomAnimation);

            ZoomAnimation.To = _fullSizeBorderHeight;
            this._fullSizeBorder.BeginAnimation(HeightProperty, ZoomAnimation);
        }
        /// <summary>
        /// Re-enables every child of _layoutGrid. It then slides the stored thumbnail from the
        /// offset computed on click back to its own place over 0.5 s.
        /// </summary>
        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            foreach (var item in _layoutGrid.Children)
            {
                (item as UIElement).IsEnabled = true;
            }

            // A fresh transform replaces the one holding the final offset from opening. The
            // explicit From values start it at that same offset, so the thumbnail does not jump
            // before moving back. The positions are the ones captured at click time and are not
            // recomputed if the page was resized while the border was open.
            var translate = new TranslateTransform();
            this._thumbnail.RenderTransform = translate;

            var moveAnimation = new DoubleAnimation(_rootMid.X - _thumbnailMid.X, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            moveAnimation.DecelerationRatio = 1;
            translate.BeginAnimation(TranslateTransform.XProperty, moveAnimation);
            moveAnimation.From = _rootMid.Y - _thumbnailMid.Y;
            translate.BeginAnimation(TranslateTransform.YProperty, moveAnimation);
        }

        /// <summary>
        /// The thumbnails are built on Loaded, when the charts are part of the live visual tree.
        /// This runs again each time the page raises Loaded.
        /// </summary>
        private void InputControlBase_Loaded_1(object sender, RoutedEventArgs e)
        {
            this.CreateChartThumbnails();
        }
    }
}
