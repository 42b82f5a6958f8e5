/*
 * Builds a per-control service container for a 3D view and registers a layout provider, a
 * Graphic3DViewModel (also as IRequestSource), a Graphic3DController and a BindingCollection in
 * it. The BindingCollection links the provider's Layout one-way to the controller's Layout. The
 * IApplicationService overload copies seven services into a fresh container and hands it to the
 * IServiceProvider overload. That overload creates a View3D whose renderer comes from the option
 * service. Registration order matters: the layout provider comes first, then the model, then the
 * controller, and the binding storage last, because it reads both the layout provider and the
 * controller back out of the container.
 */
using FentaVan.Bindings;
using FentaVan.Bindings.Storage;
using FentaVan.Extensions;
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Controller;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
using devDept.Eyeshot;
using devDept.Geometry;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
    /// <summary>
    ///     Erstellt ein <see cref="System.IServiceProvider" />, welches die Umgebung für ein
    ///     <see cref="VALDEZO.Windows.Controls.Graphic3D.Controls.Arena3D" />-Control verwaltet.
    /// </summary>
    internal static class EnvironmentFactory
    {
        #region with Arena3D

        /// <summary>
        ///     Erstellt ein <see cref="System.IServiceProvider" />, welches die Umgebung für ein
        ///     <see cref="VALDEZO.Windows.Controls.Graphic3D.Controls.Arena3D" />-Control verwaltet.
        /// </summary>
        /// <param name="layoutProvider">The layout provider.</param>
        /// <returns>Ein Tool-spezifischer <see cref="System.IServiceProvider" />.</returns>
        [Obsolete("Nur zum Aufruf in View3D")]
        public static IServiceProvider GetEnvironment(ILayoutProvider layoutProvider)
        {
            layoutProvider.ThrowIfNull(nameof(layoutProvider));

            // This container has no parent, so the layout provider, the model, the controller and
            // the binding storage registered below are the only services it can resolve.
            var provider = new ServiceContainer();
            provider.AddService(layoutProvider);

            var model = new Graphic3DViewModel(provider);
            provider.AddService(model);
            provider.AddService<IRequestSource>(model);

            provider.AddService(new Graphic3DController(provider));

            provider.AddService(CreateBindingStorage(provider));
            return provider;
        }

        /// <summary>
        ///     Erstellt ein <see cref="ServiceContainer" />, welches die Umgebung für ein
        ///     <see cref="VALDEZO.Windows.Controls.Graphic3D.Controls.Arena3D" />-Control verwaltet.
        /// </summary>
        /// <param name="serviceContainer">The applicationcontainer.</param>
        /// <returns>Ein Tool-spezifischer <see cref="IServiceContainer" />.</returns>
        public static IServiceContainer GetEnvironment(IApplicationService serviceContainer)
        {
            var provider = new ServiceContainer();

            provider.AddService(serviceContainer.GetService<IViewController>());
            provider.AddService(serviceContainer.GetService<IMeasurementService>());
            provider.AddService(serviceContainer.GetService<IRailSelection>());
            provider.AddService(serviceContainer.GetService<IBoltSelection>());
            provider.AddService(serviceContainer.GetService<IFocusService>());
            provider.AddService(serviceContainer.GetService<IDataBaseService>());
            provider.AddService(serviceContainer.GetService<IOptionService>());

            // The cast selects the IServiceProvider overload instead of calling this method again,
            // and the filled container becomes the parent of the container built there.
            return GetEnvironment((IServiceProvider)provider);
        }

        #endregion

        #region alle einzeln übergeben

        /// <summary>
        ///     Erstellt ein <see cref="System.IServiceProvider" />, welches die Umgebung für ein
        ///     <see cref="VALDEZO.Windows.Controls.Graphic3D.Controls.Arena3D" />-Control verwaltet.
        /// </summary>
        /// <param name="serviceProvider">The serviceprovider.</param>
        /// <returns>Ein Tool-spezifischer <see cref="ServiceContainer" />.</returns>
        public static IServiceContainer GetEnvironment(IServiceProvider serviceProvider)
        {
            // Passing serviceProvider as parent lets GetService fall back to it, which is how
            // IOptionService below is found even though this container does not register it.
            var provider = new ServiceContainer(serviceProvider);

            View3D layout = new View3D();

            {
                IOptionService service = provider.GetService<IOptionService>();
                layout.Layout.AskForDirect3DLevel9_3 = service.Options3D.AskForDirect3DLevel9_3.Value;

                // Any stored value other than the three named renderers falls through to default,
                // where the choice depends on the screen DPI.
                switch ((rendererType)service.Options3D.RendererType.Value)
                {
                    case rendererType.Native:
                        layout.Layout.Renderer = rendererType.Native;
                        break;
                    case rendererType.Direct3D:
                        layout.Layout.Renderer = rendererType.Direct3D;
                        break;
                    case rendererType.OpenGL:
                        layout.Layout.Renderer = rendererType.OpenGL;
                        break;
                    default:
                        // A throwaway control is created only to obtain a Graphics object for
                        // reading DpiX, and both are disposed right after.
                        using (Control firstDisplay = new Control())
                        using (Graphics firstGraphics = firstDisplay.CreateGraphics())
                        {
                            // At the standard 96 DPI the check fails and OpenGL is chosen, while
                            // 120 DPI exceeds 96.1 and gives Native.
                            if (firstGraphics.DpiX > 96.1)
                            {
                                layout.Layout.Renderer = rendererType.Native;
                            }
                            else
                            {
                                layout.Layout.Renderer = rendererType.OpenGL;
                            }
                        }

                        break;
                }
            }

            provider.AddService(layout);

            // The View3D is registered under its own type and as ILayoutProvider, so the model and
            // CreateBindingStorage can both resolve it.
            provider.AddService<ILayoutProvider>(layout);

            var model = new Graphic3DViewModel(provider);
            // The model becomes the view's DataContext before it is added, and its constructor
            // already sees the layout through the container.
            layout.DataContext = model;

            provider.AddService(model);
            provider.AddService<IRequestSource>(model);

            // The controller is constructed after the model and layout are registered, so they can
            // be resolved from the container passed to it.
            provider.AddService(new Graphic3DController(provider));

            provider.AddService(CreateBindingStorage(provider));
            return provider;
        }

        #endregion

        private static BindingCollection CreateBindingStorage(IServiceProvider serviceProvider)
        {
            serviceProvider.ThrowIfNull(nameof(serviceProvider));

            BindingCollection storage = new BindingCollection();

            ILayoutProvider layoutProvider = serviceProvider.GetService<ILayoutProvider>();
            Graphic3DController graphicController = serviceProvider.GetService<Graphic3DController>();

            // Both lambdas capture the instances resolved just above, so this binding stays on
            // those instances even if the container's registrations change later.
            storage.AddOneWay(() => layoutProvider.Layout, () => graphicController.Layout);
            // Last() returns the binding that AddOneWay just appended, the only one in the
            // collection, and a target update is forced on it before the storage is returned.
            storage.Last().ForceTargetUpdate();

            return storage;
        }
    }
}
