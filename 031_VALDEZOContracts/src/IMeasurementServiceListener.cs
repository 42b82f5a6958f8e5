/*
 * Callback whose single method receives the sender, a property name and a MeasurementUnit, so one
 * handler can cover every unit property.
 */
using SellaVia.Measurement;
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Listner für die Änderungsmitteilung von Messeinheiten
    /// </summary>
    [System.Obsolete("Designprobleme, besser über PropertyChanged an den MeasurementService attachen")]
    public interface IMeasurementServiceListener : IServiceListener
    {
        void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit);
    }
}
