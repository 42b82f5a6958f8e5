using System;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Service that passes the selected bolt on to registered callbacks.
    /// </summary>
    public interface IBoltSelection : IService
    {
        #region Methods

        /// <summary>
        /// Registriert eine Funktion, welche mit der ausgewählten Schraube arbeitet, um die hinterlegten Eigenschaften zu ermitteln
        /// </summary>
       void RegisterSelectionCallback(Action<IBolt> callback);

        /// <summary>
        /// Deregistriert ein <see cref="RegisterSelectionCallback"/>
        /// </summary>
        void UnRegisterSelectionCallback(Action<IBolt> callback);
        #endregion Methods
    }
}
