using SellaVia.Common;

namespace SellaVia.Debug;

[PlugInName("AppMeasurement")]
public class AppMeasurementPlugIN : IPlugIn
{
    private AppMeasurement wMeasureUnit;

    public void DeActivate()
    {
        // Only a window that was created is closed and disposed.
        if (wMeasureUnit != null)
        {
            wMeasureUnit.Close();
            wMeasureUnit.Dispose();
        }
    }
}
