using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Common
{
    /// <summary>
    /// Checks one anchor at a shift dx from the reaction lists; messages are kept in
    /// CalculationModel and are read after Proof.
    /// </summary>
    public interface IAnchorProofStrategy
    {
        /// <summary>
        /// Property to get the supplementary reinforcement.
        /// </summary>
        List<ISupplementaryReinforcement> ExistingReinforcement { get; set; }


        /// <summary>
        /// Getter asnd Setter for the Model, to store the error log. Read the error log after the proof.
        /// </summary>
        ICalculationModel CalculationModel { get; set; }

        /// <summary>
        /// Starts the proof for your own anchor.
        /// </summary>
        /// <param name="rail">Rail</param>
        /// <param name="tensionAnchorReactions">List of the anchor reactions that produces a tensile load.</param>
        /// <param name="shearAnchorReactions">List of the anchor reactions that produces a shear load.</param>
        /// <param name="dx">distance to the anchor location that is proofed.</param>
        void Proof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, double dx);

        /// <summary>
        /// Starts the proof for your own anchor.
        /// </summary>
        /// <param name="rail">Rail</param>
        /// <param name="tensionAnchorReactions">List of the anchor reactions that produces a tensile load.</param>
        /// <param name="shearAnchorReactions">List of the anchor reactions that produces a shear load.</param>
        /// <param name="deltaNAnchorReactions">List of the anchor reactions that produces a tensile load depending on the moment.</param>
        /// <param name="dx">distance to the anchor location that is proofed.</param>
        void Proof(IRail rail, List<double> tensionAnchorReactions, List<double> shearAnchorReactions, List<double> deltaNAnchorReactions, double dx);
    }
}
