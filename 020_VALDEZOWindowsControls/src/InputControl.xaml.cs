/*
 * Code-behind for an input view whose four command buttons take their parameters from the view
 * model. Calculation and apply carry Position, while back and forward carry WorkPlaces. The
 * constructor sets the first parameters, and the two handlers reassign them when Position or
 * ActiveInputViewModel changes. Each update goes through refreshButtonCommand so the buttons
 * re-check whether their commands can run.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using VALDEZO.Contracts;
using VALDEZO.ViewModel;
using VALDEZO.ViewModel.Loads;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for InputControl.xaml
    /// </summary>
    public partial class InputControl : InputControlBase<InputControlViewModel>
    {
        #region - ctors and disposable -

        public InputControl()
        {
            // Set before InitializeComponent so bindings created while the XAML loads already see
            // the view model.
            DataContext = ViewModel;

            InitializeComponent();

            refreshButtonCommand(btnCalculation, ViewModel.Position);
            refreshButtonCommand(btnApply, ViewModel.Position);
            refreshButtonCommand(btnBack, ViewModel.WorkPlaces);
            refreshButtonCommand(btnForward, ViewModel.WorkPlaces);

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActiveInputViewModel")
            {
                if (ViewModel.ActiveInputViewModel.GetType() == typeof(TabInputControlViewModel))
                {
                    refreshButtonCommand(btnBack, ViewModel.WorkPlaces);
                    refreshButtonCommand(btnForward, ViewModel.WorkPlaces);
                }

                // The type match is exact, so subclasses of either view model leave the parameters
                // unchanged. On the overview, back and forward get a null parameter.
                if (ViewModel.ActiveInputViewModel.GetType() == typeof(OverviewInputControlViewModel))
                {
                    refreshButtonCommand(btnBack, null);
                    refreshButtonCommand(btnForward, null);

                }
            }
        }

        #endregion - ctors and disposable -

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Position")
            {
                refreshButtonCommand(btnCalculation, ViewModel.Position);
                refreshButtonCommand(btnApply, ViewModel.Position);
            }
        }

        /// <summary>
        /// Clearing and reassigning Command makes WPF hook the command again and re-query
        /// CanExecute with the new parameter. The parameter must be set first, because changing it
        /// alone leaves the enabled state stale.
        /// </summary>
        private void refreshButtonCommand(Button target, object parameter)
        {
            target.CommandParameter = parameter;
            ICommand command = target.Command;
            target.Command = null;
            target.Command = command;
        }
    }

}
