/*
 * Keeps the concrete geometry view models in step with the currently selected position. Start
 * subscribes to the position provider's Model changes and the measurement model's DisplayUnit
 * changes, then runs the provider handler once. Each new position gets a listener with callbacks
 * on its geometry and bracket-type properties, and any of these changes copies all values into
 * ConcreteViewModel and ConcreteEdgeDistancesViewModel in their display units. Stop removes these
 * callbacks again. m_isRunning guards both calls, so repeating either does nothing.
 */
using System;
using System.ComponentModel;
using SellaVia;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using FentaVan.Extensions;
using VALDEZO.ViewModel.Loads;

namespace VALDEZO.ViewModel.Geometry
{
    public class ViewController : IBackgroundController
    {
        /// <summary>
        /// Property names whose change notifications drive the handlers. They also key the
        /// callbacks that Stop deregisters.
        /// </summary>
        private const string m_positionChangedTrigger = "Model";
        private const string m_measurementUnitTrigger = "DisplayUnit";

        /// <summary>
        /// Services are resolved from here at call time rather than cached, including the view
        /// models that updateAll writes to.
        /// </summary>
        private readonly IServiceProvider m_provider;

        private readonly PropertyChangedListener<PositionProvider> m_positionProviderListener;

        private readonly PropertyChangedListener<MeasurementModel> m_measurementListener;

        /// <summary>
        /// Listener on the currently selected position. It is replaced on every Model change and is
        /// null while no position is selected.
        /// </summary>
        private PropertyChangedListener<IPosition> m_positionListener;

        private bool m_isRunning;

        /// <summary>
        /// Both models are resolved up front and a missing one throws ArgumentException, so the
        /// handlers can dereference them later. No callbacks are registered until Start.
        /// </summary>
        public ViewController(IServiceProvider provider)
        {
            m_provider = provider.ThrowIfNull(nameof(provider));

            var positionProvider = provider.GetService<PositionProvider>();
            if (positionProvider == null)
            {
                throw new ArgumentException();
            }

            m_positionProviderListener = new PropertyChangedListener<PositionProvider>(positionProvider, true);

            var measurementModel = provider.GetService<MeasurementModel>();
            if (measurementModel == null)
            {
                throw new ArgumentException();
            }

            m_measurementListener = new PropertyChangedListener<MeasurementModel>(measurementModel, true);
        }

        public void Start()
        {
            if (!m_isRunning)
            {
                m_positionProviderListener.RegisterCallback(m_positionChangedTrigger, OnPositionChanged);
                m_measurementListener.RegisterCallback(m_measurementUnitTrigger, OnMeasurementChanged);

                m_isRunning = true;

                // Calls the provider handler by hand because a position may already be selected
                // before the callback existed. m_isRunning is set first so that this call attaches
                // and updates.
                OnPositionChanged(m_provider.GetService<PositionProvider>(), new PropertyChangedEventArgs(m_positionChangedTrigger));
            }
        }

        public void Stop()
        {
            if (m_isRunning)
            {
                // Both provider callbacks are removed and the current position is detached; Start
                // registers and attaches them again.
                m_positionProviderListener.DeregisterCallback(m_positionChangedTrigger);
                m_measurementListener.DeregisterCallback(m_measurementUnitTrigger);
                // Covers Stop while no position is selected, when there is nothing to detach.
                if (m_positionListener != null)
                {
                    detachAll();
                }
                m_isRunning = false;
            }
        }

        /// <summary>
        /// Runs when the provider's Model changes. A null model clears the listener and leaves the
        /// view models showing their previous values. Otherwise a listener is built on the new
        /// model and, while running, attached and refreshed.
        /// </summary>
        private void OnPositionChanged(AbstractModelProvider<IPosition> sender, PropertyChangedEventArgs args)
        {
            if (sender.Model == null)
            {
                m_positionListener = null;
                return;
            }

            m_positionListener = new PropertyChangedListener<IPosition>(sender.Model, true);

            if (m_isRunning)
            {
                attachAll();
                updateAll();
            }
        }

        /// <summary>
        /// A unit change re-reads every value so the inputs appear in the new unit. The update is
        /// skipped while no position is selected, because updateAll dereferences the model.
        /// </summary>
        private void OnMeasurementChanged(MeasurementModel sender, PropertyChangedEventArgs args)
        {
            if (m_provider.GetService<PositionProvider>().Model == null)
            {
                return;
            }

            updateAll();
        }

        /// <summary>
        /// Any registered position property triggers a full refresh, not just an update of the
        /// changed field.
        /// </summary>
        private void OnPositionChanged(IPosition sender, PropertyChangedEventArgs args)
        {
            updateAll();
        }

        /// <summary>
        /// Keep this list identical to the one in detachAll, so that Stop removes every callback
        /// registered here.
        /// </summary>
        private void attachAll()
        {
            m_positionListener.RegisterCallback("Geometry.ComponentThickness", OnPositionChanged);

            m_positionListener.RegisterCallback("Geometry.EdgeC11", OnPositionChanged);
            m_positionListener.RegisterCallback("Geometry.EdgeC12", OnPositionChanged);
            m_positionListener.RegisterCallback("Geometry.EdgeE1", OnPositionChanged);
            m_positionListener.RegisterCallback("Geometry.EdgeE2", OnPositionChanged);

            m_positionListener.RegisterCallback("Geometry.c11", OnPositionChanged);
            m_positionListener.RegisterCallback("Geometry.c12", OnPositionChanged);
            m_positionListener.RegisterCallback("Geometry.e1", OnPositionChanged);
            m_positionListener.RegisterCallback("Geometry.e2", OnPositionChanged);

            m_positionListener.RegisterCallback("Geometry.ConcreteCoverBack", OnPositionChanged);

            m_positionListener.RegisterCallback("Common.BracketType", OnPositionChanged);
        }

        private void detachAll()
        {
            m_positionListener.DeregisterCallback("Geometry.ComponentThickness");

            m_positionListener.DeregisterCallback("Geometry.EdgeC11");
            m_positionListener.DeregisterCallback("Geometry.EdgeC12");
            m_positionListener.DeregisterCallback("Geometry.EdgeE1");
            m_positionListener.DeregisterCallback("Geometry.EdgeE2");

            m_positionListener.DeregisterCallback("Geometry.c11");
            m_positionListener.DeregisterCallback("Geometry.c12");
            m_positionListener.DeregisterCallback("Geometry.e1");
            m_positionListener.DeregisterCallback("Geometry.e2");

            m_positionListener.DeregisterCallback("Geometry.ConcreteCoverBack");

            m_positionListener.DeregisterCallback("Common.BracketType");
        }

        /// <summary>
        /// Copies each length indexed by the receiving view model's own display unit, then sets
        /// edge enabling by bracket type. The thickness is written before the switch, so the
        /// infinity checks below test the model's value.
        /// </summary>
        private void updateAll()
        {
            var concreteViewModel = m_provider.GetService<ConcreteViewModel>();
            var concreteEdgeDistancesViewModel = m_provider.GetService<ConcreteEdgeDistancesViewModel>();

            var positionProvider = m_provider.GetService<PositionProvider>();

            concreteViewModel.ComponentThickness.Input = positionProvider.Model.Geometry.ComponentThickness[concreteViewModel.Measurement.Unit];
            concreteEdgeDistancesViewModel.E1.IsActive = positionProvider.Model.Geometry.EdgeE1;
            concreteEdgeDistancesViewModel.E2.IsActive = positionProvider.Model.Geometry.EdgeE2;

            concreteEdgeDistancesViewModel.C11.Distance = positionProvider.Model.Geometry.c11[concreteEdgeDistancesViewModel.Measurement.Unit];
            concreteEdgeDistancesViewModel.C12.Distance = positionProvider.Model.Geometry.c12[concreteEdgeDistancesViewModel.Measurement.Unit];
            concreteEdgeDistancesViewModel.E1.Distance = positionProvider.Model.Geometry.e1[concreteEdgeDistancesViewModel.Measurement.Unit];
            concreteEdgeDistancesViewModel.E2.Distance = positionProvider.Model.Geometry.e2[concreteEdgeDistancesViewModel.Measurement.Unit];

            concreteViewModel.ConcreteCoverBack.Input = positionProvider.Model.Geometry.ConcreteCoverBack[concreteViewModel.Measurement.Unit];

            switch (positionProvider.Model.Common.BracketType)
            {
                // TOS variants lock both edges: C11 always active, C12 always inactive. The
                // infinity button is hidden.
                case EFixture.TOS_Top:
                case EFixture.TOS_Bottom:
                case EFixture.TOS:
                    concreteEdgeDistancesViewModel.C11.IsEnabled = false;
                    concreteEdgeDistancesViewModel.C11.IsActive = true;
                    concreteEdgeDistancesViewModel.C12.IsEnabled = false;
                    concreteEdgeDistancesViewModel.C12.IsActive = false;
                    concreteViewModel.InfinityButton.IsVisible = false;

                    // With the infinity button hidden, an infinite thickness is replaced by 200 in
                    // the view model's current unit. For example, Input = ∞ becomes 200.
                    if (double.IsInfinity(concreteViewModel.ComponentThickness.Input))
                    {
                        concreteViewModel.ComponentThickness.Input = 200d;
                    }
                    break;

                // With no bracket, both C11 and C12 are forced active and locked. The infinity
                // button is shown, so an infinite thickness is left unchanged.
                case EFixture.None:
                    concreteEdgeDistancesViewModel.C11.IsEnabled = false;
                    concreteEdgeDistancesViewModel.C11.IsActive = true;
                    concreteEdgeDistancesViewModel.C12.IsEnabled = false;
                    concreteEdgeDistancesViewModel.C12.IsActive = true;
                    concreteViewModel.InfinityButton.IsVisible = true;
                    break;

                // FOS and any unlisted value let the user toggle both edges, starting from the
                // model's EdgeC11 and EdgeC12 flags. An infinite thickness is replaced by 200 as
                // in the TOS case.
                case EFixture.FOS:
                default:
                    concreteEdgeDistancesViewModel.C11.IsEnabled = true;
                    concreteEdgeDistancesViewModel.C11.IsActive = positionProvider.Model.Geometry.EdgeC11;
                    concreteEdgeDistancesViewModel.C12.IsEnabled = true;
                    concreteEdgeDistancesViewModel.C12.IsActive = positionProvider.Model.Geometry.EdgeC12;
                    concreteViewModel.InfinityButton.IsVisible = false;

                    if (double.IsInfinity(concreteViewModel.ComponentThickness.Input))
                    {
                        concreteViewModel.ComponentThickness.Input = 200d;
                    }
                    break;
            }
        }
    }
}
