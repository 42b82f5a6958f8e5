/*
 * Extends ControlBase with load-time wiring: on Loaded the control either adopts a ViewModelType
 * found in its DataContext or publishes its own view model as DataContext, and subscribes to the
 * culture-change command. On Unloaded it unsubscribes and records the current culture, so a change
 * made in between is replayed on the next Loaded. The ViewModel override also forwards Loaded and
 * Unloaded to the view model.
 */
using VALDEZO.ViewModel;
using VALDEZO.Windows.Commands;
using System.Globalization;
using System.Windows;


namespace VALDEZO.Windows.Controls
{
    public class InputControlBase<ViewModelType> : ControlBase<ViewModelType> where ViewModelType : ViewModelBase, new()
    {
        private bool m_cultureChangedAttached;
        private CultureInfo m_unloadedCulture;
        #region Constructor
        /// <summary>
        /// The parameterless form always creates a view model automatically.
        /// </summary>
        public InputControlBase() : this(true)
        {
        }

        public InputControlBase(bool viewModelAutoInstance = false) : base(viewModelAutoInstance)
        {
            // Runs after the base constructor, so an auto-created view model's OnLoaded handler is
            // attached first and is invoked before this control's OnLoaded.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloadedDetachCulture;
        }

        private void OnUnloadedDetachCulture(object sender, RoutedEventArgs e)
        {
            if (m_cultureChangedAttached)
            {
                CommandProvider.cmdCultureChange.Executed -= OnCultureChanged;
                m_cultureChangedAttached = false;
                // Remembered so that a culture change missed while unloaded is caught up on the
                // next Loaded.
                m_unloadedCulture = CommandProvider.cmdCultureChange.CurrentCulture;
            }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Sets/Gets the viewModel
        /// </summary>
        protected override ViewModelType ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (ViewModel != null)
                {
                    this.Loaded -= ViewModel.OnLoaded;
                    this.Unloaded -= ViewModel.OnUnLoaded;
                }

                base.ViewModel = value;

                if (ViewModel != null)
                {
                    this.Loaded += ViewModel.OnLoaded;
                    this.Unloaded += ViewModel.OnUnLoaded;
                    // Loaded has already fired for a loaded control, so the new view model would
                    // otherwise never receive it.
                    if (this.IsLoaded)
                    {
                        ViewModel.OnLoaded(this, new RoutedEventArgs());
                    }
                }
            }
        }
        #endregion
        #region Methods
        protected override void OnUpdate(object sender, System.EventArgs e)
        {
            // Clearing DataContext before reassigning the same instance forces every binding to
            // re-evaluate; assigning the same object alone would raise no change.
            this.DataContext = null;
            this.DataContext = this.ViewModel;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is ViewModelType && DataContext != null)
            {
                ViewModel = (ViewModelType)DataContext;
            }
            else
            {
                DataContext = ViewModel;
            }
            // The flag keeps repeated Loaded events from adding the handler twice.
            if (m_cultureChangedAttached == false)
            {
                CommandProvider.cmdCultureChange.Executed += OnCultureChanged;
                m_cultureChangedAttached = true;

                var culture = CommandProvider.cmdCultureChange.CurrentCulture;
                // Example: unloaded under de-DE and reloaded under en-US, the view model gets new
                // en-US and old de-DE; no call is made if nothing changed or the control was never
                // unloaded.
                if (m_unloadedCulture != null && !m_unloadedCulture.Equals(culture))
                {
                    OnCultureChanged(CommandProvider.cmdCultureChange, culture, m_unloadedCulture);
                }
            }
        }

        private void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }

        private void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            ViewModel.OnCultureChanged(sender, newCulture, oldCulture);
        }
        #endregion
    }
}
