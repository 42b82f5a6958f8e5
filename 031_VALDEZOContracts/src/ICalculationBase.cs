using SellaVia.Common;
using SellaVia.Data;
using SellaVia.ExcelReport.Contracts;
using SellaVia.Measurement;
using SellaVia.TestWriter.Contracts;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Shared calculation surface; listeners attach and detach, and a calculation runs per
    /// position.
    /// </summary>
    public interface ICalculationBase : INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Fügt einen neuen Beobachter der Berechnung hinzu.
        /// </summary>
        bool attach(ICalculationServiceListener client);

        /// <summary>
        /// Entfernt einen Beobachter der Berechnung.
        /// </summary>
        bool detach(ICalculationServiceListener client);

        /// <summary>
        /// Führt eine Berechnung für eine bestimmte Position durch.
        /// </summary>
        void Calculate(IPosition position);
        #endregion Methods
    }
}
