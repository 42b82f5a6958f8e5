/*
 * Two boolean calculation settings, each an IOption that can be reset on its own.
 */
namespace VALDEZO.Contracts
{
    public interface IOptionsCalculation : IOption
    {
        IOption<bool> MaxStressUtilization103Percent { get; }
        IOption<bool> CalculateAutomaticallyAfterPositionChange { get; }
    }
}
