/*
 * Listener whose OnCalculated receives the sender and the IResults of a calculation.
 */
namespace VALDEZO.Contracts
{
    public interface ICalculationCalculatedListener : ICalculationServiceListener
    {
        #region Methods

        /// <summary>
        /// Hier: Aktualisierung des Datenkontraktes.
        /// </summary>
        void OnCalculated(object sender, IResults result);

        #endregion Methods
    }
}
