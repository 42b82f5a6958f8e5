using System;
using System.ComponentModel.Design;
using FentaVan.Extensions;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// Context containers hand out view models and providers by the type they were added under.
    /// </summary>
    public class ServiceContainerTests
    {
        private interface IViewModel { }
        private class GeometryViewModel : IViewModel { }
        private class FocusProvider { }

        [Fact]
        public void ServiceIsKeyedByTypeArgument_AndRemovedByIt()
        {
            var container = new ServiceContainer();
            var geometry = new GeometryViewModel();
            var focus = new FocusProvider();

            container.AddService<IViewModel>(geometry);
            container.AddService(focus);

            Assert.Same(geometry, ((IServiceProvider)container).GetService<IViewModel>());
            Assert.Null(((IServiceProvider)container).GetService<GeometryViewModel>());
            Assert.Same(focus, ((IServiceProvider)container).GetService<FocusProvider>());

            container.RemoveService<FocusProvider>();
            Assert.Null(((IServiceProvider)container).GetService<FocusProvider>());
        }
    }
}
