using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC.Factories
{
    /// <summary>
    /// Provides a factory pattern element creating <see cref="T:VALDEZO.Contracts.ICalculationICC" /> from another component.
    /// </summary>
    public class CalculationICCFactory
    {
        #region Methods

        /// <summary>
        /// Creates <see cref="T:VALDEZO.Contracts.ICalculationICC" >calculation</see> from another component.
        /// </summary>
        /// <param name="applicationService">
        /// The application service to use for doing calculations.
        /// </param>
        /// <param name="railLocationIndex">
        /// The index of the rail location.
        /// </param>
        /// <returns>
        /// The created calculation.
        /// </returns>
        public static ICalculationICC CreateCalculationICC(IApplicationService applicationService, int railLocationIndex)
        {
            // Each call creates a separate calculation bound to the given rail location index;
            // nothing is cached or shared.
            return new CalculationICC(applicationService, railLocationIndex);
        }

        #endregion Methods
    }
}
