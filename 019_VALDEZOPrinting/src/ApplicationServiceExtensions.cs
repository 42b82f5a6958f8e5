/*
 * Builds a service provider for printing by copying selected services out of an application
 * service into a new ServiceContainer. ToServiceProvider calls CopyToContainer once per listed
 * service type. Each call looks the service up and registers it under that same interface type
 * only when the lookup returns a non-null service, so absent services are left out rather than
 * registered as null. The 3D graphics service and a 3D image provider are added only when the
 * program mode is not Glass.
 */
using System;
using System.ComponentModel.Design;

using VALDEZO.Contracts;

using FentaVan.Extensions;

namespace VALDEZO.Printing
{
    static class ApplicationServiceExtensions
    {
        public static IServiceProvider ToServiceProvider(this IApplicationService applicationService)
        {
            ServiceContainer container = new ServiceContainer();

            // Each service type appears once in this list, so no type is registered twice in the
            // container.
            CopyToContainer<IGraphic2DService>(applicationService, container);

            // In Glass mode neither the 3D graphics service nor an IImageProvider3D is registered,
            // so consumers of the container must cope with their absence.
            if(ProgramProperties.ProgramMode != EProgramMode.Glass)
            {
                CopyToContainer<IGraphic3DService>(applicationService, container);

                // Unlike the copied entries, this provider is created through CreateImageProvider.
                // The lookup result is used directly, so outside Glass mode the application
                // service is expected to supply IGraphic3DService.
                container.AddService<IImageProvider3D>(applicationService.GetService<IGraphic3DService>().CreateImageProvider());
            }

            CopyToContainer<IOptionService>(applicationService, container);

            CopyToContainer<IViewController>(applicationService, container);

            CopyToContainer<IMeasurementService>(applicationService, container);
            
            CopyToContainer<IDataBaseService>(applicationService, container);

            CopyToContainer<IValueService>(applicationService, container);

            CopyToContainer<IValidationService>(applicationService, container);

            CopyToContainer<IDesignCodeService>(applicationService, container);

            CopyToContainer<IPlugInService>(applicationService, container);

            CopyToContainer<ICalculationService>(applicationService, container);

            CopyToContainer<IPrintingService>(applicationService, container);

            CopyToContainer<IPARTcommunityExportService>(applicationService, container);

            CopyToContainer<IPartsListService>(applicationService, container);
            CopyToContainer<ITenderService>(applicationService, container);
            CopyToContainer<IControlService>(applicationService, container);

            CopyToContainer<IMergedPrintingService>(applicationService, container);
            CopyToContainer<IPlusService>(applicationService, container);

            CopyToContainer<IVarNameService>(applicationService, container);

            CopyToContainer<ImbAECService>(applicationService, container);
            CopyToContainer<IExportService>(applicationService, container);

            CopyToContainer<IBoltProvider>(applicationService, container);

            CopyToContainer<IRailProvider>(applicationService, container);
            CopyToContainer<IRailSelection>(applicationService, container);
            CopyToContainer<IRailProviderValidationService>(applicationService, container);

            CopyToContainer<IBoltSelection>(applicationService, container);

            CopyToContainer<IProofProviderService>(applicationService, container);

            CopyToContainer<IPdfPrintingService>(applicationService, container);

            return container;
        }

        /// <summary>
        /// The where clause means only service-contract types can be copied. Services are keyed by
        /// ServiceType, so consumers must ask for exactly that interface.
        /// </summary>
        private static void CopyToContainer<ServiceType>(this IApplicationService applicationService, IServiceContainer container)
            where ServiceType : class, IService
        {
            ServiceType service = applicationService.ThrowIfNull(nameof(applicationService)).GetService<ServiceType>();

            // A null lookup means nothing is registered, and a standard ServiceContainer then
            // answers GetService for that type with null.
            if(service != null)
            {
                container.AddService<ServiceType>(service);
            }
        }
    }
}
