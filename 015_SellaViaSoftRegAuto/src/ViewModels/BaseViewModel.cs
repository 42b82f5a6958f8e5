using System;
using System.ComponentModel;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    /// <summary>
    /// Base of the registration view models: change notification for the bindings, and Update to
    /// re-read every binding after a language change.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised by Update, so the hosting view model refreshes itself too.</summary>
        public event EventHandler DoUpdate;

        /// <summary>Re-reads every binding of this view model and tells the host.</summary>
        public void Update()
        {
            firePropertyChanged(string.Empty);
            DoUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>An empty name stands for all properties.</summary>
        protected void firePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void firePropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }
    }
}
