using System;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Listener told when a calculation starts.
    /// </summary>
    public interface ICalculationStartedListener : ICalculationServiceListener
    {
        #region Methods

        /// <summary>
        /// Hier: Nachricht, dass die Berechnung begonnen hat.
        /// </summary>
        void OnStarted(object sender, EventArgs e);

        #endregion Methods
    }
}
