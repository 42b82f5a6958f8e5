/*
 * Describes a column or input header: a description text, an operand, a measurement unit and a
 * symbol. The symbol is derived: a one-way binding registered in the constructor fills it from the
 * unit's own symbol wrapped in square brackets, and each setter raises property-changed on a
 * change.
 */
using FentaVan.Bindings.Storage;
using FentaVan.Extensions;
using FentaVan.Formula;
using SellaVia.Measurement;
using System;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class HeaderViewModel : AbstractBindableViewModel
    {
        private static readonly PropertyChangedEventArgs m_descriptionArgs
            = EventExtensions.CreatePropertyChangedArgs<HeaderViewModel>(o => o.Description);

        private static readonly PropertyChangedEventArgs m_operandArgs
            = EventExtensions.CreatePropertyChangedArgs<HeaderViewModel>(o => o.Operand);

        private static readonly PropertyChangedEventArgs m_unitArgs
            = EventExtensions.CreatePropertyChangedArgs<HeaderViewModel>(o => o.Unit);

        private static readonly PropertyChangedEventArgs m_symbolArgs
            = EventExtensions.CreatePropertyChangedArgs<HeaderViewModel>(o => o.Symbol);

        private string m_description;

        private IOperand m_operand;

        private MeasurementUnit m_unit;

        private string m_symbol;

        public HeaderViewModel()
        {
            // Source is the path Unit.Symbol, target this Symbol, with the formatter applied on
            // the way: a unit whose symbol is "mm" gives "[mm]", and a null symbol, if passed
            // through, formats as "[]".
            m_bindings.AddOneWay(() => Unit.Symbol, () => Symbol, s => String.Format("[{0}]", s));
        }

        public string Description
        {
            get => m_description;
            set
            {
                if (!string.Equals(m_description, value))
                {
                    m_description = value;
                    firePropertyChangedEvent(m_descriptionArgs);
                }
            }
        }

        public IOperand Operand
        {
            get => m_operand;
            set
            {
                // IOperand is an interface, so != compares references; only a different instance
                // raises the event.
                if (m_operand != value)
                {
                    m_operand = value;
                    firePropertyChangedEvent(m_operandArgs);
                }
            }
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

        public string Symbol
        {
            get => m_symbol;
            set
            {
                // Reference comparison on strings: each String.Format call builds a new string, so
                // re-deriving the same text, such as "[mm]" again, still raises the event.
                if ((object)m_symbol != (object)value)
                {
                    m_symbol = value;
                    firePropertyChangedEvent(m_symbolArgs);
                }
            }
        }
    }
}
