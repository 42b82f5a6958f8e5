using System;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Listener told when the calculation is cancelled.
    /// </summary>
    public interface ICalculationCanceledListener : ICalculationServiceListener
    {
        #region Methods

        /// <summary>
        /// Hier: Nachricht, dass die Berechnung abgebrochen worden ist.
        /// </summary>
        void OnCanceled(object sender, EventArgs e);

        #endregion Methods
    }
}
