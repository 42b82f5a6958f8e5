/*
 * View models for simple controls. Each property setter compares the new value with the stored
 * one. Only when they differ does it store the value and raise a change notification through the
 * base class, using a pre-built PropertyChangedEventArgs. DescribableContentViewModel holds a
 * description, a visibility flag, an operand symbol and an untyped input. Its generic subclass
 * exposes that input as T, and ImageSourceViewModel holds an image source string and its own
 * visibility flag.
 */
using FentaVan.Formula;
using FentaVan.WPF.Controls;
using System;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Implement only view model for control.
    /// </summary>
    public class DescribableContentViewModel : AbstractControlViewModel
    {
        #region Fileds
        /// <summary>
        /// These static args are built once and passed on every change notification, so raising an
        /// event creates no new args. Each name string must match its property name exactly for
        /// bindings to refresh.
        /// </summary>
        protected static readonly PropertyChangedEventArgs m_descriptionArgs = new PropertyChangedEventArgs("Description");
        protected static readonly PropertyChangedEventArgs m_isVisibleArgs = new PropertyChangedEventArgs("IsVisible");
        protected static readonly PropertyChangedEventArgs m_symbolArgs = new PropertyChangedEventArgs("Symbol");
        protected static readonly PropertyChangedEventArgs m_inputArgs = new PropertyChangedEventArgs("Input");

        private IOperand m_symbol;
        private Object m_input;
        private String m_description = String.Empty;
        private Boolean m_isVisible = true;
        #endregion

        #region Construct and Destruct
        public DescribableContentViewModel()
        {
        }
        #endregion

        #region Properties
        public String Description
        {
            get { return m_description; }
            set
            {
                // String.Equals here is ordinal and case-sensitive, so changing "abc" to "ABC"
                // counts as a change and raises Description.
                if (!String.Equals(m_description, value))
                {
                    m_description = value;
                    firePropertyChangedEvent(m_descriptionArgs);
                }
            }
        }

        public Boolean IsVisible
        {
            get { return m_isVisible; }
            set
            {
                if (!Boolean.Equals(m_isVisible, value))
                {
                    m_isVisible = value;
                    firePropertyChangedEvent(m_isVisibleArgs);
                }
            }
        }

        public IOperand Symbol
        {
            get { return m_symbol; }
            set
            {
                // Identity, not value, decides a change: assigning a different operand object that
                // compares equal still raises Symbol.
                if (!ReferenceEquals(m_symbol, value))
                {
                    m_symbol = value;
                    firePropertyChangedEvent(m_symbolArgs);
                }
            }
        }

        public object Input
        {
            get { return m_input; }
            set
            {
                // Object.Equals copes with null on either side and uses the value's own Equals, so
                // replacing a boxed 5 with another boxed 5 raises nothing.
                if (!Object.Equals(m_input, value))
                {
                    m_input = value;
                    firePropertyChangedEvent(m_inputArgs);
                }
            }
        }
        #endregion

        #region Methods
        #endregion
    }
    public class DescribableContentViewModel<T> : DescribableContentViewModel, IContentViewModel<T>
    {
        #region Construct and Destruct
        public DescribableContentViewModel() : base()
        {
            // For a reference T this is null, equal to the initial field, so no event fires. For a
            // value T such as int it stores a boxed 0, which differs from null, raises Input and
            // lets the getter's cast succeed.
            this.Input = default(T);
        }
        #endregion

        #region Properties

        //NOTE: 이렇게 구현하면 Reflection에서 List 형식의 Property를 판단하지 못하게 된다. 이렇게 하려면 base Property의 Atrtibute들을 복사하여 적용해 줘야 한다.
        public new T Input
        {
            // The unboxing cast requires the base value to be a T, or null when T is a reference
            // type; any other value set through the base property makes this getter throw.
            get { return (T)base.Input; }
            set { base.Input = value; }
        }
        #endregion
    }

    public class ImageSourceViewModel : AbstractControlViewModel
    {
        private static readonly PropertyChangedEventArgs m_sourceArgs = new PropertyChangedEventArgs("Source");
        private static readonly PropertyChangedEventArgs m_isVisibleArgs = new PropertyChangedEventArgs("IsVisible");

        private String m_source = String.Empty;
        private Boolean m_isVisible = true;

        public ImageSourceViewModel()
        {
        }

        public String Source
        {
            get { return m_source; }
            set
            {
                // The comparison ignores case under the invariant culture, so changing "Img.png"
                // to "img.png" neither stores the new casing nor raises Source.
                if (!String.Equals(m_source, value, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_source = value;
                    firePropertyChangedEvent(m_sourceArgs);
                }
            }
        }

        public Boolean IsVisible
        {
            get { return m_isVisible; }
            set
            {
                if (!Boolean.Equals(m_isVisible, value))
                {
                    m_isVisible = value;
                    firePropertyChangedEvent(m_isVisibleArgs);
                }
            }
        }
    }
}
