/*
 * Backs the dialog shown when a position is renamed. Dependency property callbacks chain the
 * state: setting StructurePosition copies its name into PositionName, and a change of PositionName
 * or DataElementService rechecks whether a position with that name already exists, which sets
 * PositionExistsWarning_Visible. Apply writes a renamed clone, replacing the existing entry when
 * the warning is on and adding a new one otherwise. Discard and Cancel only record the choice in
 * Arguments.
 */
using System;
using VALDEZO.Contracts;
using System.Windows;
using System.Windows.Controls;
using VALDEZO.Windows.Commands;
using System.Windows.Input;
using SellaVia.Data;
using SellaVia.Common;

namespace VALDEZO.ViewModel
{
    public class PositionChangeRequestDialogViewModel : ViewModelBase
    {
        public PositionChangeRequestDialogViewModel()
            : base()
        {
            // Only Apply is guarded; Discard and Cancel can always run.
            this.ApplyCommand = new ActionCommand(this.Apply, this.CanApply);
            this.DiscardCommand = new ActionCommand(this.Discard);
            this.CancelCommand = new ActionCommand(this.Cancel);
        }

        public string Title
        {
            // Joins both warning resources with a single space.
            get { return Resources.GeneralResource.PositionChangedWarning0 + " " + Resources.GeneralResource.PositionChangedWarning1; }
        }

        public string PositionName
        {
            get { return GetValue<string>(PositionNameProperty); }
            set { SetValue<string>(PositionNameProperty, value); }
        }

        public string PositionChangedWarning_Description0
        {
            get { return Resources.GeneralResource.PositionChangedWarning0; }
        }
        public string PositionChangedWarning_Description1
        {
            get { return Resources.GeneralResource.PositionChangedWarning1; }
        }

        public bool PositionExistsWarning_Visible
        {
            get { return GetValue<bool>(PositionExistsWarningVisibleProperty); }
            set { SetValue<bool>(PositionExistsWarningVisibleProperty, value); }
        }

        public string PositionExistsWarning_Description0
        {
            get { return Resources.GeneralResource.PositionExistsWarning0; }
        }

        public string PositionExistsWarning_Description1
        {
            get { return Resources.GeneralResource.PositionExistsWarning1; }
        }

        public System.Windows.Input.ICommand ApplyCommand
        {
            get;
            set;
        }

        public string Apply_Description
        {
            get { return Resources.GeneralResource.Apply; }
        }

        public System.Windows.Input.ICommand DiscardCommand
        {
            get;
            set;
        }

        public string Discard_Description
        {
            get { return Resources.GeneralResource.Discard; }
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get;
            set;
        }

        public string Cancel_Description
        {
            get { return Resources.LoadWizardResource.Cancel; }
        }

        #region Private Users
        /// <summary>
        /// Setting this reruns the existence check through OnServiceChanged.
        /// </summary>
        public IDataElementService DataElementService
        {
            get { return GetValue<IDataElementService>(DataElementServiceProperty); }
            set { SetValue<IDataElementService>(DataElementServiceProperty, value); }
        }

        /// <summary>
        /// Setting this copies its Position into PositionName through OnPropertyChanged.
        /// </summary>
        public StructurePosition StructurePosition
        {
            get { return GetValue<StructurePosition>(StructurePositionProperty); }
            set { SetValue<StructurePosition>(StructurePositionProperty, value); }
        }

        /// <summary>
        /// A plain property with no change notification; each command writes the user's choice into
        /// its Result when it is non-null.
        /// </summary>
        public PositionChangeEventArgs Arguments
        {
            get;
            set;
        }
        #endregion

        #region PropertyChanged
        public static readonly DependencyProperty StructurePositionProperty
            = AHTAObject.Register<StructurePosition, PositionChangeRequestDialogViewModel>("StructurePosition", null, OnPropertyChanged);

        public static readonly DependencyProperty PositionNameProperty
            = AHTAObject.Register<String, PositionChangeRequestDialogViewModel>("PositionName", string.Empty, OnPropertyChanged);

        public static readonly DependencyProperty DataElementServiceProperty
            = AHTAObject.Register<IDataElementService, PositionChangeRequestDialogViewModel>("DataElementService", null, OnServiceChanged);

        /// <summary>
        /// Unlike the other properties, its change callback is OnServiceChanged, and the override
        /// here only reacts to DataElementServiceProperty.
        /// </summary>
        public static readonly DependencyProperty PositionExistsWarningVisibleProperty
            = AHTAObject.Register<bool, PositionChangeRequestDialogViewModel>("PositionExistsWarning_Visible", false, OnServiceChanged);

        /// <summary>
        /// Cascades changes: a StructurePosition whose Position is "P1" sets PositionName to "P1",
        /// and that change runs the existence check with "P1". A null new position leaves
        /// PositionName as it was. The base call raises PropertyChanged when the old and new values
        /// differ.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == StructurePositionProperty)
            {
                if (args.NewValue != null)
                    this.PositionName = ((StructurePosition)args.NewValue).Position;
            }
            else if (args.Property == PositionNameProperty)
            {
                this.updatePositionExistsWarning(this.DataElementService, this.StructurePosition, (string)args.NewValue);
            }

            base.OnPropertyChanged(args);
        }

        protected override void OnServiceChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == DataElementServiceProperty)
            {
                // A null service leaves the warning flag unchanged.
                if (args.NewValue != null)
                    this.updatePositionExistsWarning((IDataElementService)args.NewValue, this.StructurePosition, this.PositionName);
            }

            base.OnServiceChanged(args);
        }
        #endregion

        #region Commands
        public bool CanApply(object parameter)
        {
            // All three are required, so an empty name disables Apply.
            return this.DataElementService != null && !string.IsNullOrEmpty(this.PositionName) && this.StructurePosition != null;
        }

        /// <summary>
        /// Result is recorded before the data changes. A clone carries the new name so the original
        /// StructurePosition keeps its old text.
        /// </summary>
        public void Apply(object parameter)
        {
            if (this.Arguments != null)
                this.Arguments.Result = EPositionChangeEventResult.Apply;

            var newPosition = this.StructurePosition.Clone();
            newPosition.Text = this.PositionName;

            // The warning flag doubles as the existence flag: an existing name replaces the entry
            // under the component that holds the current position, and a new name is added.
            if(this.PositionExistsWarning_Visible)
            {
                var parent = this.DataElementService.GetCurrentComponentElement(this.StructurePosition);
                this.DataElementService.ReplaceDataElement(parent, newPosition);
            }
            else
            {
                this.DataElementService.Add(newPosition, false);
            }
        }

        /// <summary>
        /// Records the choice only; no data is changed.
        /// </summary>
        public void Discard(object parameter)
        {
            if (this.Arguments != null)
                this.Arguments.Result = EPositionChangeEventResult.Discard;
        }

        /// <summary>
        /// Records the choice only; no data is changed.
        /// </summary>
        public void Cancel(object parameter)
        {
            if (this.Arguments != null)
                this.Arguments.Result = EPositionChangeEventResult.Cancel;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Checks a renamed clone against the service so the real position is never renamed. A
        /// missing service or position resets the warning to false.
        /// </summary>
        private void updatePositionExistsWarning(IDataElementService dataElementService, StructurePosition position, string newName)
        {
            bool exists = false;

            if (dataElementService != null && position != null)
            {
                var pos = position.Clone();
                pos.Text = newName;
                exists = dataElementService.Constains(pos);
            }

            this.PositionExistsWarning_Visible = exists;
            this.ApplyCommand.CanExecute(null);
        }
        #endregion
    }
}
