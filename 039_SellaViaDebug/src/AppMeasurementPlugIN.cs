/*
 * Plugin named "AppMeasurement" that opens the unit window when activated, and closes and disposes
 * it when deactivated.
 */
using SellaVia.Common;

namespace SellaVia.Debug;

[PlugInName("AppMeasurement")]
public class AppMeasurementPlugIN : IPlugIn
{
    private AppMeasurement wMeasureUnit;

    /// <summary>
    /// Opens the unit window on the application's measurement service.
    /// </summary>
    public void Activate(IApplicationServices services)
    {
        // The as cast gives null when the service is missing, which leaves the window empty.
        wMeasureUnit = new AppMeasurement(services.GetService(typeof(IMeasurementBaseService)) as IMeasurementBaseService);
        wMeasureUnit.Show();
    }

    public void DeActivate()
    {
        // Guards a DeActivate call that comes before any Activate.
        if (wMeasureUnit != null)
        {
            wMeasureUnit.Close();
            wMeasureUnit.Dispose();
        }
    }
}
