using SellaVia.Measurement;
using VALDEZO.Contracts;
namespace VALDEZO.Calculation.ICC
{
    /// <summary>
    /// This strategy checks the rail's bending resistance under the model's point loads and depends
    /// on load-movement iteration settings.
    /// </summary>
    internal interface IBendingResistanceStrategy
    {
        /// <summary>
        /// Proof results are written onto the rail.
        /// </summary>
        void Proof(IRail rail, ICalculationModel model);
        /// <summary>
        /// Gets or sets the maximum load movement (Nbr 25 in MIT)
        /// </summary>
        /// <value>The maximum load movement.</value>
        double MaxLoadMovement { get; set; }
        /// <summary>
        /// Gets or sets the width of the loads iteration (Nbr 26 in MIT)
        /// </summary>
        /// <value>The width of the loads iteration.</value>
        double IntermediateStepWidth { get; set; }

    }
}
