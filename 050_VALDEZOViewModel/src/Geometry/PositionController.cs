/*
 * Writes user edits from the geometry view models back into the current position. The constructor
 * binds listeners to the component thickness, the concrete cover at the back, and the four edge
 * view models C11, C12, E1 and E2. Start attaches handlers for their Input, Distance and IsActive
 * changes, and Stop removes them. Each handler wraps its write in executeSavePositionOperation,
 * which looks up the current position and measurement unit and runs the write on the UI
 * dispatcher. Length values pass through roundValue, which snaps them to the measurement model's
 * rounding step in millimetres before they are stored in the position's unit.
 */
namespace VALDEZO.ViewModel.Geometry
{
	using System;
	using VALDEZO.Contracts;
    using VALDEZO.BusinessModel;
    using FentaVan.Extensions;
    using System.Windows.Threading;
    using System.ComponentModel;
    using FentaVan.Windows;
    using System.Windows;
    using FentaVan.Windows.ViewModels;
    using SellaVia.Measurement;
    using VALDEZO.BusinessModel.Synchronisation;

    public class PositionController : IBackgroundController
    {
        /// <summary>
        /// Names of the view model properties whose changes are forwarded; the edge handlers
        /// compare args.PropertyName against these to pick the field to write.
        /// </summary>
        const string m_inputTrigger = "Input";
        const string m_distanceTrigger = "Distance";
        const string m_activeTrigger = "IsActive";

        readonly IServiceProvider m_provider;
        /// <summary>
        /// Each listener is created once in the constructor and stays bound to the view model
        /// instance passed there.
        /// </summary>
        readonly PropertyChangedListener<DescribableContentViewModel<Double>> m_componentThicknessListener;
        readonly PropertyChangedListener<ConcreteEdgeViewModel> m_c11Listener;
        readonly PropertyChangedListener<ConcreteEdgeViewModel> m_c12Listener;
        readonly PropertyChangedListener<ConcreteEdgeViewModel> m_e1Listener;
        readonly PropertyChangedListener<ConcreteEdgeViewModel> m_e2Listener;
        readonly PropertyChangedListener<DescribableContentViewModel<Double>> m_concreteCoverBackListener;

        bool m_isRunning;

        public PositionController(IServiceProvider provider)
	    {
		    // Every dependency is checked up front, so a missing view model or sub view model
		    // fails construction with an ArgumentException instead of a null reference inside a
		    // callback.
		    m_provider = provider.ThrowIfNull(nameof(provider));
            var concreteViewModel = provider.GetService<ConcreteViewModel>();
            if (concreteViewModel == null)
                throw new ArgumentException();

            if(concreteViewModel.ComponentThickness == null)
                throw new ArgumentException();

            m_componentThicknessListener = new PropertyChangedListener<DescribableContentViewModel<double>>(concreteViewModel.ComponentThickness, true);

            var concreteDistances = provider.GetService<ConcreteEdgeDistancesViewModel>();
            if (concreteDistances == null)
                throw new ArgumentException();

            if(concreteDistances.C11 == null)
                throw new ArgumentException();

            m_c11Listener = new PropertyChangedListener<ConcreteEdgeViewModel>(concreteDistances.C11, true);

            if(concreteDistances.C12 == null)
                throw new ArgumentException();

            m_c12Listener = new PropertyChangedListener<ConcreteEdgeViewModel>(concreteDistances.C12, true);

            if(concreteDistances.E1 == null)
                throw new ArgumentException();

            m_e1Listener = new PropertyChangedListener<ConcreteEdgeViewModel>(concreteDistances.E1, true);

            if(concreteDistances.E2 == null)
                throw new ArgumentException();

            m_e2Listener = new PropertyChangedListener<ConcreteEdgeViewModel>(concreteDistances.E2, true);

            if(concreteViewModel.ConcreteCoverBack == null)
                throw new ArgumentException();

            m_concreteCoverBackListener = new PropertyChangedListener<DescribableContentViewModel<Double>>(concreteViewModel.ConcreteCoverBack, true);
	    }

        public void Start()
        {
            if (!m_isRunning)
            {
                //member registration
                this.m_componentThicknessListener.RegisterCallback(m_inputTrigger, this.OnComponentThicknessChanged);
                // Each edge listener gets the same handler for both Distance and IsActive; the
                // handler's switch tells the two apart.
                this.m_c11Listener.RegisterCallback(m_distanceTrigger, this.OnC11Changed);
                this.m_c12Listener.RegisterCallback(m_distanceTrigger, this.OnC12Changed);
                this.m_e1Listener.RegisterCallback(m_distanceTrigger, this.OnE1Changed);
                this.m_e2Listener.RegisterCallback(m_distanceTrigger, this.OnE2Changed);
                this.m_c11Listener.RegisterCallback(m_activeTrigger, this.OnC11Changed);
                this.m_c12Listener.RegisterCallback(m_activeTrigger, this.OnC12Changed);
                this.m_e1Listener.RegisterCallback(m_activeTrigger, this.OnE1Changed);
                this.m_e2Listener.RegisterCallback(m_activeTrigger, this.OnE2Changed);
                this.m_concreteCoverBackListener.RegisterCallback(m_inputTrigger, this.OnConcreteCoverBackChanged);
                m_isRunning = true;
            }
        }

        public void Stop()
        {
            if (m_isRunning)
            {
                //member deregistration
                this.m_componentThicknessListener.DeregisterCallback(m_inputTrigger);
                this.m_c11Listener.DeregisterCallback(m_distanceTrigger);
                this.m_c12Listener.DeregisterCallback(m_distanceTrigger);
                this.m_e1Listener.DeregisterCallback(m_distanceTrigger);
                this.m_e2Listener.DeregisterCallback(m_distanceTrigger);
                this.m_c11Listener.DeregisterCallback(m_activeTrigger);
                this.m_c12Listener.DeregisterCallback(m_activeTrigger);
                this.m_e1Listener.DeregisterCallback(m_activeTrigger);
                this.m_e2Listener.DeregisterCallback(m_activeTrigger);
                this.m_concreteCoverBackListener.DeregisterCallback(m_inputTrigger);
                m_isRunning = false;
            }
        }

        private void OnComponentThicknessChanged(DescribableContentViewModel<double> sender, PropertyChangedEventArgs args)
        {
            this.executeSavePositionOperation((position, unit) =>
            {
                // Infinity bypasses rounding, because roundValue casts the rounded value to int,
                // which cannot hold infinity; the value is stored as it is.
                if (sender.Input != Double.PositiveInfinity)
                {
                    var measurementModel = this.m_provider.GetService<MeasurementModel>();
                    // The input is read in the measurement model's unit and rounded in millimetres
                    // to RoundingValue. It is then stored converted to the unit handed in by
                    // executeSavePositionOperation.
                    var roundedValueGeometryROAL = roundValue(Linear.Create(sender.Input, measurementModel.Unit), measurementModel.RoundingValue, Linear.mm);
                    position.Geometry.ComponentThickness[unit] = roundedValueGeometryROAL.Value(unit);
                }
                else
                {
                    position.Geometry.ComponentThickness[unit] = Double.PositiveInfinity;
                }
            });
        }

        private void OnC11Changed(ConcreteEdgeViewModel sender, PropertyChangedEventArgs args)
        {
            // Only Distance and IsActive are handled; any other property name matches no case and
            // writes nothing.
            switch (args.PropertyName)
            {
                case m_distanceTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        var measurementModel = this.m_provider.GetService<MeasurementModel>();
                        var roundedValueROAL = roundValue(Linear.Create(sender.Distance, measurementModel.Unit), measurementModel.RoundingValue, Linear.mm);
                        // A distance change rewrites only c11, and the IsActive branch only
                        // toggles EdgeC11, so the stored distance survives when the edge is
                        // switched off.
                        position.Geometry.c11[unit] = roundedValueROAL.Value(unit);
                    });
                    break;
                case m_activeTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        position.Geometry.EdgeC11 = sender.IsActive;
                    });
                    break;
            }
        }

        /// <summary>
        /// Same pattern as OnC11Changed, writing c12 and EdgeC12.
        /// </summary>
        private void OnC12Changed(ConcreteEdgeViewModel sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case m_distanceTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        var measurementModel = this.m_provider.GetService<MeasurementModel>();
                        var roundedValueROAL = roundValue(Linear.Create(sender.Distance, measurementModel.Unit), measurementModel.RoundingValue, Linear.mm);
                        position.Geometry.c12[unit] = roundedValueROAL.Value(unit);
                    });
                    break;
                case m_activeTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        position.Geometry.EdgeC12 = sender.IsActive;
                    });
                    break;
            }
        }

        /// <summary>
        /// Same pattern as OnC11Changed, writing e1 and EdgeE1.
        /// </summary>
        private void OnE1Changed(ConcreteEdgeViewModel sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case m_distanceTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        var measurementModel = this.m_provider.GetService<MeasurementModel>();
                        var roundedValueROAL = roundValue(Linear.Create(sender.Distance, measurementModel.Unit), measurementModel.RoundingValue, Linear.mm);
                        position.Geometry.e1[unit] = roundedValueROAL.Value(unit);
                    });
                    break;
                case m_activeTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        position.Geometry.EdgeE1 = sender.IsActive;
                    });
                    break;
            }
        }

        /// <summary>
        /// Same pattern as OnC11Changed, writing e2 and EdgeE2.
        /// </summary>
        private void OnE2Changed(ConcreteEdgeViewModel sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case m_distanceTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        var measurementModel = this.m_provider.GetService<MeasurementModel>();
                        var roundedValueROAL = roundValue(Linear.Create(sender.Distance, measurementModel.Unit), measurementModel.RoundingValue, Linear.mm);
                        position.Geometry.e2[unit] = roundedValueROAL.Value(unit);
                    });
                    break;
                case m_activeTrigger:
                    this.executeSavePositionOperation((position, unit) =>
                    {
                        position.Geometry.EdgeE2 = sender.IsActive;
                    });
                    break;
            }
        }

        private void OnConcreteCoverBackChanged(DescribableContentViewModel<double> sender, PropertyChangedEventArgs args)
        {
            this.executeSavePositionOperation((position, unit) =>
            {
                var measurementModel = this.m_provider.GetService<MeasurementModel>();
                // The cover value always goes through roundValue, so it is stored in the same
                // millimetre steps as the edge distances.
                var roundedValueGeometryROAL = roundValue(Linear.Create(sender.Input, measurementModel.Unit), measurementModel.RoundingValue, Linear.mm);
                position.Geometry.ConcreteCoverBack[unit] = roundedValueGeometryROAL.Value(unit);
            });
        }
        
        private void executeSavePositionOperation(Action<IPosition, MeasurementUnit<Linear>> action)
        {
            // The write is skipped without notice when there is no position provider, no position,
            // no measurement model or no unit, so edits made before a position is loaded are not
            // written.
            var provider = this.m_provider.GetService<PositionProvider>();
            if (provider != null)
            {
                var model = provider.Model;
                var measurementModel = this.m_provider.GetService<MeasurementModel>();
                if (model != null && measurementModel != null && measurementModel.Unit != null)
                {
	                // Writes to the position run on the application's UI thread. From another
	                // thread, Dispatcher.Invoke runs the action there synchronously and returns
	                // once it has finished; on the UI thread the action runs directly.
	                var dispatcher = Application.Current.Dispatcher;
		            if (!dispatcher.CheckAccess())
			            dispatcher.Invoke(action, model, measurementModel.Unit);
                    else 
                        action(model, measurementModel.Unit);
                }
            }
        }
        
        private Linear roundValue(Linear value, double digits, MeasurementUnit<Linear> roundUnit)
        {
            // A zero step would mean dividing by zero, so it is rejected with an
            // ArgumentException.
            if (digits == 0d)
            {
                throw new ArgumentException("digits cannot be 0");
            }
            // Snaps the value to a multiple of digits in roundUnit and drops the sign. With digits
            // 5, 123.4 mm gives 24.68, rounded to 25, times 5 is 125 mm; with digits 1, -12.3 mm
            // becomes 12 mm. Math.Round uses banker's rounding here, so 12.5 mm with digits 5
            // gives 2.5, rounded to 2, which yields 10 mm.
            var roundedLinearValue = Linear.Create(Math.Abs((int)Math.Round(value.Value(roundUnit) / digits) * digits), roundUnit);
            // Rounding the SI value to ten decimals clears tiny floating point remainders from the
            // conversion and multiplication.
            roundedLinearValue.ValueSI = Math.Round(roundedLinearValue.ValueSI, 10);
            return roundedLinearValue;
        }
    }
}
