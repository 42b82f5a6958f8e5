using SellaVia.Common;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// ShowDialogWindow lets the user edit all options. Changes are reported through
    /// PropertyChanged.
    /// </summary>
    public interface IOptionService : IService, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Option bei Programstart nach Updates suchen.
        /// </summary>
        IOption<bool> IsSearchForProgramUpdates { get; }

        /// <summary>
        /// Optionen für die 3D-Darstellung
        /// </summary>
        IOptions3D Options3D { get; }

        /// <summary>
        /// Optionen für die Berechnung
        /// </summary>
        IOptionsCalculation OptionsCalculation { get; }

        IOption<string> AlternativeDefaultPrinter { get; }

        /// <summary>
        /// When this is set, changing the design code also changes the measurement units.
        /// </summary>
        IOption<bool> SetMeasurementsOnDesignCodeChange { get; }

        IOption<bool> PrintexportAllowedWhenHighDPI { get; }

        IOption<ECreatePositionsWith> CreatePositions { get; }
        #endregion

        #region Methods

        void ShowDialogWindow();

        #endregion
    }
}
