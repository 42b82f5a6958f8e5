/*
 * Generic UserControl base that holds a view model of ViewModelType and fetches an IControlService
 * when it is constructed. The ViewModel setter moves the PropertyChanged and Update subscriptions
 * from the old view model to the new one and routes them to the virtual OnPropertyChanged and
 * OnUpdate hooks, which do nothing here and can be overridden by derived controls.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel;
using System;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    public class ControlBase<ViewModelType> : UserControl where ViewModelType : ViewModelBase, new()
    {
        private ViewModelType m_viewModel;
        private IControlService m_controlService;

        #region Constructor
        public ControlBase(bool viewModelAutoInstance = false)
            : base()
        {
            // The setter runs here, inside the base constructor, so an overriding setter in a
            // derived class executes before that class's own constructor body; IsLoaded is still
            // false, so DataContext is not set yet.
            if (viewModelAutoInstance)
            {
                this.ViewModel = new ViewModelType();
            }

            ControlService = VALDEZO.Services.ApplicationServices.getService<IControlService>();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the viewModel
        /// </summary>
        protected virtual ViewModelType ViewModel
        {
            get => m_viewModel;
            set
            {
                // Unhooking the old view model first keeps a replaced instance from still calling
                // into this control.
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged -= OnPropertyChanged;
                    ViewModel.Update -= OnUpdate;
                }

                m_viewModel = value;

                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged += OnPropertyChanged;
                    ViewModel.Update += OnUpdate;
                }

                // Before loading, DataContext is left alone; InputControlBase assigns it in its
                // Loaded handler.
                if (this.IsLoaded)
                {
                    this.DataContext = value;
                }
            }
        }

        public IControlService ControlService
        {
            get => m_controlService;
            private set => m_controlService = value;
        }
        #endregion
        #region Methods
        /// <summary>
        /// EventHandler to call if a property of the viewModel changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// EventHandler to call if the viewModel updates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnUpdate(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
