/*
 * Binds two boolean calculation options from the application's option service to the view, each
 * with a localized label. The constructor resolves the service and subscribes to the calculation
 * options' changes, except in design mode, where the service stays null. Dispose removes that
 * subscription again.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VALDEZO.Contracts;
using VALDEZO.Options.Resources;
using VALDEZO.Services;

namespace VALDEZO.Options
{
    class OptionCalculationViewModel : IViewModel
    {
        #region Fields

        private IOptionService optionService = null;

        #endregion Fields

        #region Constructors

        public OptionCalculationViewModel()
        {
            // Returning early in the designer leaves optionService null and skips the
            // subscription.
            if (DependencyHelper.IsDesignMode)
                return;
            optionService = ApplicationServices.getService<IOptionService>();
            if (optionService != null)
                optionService.OptionsCalculation.PropertyChanged += OptionsCalculation_PropertyChanged;
        }

        #endregion Constructors

        #region Events IViewModel Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events INotifyPropertyChanged Members

        /// <summary>
        /// Only a change to the 103 percent option is forwarded; the incoming name has the form
        /// "&lt;option&gt;.Value", so the comparison adds that suffix.
        /// </summary>
        private void OptionsCalculation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(optionService.OptionsCalculation.MaxStressUtilization103Percent) + ".Value")
            {
                firePropertyChangedEvent(nameof(MaxStressUtilization103Percent_Value));
            }
        }

        #region Properties

        public string MaxStressUtilization103Percent_Description
        {
            get { return OptionCalculationResource.AllowUtilizationTo103; }
        }

        public bool MaxStressUtilization103Percent_Value
        {
            set
            {
                // Compares first and writes only on a real change; the write goes through
                // Option<bool>.
                if (optionService.OptionsCalculation.MaxStressUtilization103Percent.Value != value)
                    ((Option<bool>)optionService.OptionsCalculation.MaxStressUtilization103Percent).Value = value;
            }

            get
            {
                return optionService.OptionsCalculation.MaxStressUtilization103Percent.Value;
            }
        }

        public string CalculateAutomaticallyAfterPositionChange_Description
        {
            get { return OptionCalculationResource.CalculateAutomaticallyAfterPositionChange; }
        }

        public bool CalculateAutomaticallyAfterPositionChange_Value
        {
            set
            {
                // Same compare-then-write through Option<bool> as the 103 percent setter.
                if (optionService.OptionsCalculation.CalculateAutomaticallyAfterPositionChange.Value != value)
                    ((Option<bool>)optionService.OptionsCalculation.CalculateAutomaticallyAfterPositionChange).Value = value;
            }

            get
            {
                return optionService.OptionsCalculation.CalculateAutomaticallyAfterPositionChange.Value;
            }
        }

        #endregion Properties

        #region Methods

        void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Methods

        #region Methods IDisposable Members

        public void Dispose()
        {
            // Unsubscribes the handler added in the constructor; the null check covers the
            // design-mode case.
            if (optionService != null)
                optionService.OptionsCalculation.PropertyChanged -= OptionsCalculation_PropertyChanged;
        }

        #endregion
    }
}
