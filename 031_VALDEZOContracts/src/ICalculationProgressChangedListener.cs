using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Listener for progress; it does not derive from ICalculationServiceListener.
    /// </summary>
    public interface ICalculationProgressChangedListener
    {
        #region Methods
        /// <summary>
        /// Hier: Sorgt als Barrier für die Durchführung der parallelen Berechnung das diese über die Logik so lange
        /// angehalten wird bis alle Berechnungen fertig sind.
        /// </summary>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e);
        #endregion Methods
    }
}
