using System;
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Writes the current position and its results as test code, in the strategy of the design
    /// code; it follows the model through the view controller and the results through the
    /// calculation service.
    /// </summary>
    public interface ITestWriterService : IService, IView, ICalculationCalculatedListener
    {
        /// <summary>
        /// Raised when a test is to be written.
        /// </summary>
        event EventHandler WriteTest;

        /// <summary>
        /// The test code for the current position.
        /// </summary>
        string GetTest();
    }
}
