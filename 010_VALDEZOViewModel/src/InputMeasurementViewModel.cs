/*
 * Pairs a header with a measurement input and keeps their unit, visibility and enabled state in
 * step with this view model's own Unit, IsVisible and IsEnabled.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class InputMeasurementViewModel : InputViewModel<HeaderViewModel, MeasurementViewModel>
    {
        private static readonly PropertyChangedEventArgs m_unitArgs
            = EventExtensions.CreatePropertyChangedArgs<InputMeasurementViewModel>(o => o.Unit);

        private MeasurementUnit m_unit;

        public InputMeasurementViewModel()
        {
            // Each property is bound two ways to both Header and Content, so this object sits
            // between them; the base constructor has already set Header and Content to their
            // defaults.
            m_bindings.AddTwoWay(() => Unit, () => Header.Unit);
            m_bindings.AddTwoWay(() => Unit, () => Content.Unit);

            m_bindings.AddTwoWay(() => IsVisible, () => Header.IsVisible);
            m_bindings.AddTwoWay(() => IsVisible, () => Content.IsVisible);

            m_bindings.AddTwoWay(() => IsEnabled, () => Header.IsEnabled);
            m_bindings.AddTwoWay(() => IsEnabled, () => Content.IsEnabled);
        }

        public MeasurementUnit Unit
        {
            get => m_unit;
            set
            {
                if (m_unit != value)
                {
                    m_unit = value;
                    firePropertyChangedEvent(m_unitArgs);
                }
            }
        }
    }
}
