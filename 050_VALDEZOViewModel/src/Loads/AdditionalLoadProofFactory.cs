/*
 * Builds service containers that wire up the additional-load-proof input. CreateContextParameter
 * puts an IViewController into a fresh container. CreateAdditionalLoadProofContext reads that
 * controller back out of such a provider and assembles a new container from it. That container
 * always holds the view model and a culture-change controller. It also gets a position provider
 * and the visibility and selection controllers, but only when a view controller is present. Those
 * controllers are all registered first and then started in a fixed order.
 */
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using FentaVan.Extensions;

namespace VALDEZO.ViewModel.Loads
{
    public class AdditionalLoadProofFactory
    {
        /// <summary>
        /// Creates the empty containers that both methods fill. The constructor always sets it to a
        /// DefaultServiceContainerFactory.
        /// </summary>
        private readonly IServiceContainerFactory m_serviceContainerFactory;

        /// <summary>
        /// Initializes a <see cref="AdditionalLoadProofFactory"/> instance.
        /// </summary>
        public AdditionalLoadProofFactory()
        {
            m_serviceContainerFactory = new DefaultServiceContainerFactory();
        }

        #region Methods		
        /// <summary>
        /// Creates a <see cref="IServiceContainer"/> instance that contains
        /// this <see cref="IViewController"/> instance.
        /// </summary>
        /// <param name="viewController">View controller to set.</param>
        /// <returns>Returns a <see cref="IServiceContainer"/> instance.</returns>
        public IServiceProvider CreateContextParameter(IViewController viewController)
        {
            // The returned provider holds only the view controller.
            // CreateAdditionalLoadProofContext later looks it up there by IViewController.
            var provider = m_serviceContainerFactory.CreateContainer();
            provider.AddService(viewController);
            return provider;
        }

        /// <summary>
        /// Create the <see cref="IServiceContainer"/>.
        /// </summary>
        /// <param name="provider">Service provider containing the specified
        /// context parameter.</param>
        /// <returns>Returns a <see cref="IServiceContainer"/> instance.</returns>
        public IServiceProvider CreateAdditionalLoadProofContext(IServiceProvider provider)
        {
            // A null provider throws here, before any container or view model is built.
            provider.ThrowIfNull(nameof(provider));
            var instance = m_serviceContainerFactory.CreateContainer();

            // The wrapper's Input is the view model itself, seeded with the four load-proof
            // options from createNewAdditionalLoadProofList.
            var viewModel =
                new DescribableContentViewModel<
                    AdditionalLoadProofViewModel>()
                {
                    Input =
                    new AdditionalLoadProofViewModel
                    {
                        Items= createNewAdditionalLoadProofList()
                    }
                };



            //controllers
            instance.AddService(viewModel);
            // The same wrapper is registered again under its non-generic base type, so consumers
            // can resolve it by either type.
            instance.AddService((DescribableContentViewModel)viewModel);
            instance.AddService(viewModel.Input);
            instance.AddService(new CultureChangeController(viewModel.Input.RefreshLanguage));

            //// IViewController instance
            var viewController = provider.GetService<IViewController>();
            // Without a view controller, only the view models and the culture controller are
            // registered. The position, visibility and selection controllers are skipped.
            if (viewController != null)
            {
                instance.AddService(new PositionProvider(viewController));
                instance.AddService(new AdditionalLoadProofVisibilityController(instance));
                instance.AddService(new AdditionalLoadProofSelectionSynchronisationContoller(instance));
                instance.AddService(new AdditionalLoadProofSelectionRuleContoller(instance));

                // The controllers receive the container itself and are started only after all four
                // are added. A controller that resolves another service from instance when started
                // can therefore find it.
                instance.GetService<AdditionalLoadProofVisibilityController>().Start();
                instance.GetService<AdditionalLoadProofSelectionSynchronisationContoller>().Start();
                instance.GetService<AdditionalLoadProofSelectionRuleContoller>().Start();

            }
            // Started in both branches, so RefreshLanguage runs on culture changes even without a
            // view controller.
            instance.GetService<CultureChangeController>().Start();
            return instance;
        }

        /// <summary>
        /// None comes first, followed by the fatigue proof and the two fire-exposure proofs, in the
        /// order the collection holds them.
        /// </summary>
        private ObservableCollection<EAdditionalLoadProof> createNewAdditionalLoadProofList()
        {
            return new ObservableCollection<EAdditionalLoadProof>()
            {
                EAdditionalLoadProof.None,
                EAdditionalLoadProof.FatigueLoading,
                EAdditionalLoadProof.FireExposureR60,
                EAdditionalLoadProof.FireExposureR90
            };
        }
        #endregion

    }
}
