namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Validation message IDs the EOTA proofs look for in a rail's validation messages.
    /// </summary>
    internal enum ValidationMessageID
    {
        /// <summary>
        /// The validation asks for the concrete-side proofs of a T-anchor; it follows the
        /// EValidationMessageID values so that it is never mistaken for one of them.
        /// </summary>
        TAnchorRequired = 20
    }
}
