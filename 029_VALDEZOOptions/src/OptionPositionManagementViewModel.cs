/*
 * Shows how positions are created as two complementary booleans for the view. Both booleans are
 * backed by a single mode field, which is copied from the option service when the view model is
 * built. Setting either boolean also raises the change event for the other one.
 */
using System;
using System.ComponentModel;
using VALDEZO.Contracts;
using VALDEZO.Options.Resources;
using VALDEZO.Services;

namespace VALDEZO.Options
{
    class OptionPositionManagementViewModel : IViewModel
    {
        #region Fields

        private IOptionService optionService;

        /// <summary>
        /// Local copy of the creation mode; both boolean properties read and write it.
        /// </summary>
        private ECreatePositionsWith createPositions;

        #endregion Fields

        #region Constructors

        public OptionPositionManagementViewModel()
        {
            if (DependencyHelper.IsDesignMode)
                return;
            optionService = ApplicationServices.getService<IOptionService>();
            // Takes a snapshot of the option at construction time; later changes to the option
            // service are not picked up.
            createPositions = optionService.CreatePositions.Value;
        }

        #endregion Constructors

        #region Events IViewModel Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events INotifyPropertyChanged Members

        #region Properties

        public string CreatePositionWithApplyButton_Description
        {
            get { return GeneralResource.DefaultFirstYouHaveToEditDataOfAPositionAndInsertThemIntoTheProjectExplorerAfterwards; }
        }

        public bool CreatePositionWithApplyButton_Value
        {
            set
            {
                // False selects the other mode, so exactly one of the two booleans is true at any
                // time.
                if (value)
                {
                    createPositions = ECreatePositionsWith.ApplyButton;
                }
                else
                {
                    createPositions = ECreatePositionsWith.SeperateButton;
                }
                // Both names are raised because changing one mode flips the other property's value
                // as well.
                firePropertyChanged(nameof(CreatePositionWithApplyButton_Value));
                firePropertyChanged(nameof(CreatePositionWithSeperateButtons_Value));
            }

            get { return createPositions == ECreatePositionsWith.ApplyButton; }
        }

        public string CreatePositionWithSeperateButtons_Description
        {
            get { return GeneralResource.AlternativeFirstYouHaveToCreateANewPositionAfterEditingDataTheCurrentPositionIncludingDataIsInsertedIntoTheProjectExplorer; }
        }

        public bool CreatePositionWithSeperateButtons_Value
        {
            // Mirror of CreatePositionWithApplyButton_Value: true selects separate buttons and
            // false selects the apply button.
            set
            {
                if (value)
                {
                    createPositions = ECreatePositionsWith.SeperateButton;
                }
                else
                {
                    createPositions = ECreatePositionsWith.ApplyButton;
                }
                firePropertyChanged(nameof(CreatePositionWithSeperateButtons_Value));
                firePropertyChanged(nameof(CreatePositionWithApplyButton_Value));
            }

            get { return createPositions == ECreatePositionsWith.SeperateButton; }
        }

        #endregion Properties

        #region Methods

        void firePropertyChanged(string propertyName)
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
        }

        #endregion
    }
}
