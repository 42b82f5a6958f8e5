namespace SellaVia.Common
{
    /// <summary>
    /// A service whose public properties are the measurement units in use.
    /// </summary>
    public interface IMeasurementBaseService
    {
    }
}
