/*
 * Listener for the clearing of a calculation; OnCleared carries only the sender and plain
 * EventArgs, with no result data.
 */
using System;

namespace VALDEZO.Contracts
{
    public interface ICalculationClearedListener : ICalculationServiceListener
    {
        #region Methods

        /// <summary>
        /// Hier: Aktualisierung des Datenkontraktes.
        /// </summary>
        void OnCleared(object sender, EventArgs e);

        #endregion Methods
    }
}
