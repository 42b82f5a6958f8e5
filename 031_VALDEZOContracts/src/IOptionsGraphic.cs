/*
 * Standard edge values for X, Y and Z, each a double IOption.
 */
namespace VALDEZO.Contracts
{
    public interface IOptionsGraphic : IOption
    {
        IOption<double> StandardEdgeXOption { get; }
        IOption<double> StandardEdgeYOption { get; }
        IOption<double> StandardEdgeZOption { get; }
    }
}
