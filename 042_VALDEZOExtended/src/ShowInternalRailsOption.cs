/*
 * Provides a boolean option that is exported twice, as the single IOption<bool> that PlusService
 * imports by name and as one entry in its Options collection. Value raises PropertyChanged only
 * when the value really changes, so PlusService forwards real changes only. SetDefault goes
 * through the same setter and raises the event only when the value was true.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using VALDEZO.Contracts;

namespace VALDEZO.Extended
{
    [Export(CompositionPoints.CompositionPoints.ShowInternalRails, typeof(IOption<bool>))]
    [Export(ExtensionPoints.ExtensionPoints.Options, typeof(IOption))]
    class ShowInternalRailsOption : IOption<bool>, INotifyPropertyChanged
    {

        public bool m_value;
        public event PropertyChangedEventHandler PropertyChanged;

        public ShowInternalRailsOption()
        {

        }

    

        /// <summary>
        /// The non-generic view returns Value boxed as an object.
        /// </summary>
        object IOption.Value
        {
            get { return Value; }
        }

        public bool Value
        {
            get { return m_value; }
            set
            {
                if (m_value != value)
                {
                    m_value = value;
                    firePropertyChangedEvent(nameof(Value));
                }
            }
        }

        public string Text
        {
            get
            {
                // The label comes from the assembly's resources, so it follows their culture.
                return Properties.Resources.ShowInternalRails;
            }
        }

        public void SetDefault()
        {
            Value = false;
        }

        protected void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
