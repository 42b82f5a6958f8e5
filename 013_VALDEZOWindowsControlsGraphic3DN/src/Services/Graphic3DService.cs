using System;
using System.ComponentModel;
using System.Drawing;
using SellaVia.Common;
using VALDEZO.Contracts;
using FentaVan.Extensions;
using FentaVan.Extensions.Windows;
using System.Windows;
using System.Windows.Interop;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using devDept.Eyeshot;
using VALDEZO.Windows.Controls.Graphic3D.New.Controller;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
using System.Threading;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Services
{
    /// <summary>
    /// Service that hands out off-screen image providers whose layouts mirror the main 3D view's
    /// renderer settings, contents and camera.
    /// </summary>
    class Graphic3DService : NotifyPropertyChanged, IGraphic3DService
    {
        /// <summary>
        /// Cached once so each View3D change notification reuses the same event args.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_view3DArgs = EventExtensions.CreatePropertyChangedArgs<Graphic3DService>(o => o.View3D);

        private System.ComponentModel.Design.IServiceContainer m_serviceContainer;
        private Func<Model> m_imageLayoutProvider;
        private bool m_allowImageProviderLayoutDispose;
        private UserControl m_view3D;

        public Graphic3DService()
        { }

        public string Name
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        public UserControl View3D
        {
            get
            {
                return m_view3D;
            }
            set
            {
                // Raises PropertyChanged only on an actual reference change.
                if (m_view3D != value)
                {
                    m_view3D = value;
                    firePropertyChanged(m_view3DArgs);
                }
            }
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Must run before CreateImageProvider, which reads View3D and the service container set
        /// here.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            m_serviceContainer = EnvironmentFactory.GetEnvironment(sender);
            View3D = m_serviceContainer.GetService<View3D>();

            m_imageLayoutProvider = this.CreateNewViewportLayout;
            // Design time default: each provider gets a fresh layout that it may dispose.
            m_allowImageProviderLayoutDispose = true;

            // On the run-time VisualAppletStudio uses an empty viewport to create images. 
            // This because the application start faster, if the rendertype has been changed. 
            // On the other hand it causes some problems, whenever the layout gets disposed (after having saved an image)
            // In this case the application makes a complete crash, if it remains active. So on the run-time we use the
            // same layout over and over again and prevent it from beeing disposed.
            if (sender.CurrentRuntime == ApplicationRuntime.Runtime)
            {
                // Nur im Runtime Modus
                var imageLayout = m_serviceContainer.GetService<ILayoutProvider>().Layout;
                // The layout takes the main window's handle as its owner; before a main window exists
                // (services load first, and a headless run has none) the handle is zero.
                var windowsHandle = Application.Current.MainWindow == null ? IntPtr.Zero : new WindowInteropHelper(Application.Current.MainWindow).Handle;
                imageLayout.windowHandle = windowsHandle;
                imageLayout.CreateControl();
                // Reflections, silhouettes and shadows are turned off for image output.
                imageLayout.Rendered.PlanarReflections = false;
                imageLayout.Rendered.SilhouettesDrawingMode = silhouettesDrawingType.None;
                imageLayout.Rendered.ShadowMode = devDept.Graphics.shadowType.None;
                imageLayout.Invalidate();

                // Runtime: every provider receives this same layout instance, so it must never be
                // disposed.
                m_imageLayoutProvider = () =>
                {
                    return imageLayout;
                };

                m_allowImageProviderLayoutDispose = false;
            }


        }

        #region IGraphic3DService Members

        /// <summary>
        /// May block the calling thread for up to 500 ms at a time while the main layout is busy.
        /// </summary>
        public IImageProvider3D CreateImageProvider()
        {
            // to be safe, we wait until the main view3D layout is ready for regeneration
            this.blockThreadWhileLayoutBusy();

            // Deferred so the position is read when the provider asks for it; yields null when no
            // container or view controller is available.
            Func<IPosition> positionProviderCallback = () =>
            {
                if (m_serviceContainer != null)
                {
                    var viewController = m_serviceContainer.GetService<VALDEZO.Contracts.IViewController>();
                    if (viewController != null)
                    {
                        return (IPosition)viewController.Model;
                    }
                }
                return null;
            };

            // Calling this method asynchronously leads to wrong display structures. It stops immediatly
            // hwploaddisplayinfo, because layout is busy
            IImageProvider3D provider = null;
            // Runs synchronously on the View3D dispatcher, because the layout has to be created on
            // the UI thread.
            View3D.Dispatcher.Invoke(() => provider = new ImageProvider3D()
            {
                Layout = m_imageLayoutProvider.Invoke(),
                AllowLayoutDispose = m_allowImageProviderLayoutDispose,
                PositionProviderCallback = positionProviderCallback
            });

            return provider;
        }

        #endregion

        /// <summary>
        /// Marshals layout creation onto the View3D thread when called from another thread.
        /// </summary>
        private Model CreateNewViewportLayout()
        {
            Model layout = null;
            if (View3D.CheckAccess())
            {
                layout = createNewViewportLayout();
            }
            else
            {
                View3D.Dispatcher.Invoke(() => layout = createNewViewportLayout());
            }
            return layout;
        }

        /// <summary>
        /// Order matters: renderer and Direct3D level are set before CreateControl, and content and
        /// camera are copied only after the control exists.
        /// </summary>
        private Model createNewViewportLayout()
        {
            // Create a new viewport layout
            View3DViewportLayout layout = new View3DViewportLayout();

            // use the renderer selected by the user (main renderer) instead of the default BOP
            this.SetRendererType(layout);

            // clear the behaviors from the layout
            Interaction.GetBehaviors(layout).Clear();
            var windowsHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            layout.windowHandle = windowsHandle;
            layout.CreateControl();

            layout.Rendered.PlanarReflections = false;
            layout.Rendered.SilhouettesDrawingMode = silhouettesDrawingType.None;
            layout.Rendered.ShadowMode = devDept.Graphics.shadowType.None;

            // Assumes View3D implements ILayoutProvider; otherwise the cast throws.
            var originalLayout = ((ILayoutProvider)View3D).Layout;
            // wait until original layout is generated
            originalLayout.Dispatcher.BlockWhile(() => originalLayout.IsBusy);
            // Copy the viewport layout of the main viewport
            originalLayout.CopyTo(layout, false);
            // Get the current camera location and apply it to the new viewport
            // otherwise the camera is reset to default position
            Camera cam;
            // CopyTo does not carry the camera, so without this the new layout shows the default
            // view.
            originalLayout.SaveView(out cam);
            layout.RestoreView(cam);

            return layout;
        }

        /// <summary>
        /// Picks the print renderer from the options; any other value falls back according to
        /// screen DPI.
        /// </summary>
        private void SetRendererType(View3DViewportLayout layout)
        {
            var optionService = m_serviceContainer.GetService<IOptionService>();

            // Adjust Direct3D level 
            layout.AskForDirect3DLevel9_3 = optionService.Options3D.AskForDirect3DLevel9_3.Value;

            var rendererTypePrint = (rendererType)optionService.Options3D.RendererTypeForPrint.Value;
            switch (rendererTypePrint)
            {
                case rendererType.OpenGL:
                    layout.Renderer = rendererType.OpenGL;
                    break;
                case rendererType.Direct3D:
                    layout.Renderer = rendererType.Direct3D;
                    break;
                case rendererType.Native:
                    layout.Renderer = rendererType.Native;
                    break;
                default:
                    {
                        // A temporary WinForms control is used only to read the screen DPI.
                        using (var c = new System.Windows.Forms.Control())
                        using (Graphics graphics = c.CreateGraphics())
                        {
                            // 96 DPI means 100 % scaling; the extra 0.1 margin absorbs rounding,
                            // so any larger scaling switches to OpenGL.
                            if (graphics.DpiX > 96.1)
                            {
                                // DirectX can't handle DPI scaling in version < 12.1 which leads to a fatal exception and # 59864
                                layout.Renderer = rendererType.OpenGL;
                            }
                            else
                            {

                                layout.Renderer = rendererType.Native;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Polls every 500 ms with no timeout, so it waits for as long as the main layout stays
        /// busy.
        /// </summary>
        private void blockThreadWhileLayoutBusy()
        {

            // Blocking the current thread as long as the viewport is generating
            Model layout = null;
            if (View3D.Dispatcher.CheckAccess())
            {
                layout = ((ILayoutProvider)View3D).Layout;
            }
            else
            {
                View3D.Dispatcher.Invoke(() => layout = ((ILayoutProvider)View3D).Layout);
            }


            // IsBusy is read from this thread, not through the dispatcher.
            while (layout.IsBusy)
            {
                Thread.Sleep(500);
            }
        }

    }
}
