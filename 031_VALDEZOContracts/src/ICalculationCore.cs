using SellaVia.Data;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Calculation of one variant, holding the rails, the selected bolt and rail, and the bolt
    /// proofs.
    /// </summary>
    public interface ICalculationCore: ICalculationBase
    {
        #region Properties

        /// <summary>
        /// Position of the selected rail within Rails.
        /// </summary>
        int RailLocationIndex { get; }

        /// <summary>
        /// ruft der Bolzennachweis auf
        /// </summary>
        IBoltProofTotal BoltProofTotal { get; }

        /// <summary>
        /// Get the busy status of the calculation
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Liste alle möglichen Schienen, aus den die Software im Schienenkatalog auswählen kann
        /// </summary>
        IList<IRail> Rails { get; }

        /// <summary>
        /// Aktuell selektierte Schraube bez. der Nachweise
        /// </summary>
        IBolt SelectedBolt { get; set; }
        /// <summary>
        /// Rail the proofs currently refer to.
        /// </summary>
        IRail SelectedRail { get; set; }

        /// <summary>
        /// Input loads and rails.
        /// </summary>
        ICalculationModel CalculationModel { get; set; }
        /// <summary>
        ///  Der Rechen-Service wird als erfolgreich berechnet, falls alle Nachweisberechnungen erfolgreich durchläuft
        /// </summary>
        bool IsSuccessful { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Cancel calculation process.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Discards the current results.
        /// </summary>
        void Clear();

        #endregion Methods
    }
}
