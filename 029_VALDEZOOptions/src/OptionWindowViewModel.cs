/*
 * Supplies the option window's title, section headings and button labels from localized resources,
 * and holds the option service it was built with. Its SetDefaultCommand resets every option when
 * the service is the concrete OptionService.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using VALDEZO.Contracts;
using VALDEZO.Options.Resources;
using VALDEZO.Windows.Commands;

namespace VALDEZO.Options
{
    class OptionWindowViewModel : IViewModel
    {
        #region Fields

        private IOptionService m_optionService;

        #endregion Fields

        /// <summary>
        /// Takes the concrete service but stores it through the interface-typed OptionService
        /// property.
        /// </summary>
        public OptionWindowViewModel(OptionService optionService)
        {
            OptionService = optionService;
            SetDefaultCommand = new ActionCommand(setDefault);
        }

        #region Properties

        public string Title
        {
            get { return GeneralResource.Title; }
        }

        public string Options_Header
        {
            get { return GeneralResource.OptionsHeader; }
        }

        public ActionCommand SetDefaultCommand { get; set; }

        public string SetDefaultDescription
        {
            get { return GeneralResource.DefaultAll; }
        }

        public string OkDescription
        {
            get { return GeneralResource.Ok; }
        }

        public string CancelDescription
        {
            get { return GeneralResource.Cancel; }
        }

        public string Calculation_Description
        {
            get { return OptionCalculationResource.Calculation; }
        }

        public string OptionPositionManagement_Description
        {
            get { return GeneralResource.PositionManagement; }
        }

        public string Update_Description
        {
            get { return UpdateResource.Update; }
        }

        public string UpdateOnStart_Description
        {
            get { return UpdateResource.CheckForUpdatesAtProgrammStart; }
        }

        public string SetMeasurementsOnDesignCodeChange_Description
        {
            get { return UpdateResource.SetMeasurementUnitsOnDesignCodeChange; }
        }

        public IOptionService OptionService
        {
            [DebuggerStepThrough]
            get
            {
                return m_optionService;
            }

            set
            {
                // Raises PropertyChanged only when a different instance is assigned.
                if (value != OptionService)
                {
                    m_optionService = value;
                    firePropertyChangedEvent(nameof(OptionService));
                }
            }
        }
        #endregion Properties

        #region Events IViewModel Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events INotifyPropertyChanged Members

        #region Methods IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ignores the command parameter; resetting needs the concrete OptionService, so any other
        /// IOptionService implementation, or null, does nothing.
        /// </summary>
        void setDefault(object parameter)
        {
            if (OptionService is OptionService)
            {
                ((OptionService)OptionService).SetDefault();
            }
        }

        void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Methods
    }
}
