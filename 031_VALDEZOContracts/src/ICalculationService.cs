using System.Collections.Generic;

using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Main calculation service that runs the variants and reports to attached listeners.
    /// </summary>
    public interface ICalculationService : IAttachableService<ICalculationServiceListener>, IService, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Candidate rails for the calculation.
        /// </summary>
        IList<IRail> Rails { get; }

        /// <summary>
        /// Ermittelt die erste  Schienenprofilkandidat, welche alle Einwirkungen erfüllen kann
        /// </summary>
        IRail SelectedRail { get; set; }
        /// <summary>
        /// Rail chosen by the user instead of the automatic choice.
        /// </summary>
        IRail SetSelectedRailManual { get; set; }

        /// <summary>
        /// Ermittelt der erste nicht unter 5*d optimierte Schraubenkandidat, welcher alle Randbedingungen erfüllen kann
        /// </summary>
        IBolt SelectedBolt { get; set; }
        /// <summary>
        /// Bolt chosen by the user instead of the automatic choice.
        /// </summary>
        IBolt SetSelectedBoltManual { get; set; }

        /// <summary>
        /// enthält die Nachweise pro Belastung mit der maximalen Ausnutzung nach ICC, ETA, EOTA
        /// </summary>
        IBoltProofTotal BoltProofTotal { get; }

        #region Methods

        /// <summary>
        /// Ermittelt, ob die Berechnung erfolgreich ist, oder angehalten worden ist
        /// </summary>
        bool IsSuccessful { get; }

        /// <summary>
        /// Starts the calculation; listeners receive OnStarted.
        /// </summary>
        void Start();

        /// <summary>
        /// Ermittelt, ob die Berechnung gerade im Betrieb ist
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Löscht die aktuelle Berechnung
        /// </summary>
        void Clear();

        /// <summary>
        /// Bricht die aktuelle Berechnung ab
        /// </summary>
        void Cancel();

        /// <summary>
        /// Ermittelt, ob die Berechnung abgebrochen worden ist.
        /// </summary>
        bool IsCancelled { get; }
        #endregion Methods

        /// <summary>
        /// Variants that the service calculates.
        /// </summary>
        IEnumerable<ICalculationVariant> CalculationVariations { get; }

        /// <summary>
        /// Index into CalculationVariations.
        /// </summary>
        int SelectedCalculationVariationIndex { get; set; }

        /// <summary>
        /// added to avoid multiple blocked structure exceptions
        /// </summary>
        bool CancellationPending { get; }
        /// <summary>
        /// True when the calculation works on brackets.
        /// </summary>
        bool IsBracketCalculation { get; }
    }
}
