/*
 * Produces System.Drawing images of an Eyeshot model by rendering it offscreen at a requested
 * size, offering three views of the scene through the IImageProvider3D contract. Each public
 * method runs synchronously on the model's dispatcher, sets which layers and labels are visible,
 * and calls RenderToBitmap. Afterwards each leaves every layer on except Labeltext. RenderToBitmap
 * saves the camera and size, zooms to fit, forces a redraw, and captures, retrying up to three
 * times while the sampled result is black; it then restores the view. Layout and
 * PositionProviderCallback must be set before any image is requested.
 */
using System;
using System.Linq;
using System.Drawing;
using Size = System.Drawing.Size;
using System.Windows;
using FentaVan.Extensions.Windows;
using System.Threading;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controller
{
    internal class ImageProvider3D
        : Contracts.IImageProvider3D
    {
        public ImageProvider3D()
        {

        }


        #region member

        /// <summary>
        /// The model every method renders from. It must be set before use, since no method checks
        /// it for null.
        /// </summary>
        internal devDept.Eyeshot.Model Layout { get; set; }

        /// <summary>
        /// When true, Dispose also disposes Layout; otherwise Layout is left to its owner.
        /// </summary>
        internal bool AllowLayoutDispose { get; set; }

        #endregion

        #region fields


        #endregion

        #region private members

        /// <summary>
        /// Invoked at the start of each render that has a render context; its return value is not
        /// used. It must be non-null by then.
        /// </summary>
        internal Func<Contracts.IPosition> PositionProviderCallback { get; set; }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Makes Dispose run its work once; later calls, and the finalizer after Dispose, do
        /// nothing.
        /// </summary>
        bool m_isDisposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (m_isDisposed == false)
            {
                if (AllowLayoutDispose)
                {
                    // On the layout's own thread the model is disposed at once. From another
                    // thread BeginInvoke queues the disposal and returns without waiting, so
                    // Layout may still be alive when Dispose returns.
                    if (Layout.CheckAccess())
                    {
                        Layout.Dispose();
                    }
                    else
                    {
                        Layout.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Layout.Dispose();
                        }));
                    }
                }

                m_isDisposed = true;
            }
        }

        ~ImageProvider3D()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion

        #region IProvideImage

        public Image GetGraphicAsImage(Size size)
        {
            Image img = null;

            // Dispatcher.Invoke blocks the caller until the image is rendered; called from the
            // layout's thread it runs inline.
            Layout.Dispatcher.Invoke(new Action(() =>
            {
                Layout.Layers.TurnAllOn();

                // The Labeltext layer is excluded from the captured image.
                Layout.Layers.TurnOff("Labeltext");
                
                img = RenderToBitmap(Layout, size);
            }));

            return img;
        }


        public Image GetGraphicFromBracketAsImage(Size size, int bracketNumber)
        {
            Image img = null;

            Layout.Dispatcher.Invoke(new Action(() =>
            {
                Layout.Layers.TurnAllOff();

                // Only the layer for the requested bracket is shown: a bracketNumber of 3 turns on
                // "Bracket_3".
                Layout.Layers.TurnOn($"Bracket_{bracketNumber}");

                img = RenderToBitmap(Layout, size);

                // Visibility is restored to the shared default, every layer on except Labeltext,
                // whatever it was before the call.
                Layout.Layers.TurnAllOn();

                Layout.Layers.TurnOff("Labeltext");
            }));


            return img;
        }


        public Image GetGraphicFromSlabAndRailAsImage(Size size)
        {
            Image img = null;

            Layout.Dispatcher.Invoke(new Action(() =>
            {
                Layout.Layers.TurnAllOn();

                Layout.Layers.TurnOff("Labeltext");

                // Hides every layer whose name contains "Bracket_", such as "Bracket_12", so only
                // the remaining layers are captured.
                for (int i = 0; i < Layout.Layers.Count; i++)
                {
                    if (Layout.Layers[i].Name.Contains("Bracket_"))
                    {
                        Layout.Layers[i].Visible = false;
                    }
                }

                // All labels are hidden for the capture and all are made visible afterwards,
                // including any that were hidden before this call.
                for (int i = 0; i < Layout.Labels.Count; i++)
                {
                    Layout.Labels[i].Visible = false;
                }


                img = RenderToBitmap(Layout, size);

                Layout.Layers.TurnAllOn();


                Layout.Layers.TurnOff("Labeltext");

                for (int i = 0; i < Layout.Labels.Count; i++)
                {
                    Layout.Labels[i].Visible = true;
                }
            }));


            return img;
        }

        #endregion

        #region eyeshotmethods

        private static void FlushDispatcher()
        {
            // Posts a Background-priority callback that ends a nested frame, then runs the message
            // loop in that frame. Queued work at higher priority, such as layout and render, is
            // processed before PushFrame returns. It uses the calling thread's dispatcher, which
            // is the layout's thread here.
            var frame = new System.Windows.Threading.DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new System.Windows.Threading.DispatcherOperationCallback(f =>
                {
                    ((System.Windows.Threading.DispatcherFrame)f).Continue = false;
                    return null;
                }),
                frame);
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }


        private static bool IsBitmapBlack(System.Drawing.Bitmap bmp)
        {
            // A null bitmap, or one with a side of one pixel or less, counts as black; so the 1x1
            // bitmap returned by RenderToBitmap counts as black.
            if (bmp == null || bmp.Width <= 1 || bmp.Height <= 1) return true;
            // Sample a small grid of pixels across the image.
            int sampleStepX = Math.Max(1, bmp.Width / 5);
            // The sampling grid is about 5 by 5 and skips the outer edge. Example: for 500x300 the
            // steps are 100 and 60, so x takes 100, 200, 300, 400 and y takes 60, 120, 180, 240,
            // giving 16 samples. Any sampled channel above 10 marks the image as not black.
            int sampleStepY = Math.Max(1, bmp.Height / 5);
            for (int x = sampleStepX; x < bmp.Width - 1; x += sampleStepX)
            {
                for (int y = sampleStepY; y < bmp.Height - 1; y += sampleStepY)
                {
                    var c = bmp.GetPixel(x, y);
                    // Treat near-black (allow a little tolerance for antialias/halo) as black.
                    if (c.R > 10 || c.G > 10 || c.B > 10) return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Renders the given viewport layout offscreen into a bitmap of the given size.
        /// </summary>
        /// <param name="viewportLayout"></param>
        private Bitmap RenderToBitmap(devDept.Eyeshot.Model viewportLayout, Size size, Action<devDept.Eyeshot.Model> setView = null)
        {
            // Without a render context nothing can be drawn, so a 1x1 bitmap is returned and the
            // view, size and icon are left untouched.
            if (viewportLayout.renderContext == null)
            {
                return new Bitmap(1, 1);
            }

            PositionProviderCallback();

            // taking into account the current DPI (might differ from 96 and 1 respectively)
            var source = PresentationSource.FromVisual(viewportLayout);
            double dpiX = 1;
            double dpiY = 1;
            if (source != null)
            {
                dpiX = source.CompositionTarget.TransformToDevice.M11;
                dpiY = source.CompositionTarget.TransformToDevice.M22;
            }


            // preparing for rendering of the offsceen drawing
            viewportLayout.Dispatcher.BlockWhile(() => viewportLayout.IsBusy);
            // Passes the IsBusy check to the dispatcher extension BlockWhile, then saves the
            // camera so the zoom-fit below can be undone.
            viewportLayout.SaveView(out devDept.Eyeshot.Camera cam);

            var prevSize = viewportLayout.Size;

            // Hide the Eyeshot coordinate system icon during offline render.
            devDept.Eyeshot.CoordinateSystemIcon csIcon = viewportLayout.GetCoordinateSystemIcon();
            // The icon is made visible again afterwards, even if it was hidden before this call.
            if (csIcon != null)
            {
                csIcon.Visible = false;
            }

            // The model is resized to the requested image size before ZoomFit, so the fit is
            // computed for the output dimensions.
            viewportLayout.Size = size;

            // Center / fit the scene before rendering.
            viewportLayout.ZoomFit();

            // Force a full redraw BEFORE capturing — otherwise RenderToBitmap
            // reads the screen buffer which may still contain the previous frame
            // (or be mid-draw), resulting in a blank/black image.
            viewportLayout.Invalidate();
            FlushDispatcher();

            Bitmap bmp = null;
            // Up to three captures are taken. Before the second the thread sleeps 150 ms and
            // before the third 300 ms, each time followed by a fresh redraw; this blocks the
            // layout's thread.
            for (int attempt = 0; attempt < 3; attempt++)
            {
                if (attempt > 0)
                {
                    // Let the render target settle (D3D swap-chain present latency).
                    System.Threading.Thread.Sleep(attempt * 150);
                    viewportLayout.Invalidate();
                    FlushDispatcher();
                }
                bmp = viewportLayout.RenderToBitmap(size, false, true);
                // A non-black capture ends the loop. A black one is disposed before retrying,
                // except on the last attempt, where it is returned as is.
                if (!IsBitmapBlack(bmp)) break;
                // Try again if it came back black.
                if (attempt < 2) bmp.Dispose();
            }


            // restoring the layout current settings
            {
                // Restoring the camera and size puts the on-screen view back as it was.
                viewportLayout.RestoreView(cam);
                if (csIcon != null)
                {
                    csIcon.Visible = true;
                }
                // The layout is returned to prevSize after rendering.
                viewportLayout.Size = prevSize;
                viewportLayout.Invalidate();
            }

            // The caller owns the returned bitmap and is responsible for disposing it.
            return bmp;
        }
        #endregion
    }
}
