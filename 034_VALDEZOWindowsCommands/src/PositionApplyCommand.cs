using SellaVia.Common;
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace VALDEZO.Windows.Commands
{
    /// <summary>
    /// Stores the edited position into the current component, either as a new entry or replacing an
    /// existing one. It attaches to the view controller to follow renames.
    /// </summary>
    public class PositionApplyCommand : System.Windows.Input.ICommand, IView
    {
        #region Fields

        private IDataElementService m_elementService;

        #endregion

        #region Ctors

        public PositionApplyCommand()
        {
            m_elementService = ApplicationServices.getService<IDataElementService>();

            VALDEZO.Contracts.IViewController viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
            if (viewController != null)
                viewController.Attach(this);
        }

        #endregion

        #region ICommand members

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // The object overload resolves the element like Execute and applies the typed rules.
            if (parameter == null)
                parameter = ApplicationServices.getService<VALDEZO.Contracts.IViewController>().Model;

            return CanExecute(parameter as StructureElement);
        }

        public void Execute(object parameter)
        {
            // Null falls back to the current view model, so callers need not pass the position.
            if (parameter == null)
                parameter = ApplicationServices.getService<VALDEZO.Contracts.IViewController>().Model;

            // A model that is not a StructureElement arrives as null.
            Execute(parameter as StructureElement);
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A rename or a new model re-queries, since the typed CanExecute depends on the element
            // text.
            if ((e.PropertyName == "Name" || e.PropertyName == "IModel") && CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Public methods

        public bool CanExecute(StructureElement parameter)
        {
            // Refused in cloud mode and for elements without text.
            return ProgramProperties.ProgramMode != EProgramMode.Cloud && parameter != null && !string.IsNullOrEmpty(parameter.Text);
        }

        public void Execute(StructureElement parameter)
        {
            IOptionService optionService = ApplicationServices.getService<IOptionService>();
            StructureData root = m_elementService.Root;

            VALDEZO.Contracts.IViewController viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();

            IPosition position = parameter as IPosition;

            // The position-creation option decides between renaming the selected entry and
            // matching an existing entry.
            switch (optionService.CreatePositions.Value)
            {
                case ECreatePositionsWith.SeperateButton:

                    // When a position is selected, it is renamed and replaced in place instead of
                    // adding a new entry.
                    if (root.SelectedElement is StructurePosition)
                    {
                        bool foundExistingPos = false;

                        // Search through the whole CurrentComponent (which is a bundle or a parts list) if 
                        // there is a position (without the Header) with the same name.
                        foreach (StructureElement element in root.CurrentComponent.List)
                        {
                            // The selected entry itself is skipped, so applying it again under its
                            // own name raises no prompt.
                            if (element.Text == position.Name && !element.Equals(root.SelectedElement))
                            {

                                MessageBoxResult result = MessageBox.Show("A position with the same name is already existing! Would you like to continue?",
                                    Properties.Resources.Information, MessageBoxButton.YesNo, MessageBoxImage.Question);

                                // Yes proceeds with the rename; only No sets foundExistingPos and
                                // cancels.
                                if (result != MessageBoxResult.No)
                                    break;

                                foundExistingPos = true;
                                break;

                            }
                        }

                        if (!foundExistingPos)
                        {
                            // set text
                            (root.SelectedElement as StructureElement).Text = position.Name;

                            // refresh results at position from CalcService (for statistics of parts list)
                            RefreshResults(parameter as IPosition);

                            // replace datastructure
                            viewController.ReplaceDataElement(root.SelectedElement as StructureElement, position as StructureElement);
                        }
                    }
                    else
                    {
                        // refresh results at position from CalcService (for statistics of parts list)
                        RefreshResults(parameter as IPosition);

                        // With no position selected, the element is added as a new entry.
                        m_elementService.Add(parameter);
                    }

                    break;

                default:

                    // Other options match by containment in the current component; an existing
                    // match is replaced only after the user confirms.
                    if (m_elementService.Constains((DataElement)parameter))
                    {
                        if (MessageBox.Show(Properties.Resources.WouldYouLikeToOverwriteTheExistingPosition, Properties.Resources.Information, MessageBoxButton.YesNo, MessageBoxImage.Asterisk)
                            == MessageBoxResult.Yes)
                        {
                            // refresh results at IPosition from CalcService (necessary for printing, cuttingparts list)
                            RefreshResults(parameter as IPosition);

                            // replace datastructure
                            m_elementService.ReplaceDataElement(m_elementService.GetCurrentComponentElement((DataElement)parameter), parameter);
                        }
                    }
                    else
                    {
                        // refresh results at IPosition from CalcService (statistics of parts list)
                        RefreshResults(parameter as IPosition);

                        m_elementService.Add(parameter);
                    }

                    break;
            }
        }

        /// <summary>
        /// Checks whether the position should be overwritten and performs overwritting on demand
        /// </summary>
        /// <param name="parameter">The new position to set or add</param>
        /// <returns>If true the position was set or added, whether its false, the result remain unchanged</returns>
        public bool Apply(StructureElement parameter)
        {
            // Same flow as the default branch of Execute, but reports the outcome; declining
            // leaves result false.
            bool result = false;

            if (m_elementService.Constains(parameter))
            {
                result = MessageBox.Show(Properties.Resources.WouldYouLikeToOverwriteTheExistingPosition, Properties.Resources.Information, MessageBoxButton.YesNo, MessageBoxImage.Asterisk)
                        == MessageBoxResult.Yes;

                if (result)
                {
                    RefreshResults(parameter as IPosition);
                    m_elementService.ReplaceDataElement(m_elementService.GetCurrentComponentElement(parameter), parameter);
                }
            }
            else
            {
                RefreshResults(parameter as IPosition);
                m_elementService.Add(parameter);
                result = true;
            }
            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies the selected rail and bolt names from the calculation service and derives the
        /// status. Neither selected gives None; otherwise OK if the calculation succeeded,
        /// else NotErrorFree. Called before every add or replace so the stored entry carries these
        /// values.
        /// </summary>
        private void RefreshResults(IPosition position)
        {
            // Elements that are not positions are stored without a refresh.
            if (position != null)
            {
                ICalculationService calcService = ApplicationServices.getService<ICalculationService>();

                // A missing selection is stored as an empty string.
                position.Results.Rail = calcService.SelectedRail != null ? calcService.SelectedRail.Name : string.Empty;
                position.Results.Bolts = calcService.SelectedBolt != null ? calcService.SelectedBolt.Name : string.Empty;

                if (calcService.SelectedRail == null && calcService.SelectedBolt == null)
                {
                    position.Status = EPositionStatus.None;
                }
                else if (calcService.IsSuccessful)
                {
                    position.Status = EPositionStatus.OK;
                }
                else
                {
                    position.Status = EPositionStatus.NotErrorFree;
                }
            }
        }

        #endregion
    }
}
