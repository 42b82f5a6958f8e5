/*
 * Holds a text and a value derived from it, both bindable. By default the value follows the text
 * one way: blank or whitespace text gives null, and any other text is passed through unchanged.
 * TwoWayTextViewModel<T> swaps that link for a two-way binding with caller-supplied converters and
 * types Value as T.
 */
using FentaVan.Bindings;
using SellaVia.WPF.Controlls;
using FentaVan.Extensions;
using System;
using System.ComponentModel;


namespace VALDEZO.ViewModel
{
    public class TextViewModel : AbstractBindableViewModel
    {
        private readonly static PropertyChangedEventArgs m_valueArgs = EventExtensions.CreatePropertyChangedArgs<TextViewModel>(o => o.Value);
        private readonly static PropertyChangedEventArgs m_textArgs = EventExtensions.CreatePropertyChangedArgs<TextViewModel>(o => o.Text);
        private readonly static PropertyChangedEventArgs m_valueTypeArgs = EventExtensions.CreatePropertyChangedArgs<TextViewModel>(o => o.ValueType);

        private object m_value = null;
        private string m_text = null;
        private ValueTypeOf m_valueType = ValueTypeOf.STRING;

        public TextViewModel()
        {
            m_bindings.AddOneWay(
                () => Text,
                () => Value,
                ConvertTextToValue);
        }

        public object Value
        {
            get => m_value;
            set
            {
                DebugOutput($"entry Value.set (current={m_value}; value={value})");
                // Object operands make this a reference comparison, so an equal string or boxed
                // number held in a different instance still counts as a change.
                if (value != m_value)
                {
                    DebugOutput("set Value.set");
                    m_value = value;
                    firePropertyChangedEvent(m_valueArgs);
                    DebugOutput("PropertyChanged Value.set");
                }
            }
        }

        public string Text
        {
            get => m_text;
            set
            {
                if(!String.Equals(m_text, value))
                {
                    m_text = value;
                    firePropertyChangedEvent(m_textArgs);
                }
            }
        }

        public ValueTypeOf ValueType
        {
            get => m_valueType;
            set
            {
                if(!Object.Equals(m_valueType, value))
                {
                    m_valueType = value;
                    firePropertyChangedEvent(m_valueTypeArgs);
                }
            }
        }

        public String DebugName 
        { 
            get; 
            set; 
        }

        protected virtual Object ConvertTextToValue(String text)
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            return text;
        }

        protected void DebugOutput(string message)
        {
            if (String.IsNullOrEmpty(DebugName))
            {
                return;
            }
        }
    }

    public class TwoWayTextViewModel<T> : TextViewModel
    {
        protected TwoWayTextViewModel()
        {
            // Only exactly int or double match here, because value types have no subtypes; int?,
            // long or decimal get STRING.
            if(typeof(int).IsAssignableFrom(typeof(T)))
            {
                ValueType = ValueTypeOf.INTEGER;
            }
            else if(typeof(double).IsAssignableFrom(typeof(T)))
            {
                ValueType = ValueTypeOf.DECIMAL;
            }
            else
            {
                ValueType = ValueTypeOf.STRING;
            }
        }

        public TwoWayTextViewModel(Func<String, T> forwardConverter, Func<T, String> reverseConverter) : this()
        {
            // Storing default(T) first keeps the typed getter from failing on a null cast when T
            // is a value type.
            Value = default(T);
            // The base constructor's one-way Text to Value binding is disposed and removed so that
            // only the converter pair below drives the link; each binding must be IDisposable or
            // the cast throws.
            foreach (var binding in m_bindings)
            {
                ((IDisposable)binding).Dispose();
            }
            m_bindings.Clear();
            m_bindings.AddTwoWay(
                ()=>Text, 
                ()=>Value, 
                forwardConverter, 
                reverseConverter, 
                default(T));
        }

        public new T Value
        {
            // Throws if the base Value holds null while T is a value type, or holds an object of
            // another type.
            get => (T)base.Value;
            set => base.Value = value;
        }
    }
}
