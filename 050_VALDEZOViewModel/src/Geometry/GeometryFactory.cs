/*
 * Assembles the geometry screen: a child service container over the caller's provider, the
 * view-model tree, shared focus and measurement objects, and the controllers that keep them in
 * step. Registration must finish before the controllers start, because each controller reads its
 * collaborators from the container; FocusProvider likewise resolves its services while it is being
 * constructed.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Media;
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.Geometry
{
    internal class GeometryFactory
    {
        private readonly IServiceContainerFactory m_serviceContainerFactory;

        public GeometryFactory()
        {
            m_serviceContainerFactory = new DefaultServiceContainerFactory();
        }

        public IServiceProvider CreateContext(IServiceProvider provider)
        {
            provider.ThrowIfNull(nameof(provider));
            var container = m_serviceContainerFactory.CreateContainer(provider);

            var concreteViewModel = new ConcreteViewModel();

            var result = new GeometryViewModel();
            // Setting Concrete.Input before CultureChangeController is created lets
            // result.RefreshLanguage cascade into the concrete view model.
            result.Concrete.Input = concreteViewModel;

            container.AddService(concreteViewModel);
            container.AddService<IViewModel>(result);
            container.AddService(concreteViewModel.EdgeDistances);
            container.AddService(concreteViewModel.EdgeDistances.Input);

            // FocusProvider throws ArgumentException if the container cannot supply IFocusService
            // or PositionProvider.
            var focusProvider = new FocusProvider(container);
            container.AddService(focusProvider);
            concreteViewModel.FocusProvider = focusProvider;
            concreteViewModel.EdgeDistances.Input.FocusProvider = focusProvider;

            // One MeasurementModel is shared by the concrete and edge-distance view models, so one
            // unit update from MeasurementController reaches both.
            var measurement = new MeasurementModel();
            concreteViewModel.Measurement = measurement;
            concreteViewModel.EdgeDistances.Input.Measurement = measurement;

            container.AddService(measurement);
            container.AddService(new MeasurementController(container));
            container.AddService(new CultureChangeController(result.RefreshLanguage));

            var positionProvider = provider.GetService<BusinessModel.Synchronisation.PositionProvider>();
            container.AddService(new PropertyChangedListener<BusinessModel.Synchronisation.PositionProvider>(positionProvider, true));

            container.AddService(new OperandController(container));
            container.AddService(new ViewController(container));
            container.AddService(new PositionController(container));

            // Starting MeasurementController here immediately copies the current linear unit into
            // the shared model, because its Start calls UpdateMeasurement.
            container.GetService<CultureChangeController>().Start();
            container.GetService<OperandController>().Start();
            container.GetService<MeasurementController>().Start();
            container.GetService<ViewController>().Start();
            container.GetService<PositionController>().Start();

            return container;
        }
    }
}
