/*
 * Keeps the formula operands shown by the concrete edge distance view model in step with the
 * current position and its design code. The controller listens to the position provider's Model
 * property, and each time the model changes it attaches a new listener to that position's
 * Common.DesignCode and rebuilds the operands. Start registers the model callback, sets the
 * running flag and then calls the model handler once by hand, so the current position is bound
 * straight away. Stop removes both callbacks.
 */
namespace VALDEZO.ViewModel.Geometry
{
	using System;
	using VALDEZO.Contracts;
    using VALDEZO.BusinessModel;
    using FentaVan.Extensions;
    using FentaVan.Formula;
    using VALDEZO.BusinessModel.Synchronisation;
    using System.ComponentModel;

    internal class OperandController : IBackgroundController
    {
        /// <summary>
        /// Property names given to the listeners; a callback fires only for a change that carries
        /// this exact name.
        /// </summary>
        const string m_positionChangedTrigger = "Model";
        const string m_designCodeChangedTrigger = "Common.DesignCode";

        readonly IServiceProvider m_provider;
        readonly PropertyChangedListener<PositionProvider> m_positionProviderListener;
        /// <summary>
        /// Replaced each time the position model changes, and null while there is no model; Stop
        /// uses it to drop the design code callback of the latest position.
        /// </summary>
        PropertyChangedListener<IPosition> m_positionListener;
        bool m_isRunning;

        public OperandController(IServiceProvider provider) 
        {
            // A missing position provider fails construction with an ArgumentException rather than
            // surfacing later inside a callback.
            m_provider = provider.ThrowIfNull(nameof(provider));
            var positionProvider = provider.GetService<PositionProvider>();
            if (positionProvider == null)
                throw new ArgumentException();

            m_positionProviderListener = new PropertyChangedListener<PositionProvider>(positionProvider, true);
        }

        public void Start()
        {
            if (!m_isRunning)
            {
                this.m_positionProviderListener.RegisterCallback(m_positionChangedTrigger, this.OnPositionChanged);
                // The flag must be set before the manual call below, because OnPositionChanged
                // registers the design code callback and updates operands only while running.
                m_isRunning = true;
                this.OnPositionChanged(m_provider.GetService<PositionProvider>(), new PropertyChangedEventArgs(m_positionChangedTrigger));
            }
        }

        public void Stop()
        {
            if (m_isRunning)
            {
                this.m_positionProviderListener.DeregisterCallback(m_positionChangedTrigger);
                if (m_positionListener != null)
                    m_positionListener.DeregisterCallback(m_designCodeChangedTrigger);
                this.m_isRunning = false;
            }
        }

        private void OnPositionChanged(AbstractModelProvider<IPosition> sender, PropertyChangedEventArgs args)
        {
            // With no position there is nothing to listen to, so the listener is dropped and the
            // operands keep their last values.
            if (sender.Model == null)
            {
                m_positionListener = null;
                return;
            }

            m_positionListener = new PropertyChangedListener<IPosition>(sender.Model, true);

            if (m_isRunning)
            {
                m_positionListener.RegisterCallback(m_designCodeChangedTrigger, this.OnDesignCodeChanged);

                this.UpdateOperands();
            }
        }

        private void OnDesignCodeChanged(IPosition sender, PropertyChangedEventArgs args)
        {
            this.UpdateOperands();
        }

        private void UpdateOperands()
        {
            // The position is read again from the provider rather than from the event, so the
            // model handler and the design code handler share one path; without a provider or
            // model nothing is touched.
            var positionProvider = m_provider.GetService<PositionProvider>();
            if (positionProvider != null)
            {
                var position = positionProvider.Model;
                if (position != null)
                {
                    var viewModel = m_provider.GetService<ConcreteEdgeDistancesViewModel>();
                    var varnameService = m_provider.GetService<IVarNameService>();

                    // C11 and C12 are plain variable operands from the var name service whatever
                    // the design code.
                    viewModel.C11.Operand = varnameService["Geometry.C11"].AsOperand();
                    viewModel.C12.Operand = varnameService["Geometry.C12"].AsOperand();

                    // For EOTAAUS, E1 and E2 show an equation: e with index 1, then " = ", then
                    // the Geometry.E1 operand minus x. Any other design code shows the bare
                    // variable.
                    if (position.Common.DesignCode == EDesignCode.EOTAAUS || position.Common.DesignCode == EDesignCode.EOTAAUS)
                    {
                        viewModel.E1.Operand = new Operation()
                        {
                            Operand1 = new VarnameOperand() { Name = "e", Index = "1" },
                            Operator = " = ",
                            Operand2 = new Operation() { Operand1 = varnameService["Geometry.E1"].AsOperand(), Operator = "-", Operand2 = new VarnameOperand() { Name = "x" } }
                        };

                        viewModel.E2.Operand = new Operation()
                        {
                            Operand1 = new VarnameOperand() { Name = "e", Index = "2" },
                            Operator = " = ",
                            Operand2 = new Operation() { Operand1 = varnameService["Geometry.E2"].AsOperand(), Operator = "-", Operand2 = new VarnameOperand() { Name = "x" } }
                        };
                    }
                    else
                    {
                        viewModel.E1.Operand = varnameService["Geometry.E1"].AsOperand();
                        viewModel.E2.Operand = varnameService["Geometry.E2"].AsOperand();
                    }
                }
            }
        }
    }
}
