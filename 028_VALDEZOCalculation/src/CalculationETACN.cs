using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// The ETA CN variant adds nothing and uses the ETA D calculation unchanged.
    /// </summary>
    internal class CalculationETACN : CalculationETAD, ICalculationETAD
    {
        /// <summary>
        /// Initializes a new instance of <see cref="CalculationETACN"/>.
        /// </summary>
        /// <param name="applicationService">Provide services required.</param>
        /// <param name="railLocationIndex">Index to determine start values for simple load.</param>
        public CalculationETACN(IApplicationService applicationService, int railLocationIndex) : base(applicationService, railLocationIndex)
        {
            //Nothing to do.
        }
    }
}
